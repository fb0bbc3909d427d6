/*
 * Returns the menu for a requested location and language by handing both values from the JSON body
 * to MenuBusiness.GetMenu. The controller holds only the injected context and builds a new
 * MenuBusiness on each call.
 */
using System;
using ClientCMS.Business;
using ClientCMS.Business.Corporate.Menus;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

namespace ClientCMS.CorprateHandlerAPI.Controllers
{
    /// <summary>
    /// Menu lookup by location and language; failures answer 500.
    /// </summary>
    [Produces("application/json")]
    [Route("api/Menu")]
    public class MenuController : ControllerBase
    {
        /// <summary>
        /// This is a settable public property holding the context given to the constructor. GetMenu
        /// reads it when it builds MenuBusiness.
        /// </summary>
        public EFGCMSContext Context { get; set; }

        public MenuController(EFGCMSContext context)
        {
            Context = context;
        }


        [HttpPost]
        [Route("GetMenu")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetMenu([FromBody] ClientCMS.Data.Models.MenuParamters menuParamters)
        {
            // Null when no menu matches.
            Menu result = null;
            try
            {
                // Location comes first, then Language, matching MenuBusiness.GetMenu.
                result = new MenuBusiness(Context).GetMenu(menuParamters.Location, menuParamters.Language);
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace.
                throw;
            }
            return Ok(result);
        }
    }
}
