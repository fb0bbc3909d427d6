/*
 * Exposes HTTP endpoints under api/RecoverManager that list deleted pages, sections and items, and
 * restore one of each by id. Every action builds a fresh RecoverManagerControllerBusiness over the
 * Context held by BaseController, calls one method and wraps the result in Ok, so all logic lives
 * in the business layer. The list calls are POST with no body. The restore calls are PUT and read
 * only Id from the JSON body.
 */
using System;
using System.Collections.Generic;
using ClientCMS.Business.Backend.Recover;
using ClientCMS.Data;
using ClientCMS.Data.Models;
using ClientCMS.Data.Models.BackOfficeViewModel;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace ClientCMS.BackendCMSHandlerAPI.Controllers
{
    /// <summary>
    /// Produces fixes the output to JSON, so lists go out as JSON arrays and the recover results as
    /// true or false.
    /// </summary>
    [Produces("application/json")]
    [Route("api/RecoverManager")]
    
    public class RecoverManagerController : BaseController
    {
        public RecoverManagerController(EFGCMSContext context) : base(context)
        {
        }
        /// <summary>
        /// The route segment is the URL clients call, so renaming it breaks them. If the business
        /// layer returns a null list, the default output formatters send it as 204 No Content
        /// rather than 200.
        /// </summary>
        [HttpPost("GetDeletedPages")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetDeletedPages() {
            List<Page> pageList = null;
            // The catch rethrows with throw;, which keeps the stack trace. A business-layer
            // failure therefore leaves the action before Ok is reached and goes to the framework's
            // error handling.
            try {
                pageList = new RecoverManagerControllerBusiness(Context).GetDeletedPages();
            }
            catch (Exception) { throw; }
            return Ok(pageList);
        }
        [HttpPut("RecoverPage")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult RecoverPage([FromBody] BasicParamters basicParamters)
        {
            // Stays false unless RecoverPage returns true. If the body does not bind and
            // basicParamters is null, reading Id throws before the business call.
            bool isRecover = false;
            try
            {
                isRecover = new RecoverManagerControllerBusiness(Context).RecoverPage(basicParamters.Id);
            }
            catch (Exception) { throw; }
            return Ok(isRecover);
        }
        /// <summary>
        /// || Recover Section
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetDeletedSections")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetDeletedSections()
        {
            List<Section> sectionList = null;
            try
            {
                sectionList = new RecoverManagerControllerBusiness(Context).GetDeletedSections();
            }
            catch (Exception) { throw; }
            return Ok(sectionList);
        }
        [HttpPut("RecoverSections")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult RecoverSections([FromBody] BasicParamters basicParamters)
        {
            bool isRecover = false;
            try
            {
                isRecover = new RecoverManagerControllerBusiness(Context).RecoverSections(basicParamters.Id);
            }
            catch (Exception) { throw; }
            return Ok(isRecover);
        }
        [HttpPost("GetDeletedItems")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetDeletedItems()
        {
            List<SectionDataCarrier> itemList = null;
            try
            {
                // Deleted items come back as SectionDataCarrier objects, while pages and sections
                // come back as their POCO types.
                itemList = new RecoverManagerControllerBusiness(Context).GetDeletedItems();
            }
            catch (Exception) { throw; }
            return Ok(itemList);
        }
        [HttpPut("RecoverItems")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult RecoverItems([FromBody] BasicParamters basicParamters)
        {
            bool isRecover = false;
            try
            {
                isRecover = new RecoverManagerControllerBusiness(Context).RecoverItems(basicParamters.Id);
            }
            catch (Exception) { throw; }
            return Ok(isRecover);
        }
    }
}
