/*
 * Serves a versioned POST endpoint that searches logs. It fills in the defaults the caller left
 * out of the query model, scopes the query to the resolved application, and returns whatever the
 * log search service produces for that query and actor.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using GALREVAN.Framework.ApiUtils.Authentication;
using GALREVAN.Framework.ApiUtils.Controllers;
using GALREVAN.Framework.ApiUtils.Responses;
using GALREVAN.Framework.Common;
using GALREVAN.Framework.Logging.Business;
using GALREVAN.Framework.Logging.Models;
using System;
using System.Threading.Tasks;

namespace GALREVAN.SWarehouse.Apis.Controllers
{
    [ApiVersion("1.0")]
    [ApiController]
    [Route("v{api-version:apiVersion}/logs")]
    public class LoggingController : ApiControllerBase
    {
        private readonly ILogSearchService _logSearchService;

        public LoggingController(ILogSearchService logSearchService, ILogger<LoggingController> logger) : base(logger)
        {
            _logSearchService = logSearchService;
        }

        [HttpPost]
        [ProducesResponseType(typeof(ResponsePagination<object>), 200)]
        public async Task<IActionResult> GetAllAsync([FromBody] LogQueryModel queryModel)
        {
            return await ExecuteFunction(async (actor, applicationId) =>
            {
                var appId = applicationId ?? actor.ApplicationId;

                // Only null values are replaced, so a page size of 0 sent by the caller stays 0.
                // Missing paging becomes page 1 of 20, and a missing application id takes the
                // resolved one.
                queryModel.PageSize ??= 20;
                queryModel.CurrentPage ??= 1;
                queryModel.ApplicationId ??= appId;

                // Zero or negative values are reset to 75, so -5 becomes 75, while any positive
                // value is kept.
                if (queryModel.MinimumShouldMatch <= 0)
                {
                    queryModel.MinimumShouldMatch = 75;
                }

                return await _logSearchService.FilterAsync(queryModel, actor);
            });
        }
    }
}
