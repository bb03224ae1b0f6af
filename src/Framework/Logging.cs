/*
 * Keeps tracked events in memory and searches them by application and keyword. LogService serves
 * both the writing and the searching interface over one shared stack, so a search sees only events
 * pushed to that same instance.
 */
using System.Collections.Concurrent;
using GALREVAN.Framework.ApiUtils.Responses;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.Logging.Models;
using GALREVAN.Framework.Logging.Models.Enums;

namespace GALREVAN.Framework.Logging.Models.Enums
{
    public enum ActionEvent
    {
        Visit
    }
}

namespace GALREVAN.Framework.Logging.Apis.Models
{
    public record TrackEventRequestModel(string ModuleName, string ObjectType, string ObjectId, string Message);
}

namespace GALREVAN.Framework.Logging.Models
{
    public record LogModel(string ApplicationId, string UserId, string ModuleName, ActionEvent Action, string ObjectType, string ObjectId, string Message);

    public class LogQueryModel
    {
        public string Keyword { get; set; }
        public string ApplicationId { get; set; }
        public int? PageSize { get; set; }
        public int? CurrentPage { get; set; }
        public int MinimumShouldMatch { get; set; }
    }
}

namespace GALREVAN.Framework.Logging
{
    public interface ILoggingService
    {
        Task TrackEventAsync(string applicationId, Actor actor, string moduleName, ActionEvent action, string objectType, string objectId, string message);
    }
}

namespace GALREVAN.Framework.Logging.Business
{
    public interface ILogSearchService
    {
        Task<ResponsePagination<LogModel>> FilterAsync(LogQueryModel query, Actor actor);
    }

    public class LogService : ILoggingService, ILogSearchService
    {
        /// <summary>
        /// Enumerating a ConcurrentStack yields a snapshot newest first, so results list the latest
        /// events first.
        /// </summary>
        private readonly ConcurrentStack<LogModel> _logs = new();

        public Task TrackEventAsync(string applicationId, Actor actor, string moduleName, ActionEvent action, string objectType, string objectId, string message)
        {
            _logs.Push(new LogModel(applicationId, actor.UserId, moduleName, action, objectType, objectId, message));
            return Task.CompletedTask;
        }

        public Task<ResponsePagination<LogModel>> FilterAsync(LogQueryModel query, Actor actor)
        {
            // A null or blank keyword gives zero terms, and then 0 >= 0 lets every entry of the
            // application match.
            var terms = (query.Keyword ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // MinimumShouldMatch is the percentage of terms that must occur in the message,
            // ignoring case: with 3 terms and 60, two hits give 200 >= 180 and pass.
            var matches = _logs.Where(l => l.ApplicationId == query.ApplicationId
                && terms.Count(t => l.Message?.Contains(t, StringComparison.OrdinalIgnoreCase) == true) * 100 >= query.MinimumShouldMatch * terms.Length).ToList();
            // Both paging values must be set and pages count from 1: page 2 of size 10 skips 10;
            // TotalItems counts all matches.
            var page = matches.Skip((query.CurrentPage.Value - 1) * query.PageSize.Value).Take(query.PageSize.Value).ToList();
            return Task.FromResult(new ResponsePagination<LogModel> { Data = page, TotalItems = matches.Count });
        }
    }
}
