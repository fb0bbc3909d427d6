/*
 * Serves two POST endpoints that take no request body, one for the admin dashboard figures and one
 * for the HR dashboard. Each builds a HomeControllerBusiness over the shared Context and returns
 * its model through Ok.
 */
using ClientCMS.Business.Backend.Account;
using ClientCMS.Business.Backend.Home;
using ClientCMS.Business.Models.Backend;
using ClientCMS.Data;
using Microsoft.AspNetCore.Mvc;
using System;

namespace ClientCMS.BackendCMSHandlerAPI.Controllers
{
    [Produces("application/json")]
    [Route("api/Home")]
    public class HomeController : BaseController
    {
        public HomeController(EFGCMSContext context) : base(context)
        {
        }


        [HttpPost]
        [Route("GetDashBoardStatics")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetDashBoardStatics()
        {
            AdminDashBoardModel result = null;
            try
            {
                // The business object is created per request over Context. The catch below
                // rethrows the same exception, so errors leave the action just as if no try were
                // present.
                result = new HomeControllerBusiness(Context).GetDashBoardStatics();
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(result);
        }

        [HttpPost]
        [Route("HRDashBoard")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult HRDashBoard()
        {
            HRDashBoardModel result = null;
            try
            {
                result = new HomeControllerBusiness(Context).HRDashBoard();
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(result);
        }
    }
}
