/*
 * Serves api/Section endpoints that list, fetch, add, edit, reorder and delete sections, plus an
 * existence check by id. Every action constructs a new SectionControllerBusiness over the Context
 * from BaseController, forwards the body fields and returns the result through Ok, so actions
 * share state only through that Context. Reads and checks use POST with a JSON body, edits use
 * PUT, and removals use DELETE.
 */
using System;
using System.Collections.Generic;
using ClientCMS.Business.Backend.Sections;
using ClientCMS.Business.Models.Backend;
using ClientCMS.Data;
using ClientCMS.Data.Models;
using ClientCMS.Data.Models.BackOfficeViewModel;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace ClientCMS.BackendCMSHandlerAPI.Controllers
{
    [Produces("application/json")]
    [Route("api/Section")]
    
    public class SectionController : BaseController
    {
        public SectionController(EFGCMSContext context):base(context)
        {
        }
        /// <summary>
        /// GelAll is the literal route segment, so clients call api/Section/GelAll. The name cannot
        /// change without breaking them.
        /// </summary>
        [HttpPost("GelAll")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GelAll()
        {
            List<Data.Models.POCO.Section> sectionList = null;
            try
            {
                sectionList = new SectionControllerBusiness(Context).AllSection();
            }
            catch (Exception) { throw; }
            return Ok(sectionList);
        }
        /// <summary>
        /// || Delete Item
        /// </summary>
        /// <param name="basicParamters"></param>
        /// <returns></returns>
        [HttpDelete("Delete")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Delete([FromBody] BasicParamters basicParamters)
        {
            var isDelete = false;
            try
            {
                // Delete and DeleteSection below take the same Id but call different business
                // methods. Which records each one touches is decided there, so check the business
                // layer before pointing a client at either.
                isDelete =new SectionControllerBusiness(Context).Delete(basicParamters.Id);
            }
            catch (Exception) { throw; }
            return Ok(isDelete);
        }
        [HttpDelete("DeleteSection")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult DeleteSection([FromBody] BasicParamters basicParamters)
        {
            var isDelete = false;
            try
            {
                // Like Delete, this reads the id from a JSON body on an HTTP DELETE request, so
                // clients must send a body.
                isDelete = new SectionControllerBusiness(Context).DeleteSection(basicParamters.Id);
            }
            catch (Exception) { throw; }
            return Ok(isDelete);
        }
        [HttpPost("UpdateSectionOrder")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult UpdateSectionOrder([FromBody] UpdateOrderParamters updateOrderParamters)
        {
            var isEdit = false;
            try {
                // Only the Items collection of the body is forwarded. The new order is whatever
                // UpdateSectionOrder derives from those items, and the route uses POST rather than
                // PUT.
                isEdit = new SectionControllerBusiness(Context).UpdateSectionOrder(updateOrderParamters.Items);
            }catch(Exception) { throw; }
            return Ok(isEdit);
        }
        /// <summary>
        /// Add New Section
        /// </summary>
        /// <param name="sectionViewModel"></param>
        /// <returns></returns>
        [HttpPost("Add")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Add([FromBody]SectionViewModel sectionViewModel)
        {
            var isAdd = false;
            try
            {
                // Add and Edit both take SectionViewModel and return bool, so a rejected change
                // still answers HTTP 200 with false.
                isAdd = new SectionControllerBusiness(Context).Add(sectionViewModel);
            }
            catch (Exception) { throw; }
            return Ok(isAdd);
        }
        [HttpPost("GetById")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetById([FromBody]BasicParamters basicParamters)
        {
            Data.Models.POCO.Section section = null;
            try
            {
                // Returns the POCO Section, not the SectionViewModel that Edit accepts, so a
                // client maps fields before editing. A null result is sent as 204 No Content under
                // the default formatters.
                section = new SectionControllerBusiness(Context).GetById(basicParamters.Id);
            }
            catch (Exception) { throw; }
            return Ok(section);
        }
        [HttpPost("IsExist")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult IsExist([FromBody] BasicParamters basicParamters)
        {
            var isExist = false;
            try
            {
                // Checks by Id alone. The business layer decides what counts as existing.
                isExist = new SectionControllerBusiness(Context).IsExist(basicParamters.Id);
            }
            catch (Exception) { throw; }
            return Ok(isExist);
        }
        /// <summary>
        /// Edit Section
        /// </summary>
        /// <param name="sectionViewModel"></param>
        /// <returns></returns>
        [HttpPut("Edit")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Edit([FromBody] SectionViewModel sectionViewModel)
        {
            var isEdit = false;
            try
            {
                isEdit = new SectionControllerBusiness(Context).Edit(sectionViewModel);
            }
            catch (Exception) { throw; }
            return Ok(isEdit);
        }
    }
}
