/*
 * Shared API plumbing: reads the calling actor from request headers, runs controller actions with
 * that actor and the applicationId query value, returns their results as 200 OK, and defines the
 * update and paged-list response shapes.
 */
using Microsoft.AspNetCore.Mvc;
using GALREVAN.Framework.ApiUtils.Authentication;
using GALREVAN.Framework.ApiUtils.Responses;
using GALREVAN.Framework.Common;

namespace GALREVAN.Framework.ApiUtils.Authentication
{
    // Stand-in for the sign-in service: the actor comes from the request headers.
    public static class ActorReader
    {
        /// <summary>
        /// The actor comes only from the X-User-Id and X-Application-Id headers; each StringValues
        /// header value is converted implicitly to string.
        /// </summary>
        public static Actor GetActor(HttpRequest request)
        {
            return new Actor(request.Headers["X-User-Id"], request.Headers["X-Application-Id"]);
        }
    }
}

namespace GALREVAN.Framework.ApiUtils.Controllers
{
    public abstract class ApiControllerBase : ControllerBase
    {
        protected readonly ILogger _logger;

        protected ApiControllerBase(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The function receives the actor first and the applicationId query string second, and its
        /// result is wrapped in Ok whatever its type.
        /// </summary>
        protected async Task<IActionResult> ExecuteFunction<T>(Func<Actor, string, Task<T>> function)
        {
            return Ok(await function(ActorReader.GetActor(Request), Request.Query["applicationId"]));
        }
    }
}

namespace GALREVAN.Framework.ApiUtils.Responses
{
    public class Response
    {
    }

    public class ResponseUpdate : Response
    {
        public string Id { get; set; }
    }

    public class ResponsePagination<T> : Response
    {
        public List<T> Data { get; set; }
        public int TotalItems { get; set; }
    }
}

namespace GALREVAN.Framework.ApiUtils.Utils
{
    public static class ResponseUtils
    {
        public static ResponseUpdate CreateResponseUpdate(string id)
        {
            return new ResponseUpdate { Id = id };
        }
    }
}
