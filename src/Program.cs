using Foundatio.Messaging;
using GALREVAN.Framework.Logging;
using GALREVAN.Framework.Logging.Business;

// Hosts the controllers and registers one LogService under both logging interfaces, so tracked
// events are found by searches.
var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllers();
builder.Services.AddApiVersioning();
builder.Services.AddSingleton<IMessageBus, InMemoryMessageBus>();
var logService = new LogService();
builder.Services.AddSingleton<ILoggingService>(logService);
builder.Services.AddSingleton<ILogSearchService>(logService);
var app = builder.Build();
app.MapControllers();
app.Run();
