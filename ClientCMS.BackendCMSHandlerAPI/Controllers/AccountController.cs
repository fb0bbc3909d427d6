/*
 * Exposes one POST endpoint that checks a username and password through AccountControllerBusiness
 * and returns the matched User. The business object is built per call over the context that the
 * constructor hands to BaseController.
 */
using ClientCMS.Business.Backend.Account;
using ClientCMS.Business.Backend.DataCarriers;
using ClientCMS.Business.Models.Backend;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Mvc;
using System;

namespace ClientCMS.BackendCMSHandlerAPI.Controllers
{
    [Produces("application/json")]
    [Route("api/Account")]
    public class AccountController : BaseController
    {
        public AccountController(EFGCMSContext context) : base(context)
        {
        }

        [HttpPost]
        [Route("AuthenticateUser")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult AuthenticateUser([FromBody] AuthenticateUserModel authenticateUserModel)
        {
            User Result = null;
            try
            {
                // Only Username and Password are read from the body. Whatever AuthenticateUser
                // returns, including null, is passed to Ok unchanged, so this controller adds no
                // check for a failed match.
                Result = new AccountControllerBusiness(Context).AuthenticateUser(authenticateUserModel.Username, authenticateUserModel.Password);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }
    }
}
