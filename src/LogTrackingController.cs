/*
 * Exposes a versioned POST endpoint that records a tracking event for the caller. The base-class
 * wrapper supplies the actor and an optional application id, the logging service stores a Visit
 * event built from the request, and the response carries the tracked object's id.
 */
using Foundatio.Messaging;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using GALREVAN.Framework.ApiUtils.Controllers;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.Logging;
using GALREVAN.Framework.Logging.Apis.Models;
using GALREVAN.Framework.Logging.Models;
using GALREVAN.Framework.Logging.Models.Enums;
using System;
using System.Threading.Tasks;
using GALREVAN.Framework.ApiUtils.Responses;
using GALREVAN.Framework.ApiUtils.Utils;

namespace GALREVAN.SWarehouse.Apis.Controllers
{
    [ApiVersion("1.0")]
    [ApiController]
    [Route("v{api-version:apiVersion}/events")]
    public class LogTrackingController : ApiControllerBase
    {
        private readonly ILoggingService _loggingService;
        private readonly IMessageBus _messageBus;

        public LogTrackingController(IMessageBus messageBus, ILoggingService loggingService, ILogger<LogTrackingController> logger) : base(logger)
        {
            _messageBus = messageBus;
            _loggingService = loggingService;
        }

        [HttpPost]
        [ProducesResponseType(typeof(ResponseUpdate), 200)]
        public async Task<IActionResult> TrackEvent([FromBody] TrackEventRequestModel model)
        {
            return await ExecuteFunction<Response>(async (actor, applicationId) =>
            {
                // When the wrapper passes no application id (null), the actor's own application id
                // is used instead.
                var appId = applicationId ?? actor.ApplicationId;
                // The action is always Visit, whatever the request holds; the module, object type,
                // object id and message pass through unchanged.
                await _loggingService.TrackEventAsync(appId, actor, model.ModuleName, ActionEvent.Visit, model.ObjectType, model.ObjectId, model.Message);
                return ResponseUtils.CreateResponseUpdate(model.ObjectId);
            });
        }
    }
}
