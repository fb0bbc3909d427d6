/*
 * Offers one endpoint, POST api/SearchReplace/SearchAndReplace. It hands the whole
 * SearchAndReplace body to a new SearchReplaceControllerBusiness over the Context from
 * BaseController and returns its bool in Ok. A false result still answers HTTP 200, and any
 * exception from the business layer is rethrown unchanged.
 */
using System;
using ClientCMS.Business.Backend.SearchReplaces;
using ClientCMS.Data;
using ClientCMS.Data.Models.BackOfficeViewModel;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace ClientCMS.BackendCMSHandlerAPI.Controllers
{
    [Produces("application/json")]
    [Route("api/SearchReplace")]
    public class SearchReplaceController : BaseController
    {
        public SearchReplaceController(EFGCMSContext context) : base(context)
        {
        }

        [HttpPost("SearchAndReplace")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult SearchAndReplace([FromBody] SearchAndReplace search)
        {
            var isSucess = false;
            try
            {
                isSucess = new SearchReplaceControllerBusiness(Context).SearchAndReplace(search);
            }
            catch (Exception) { throw; }
            return Ok(isSucess);
        }
    }
}
