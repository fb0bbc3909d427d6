/*
 * Handles api/SectionType: listing section types, listing data groups as dropdown options, and
 * adding, fetching, editing and deleting one section type, plus an existence check by id. Each
 * action builds a SctionTypeControllerBusiness over the Context from BaseController, calls one
 * method and sends its result through Ok. Unlike the section and section type item controllers,
 * Add and Edit here return the SectionType itself instead of a bool, and Delete returns a message
 * string.
 */
using System;
using System.Collections.Generic;
using ClientCMS.Business.Backend.SectionTypes;
using ClientCMS.Data;
using ClientCMS.Data.Models;
using ClientCMS.Data.Models.BackOfficeViewModel;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace ClientCMS.BackendCMSHandlerAPI.Controllers
{
    [Produces("application/json")]
    [Route("api/SectionType")]
    public class SectionTypeController : BaseController
    {
        public SectionTypeController(EFGCMSContext context) : base(context)
        {
        }
        [HttpPost("GetSectionTypes")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetSectionTypes()
        {
            List<SectionType> sectionTypeList = null;
            try
            {
                // Returns SectionType POCOs as they come from the business layer. Serializing them
                // to JSON exposes whatever public properties that type has.
                sectionTypeList = new SctionTypeControllerBusiness(Context).GetSectionTypes();
            }
            catch (Exception) { throw; }
            return Ok(sectionTypeList);
        }

        [HttpPost("GetDataGrpouList")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetDataGrpouList()
        {
            // SelectListItem comes from Microsoft.AspNetCore.Mvc.Rendering. As JSON it carries
            // Text, Value, Selected, Disabled and Group for each option, ready for a client
            // dropdown.
            List<SelectListItem> dataGroupList = null;
            try { dataGroupList = new SctionTypeControllerBusiness(Context).GetDataGrpouList(); }
            catch(Exception) { throw; }
            return Ok(dataGroupList);
        }
        [HttpDelete("Delete")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Delete([FromBody]BasicParamters basicParamters)
        {
            string msg = null;
            try
            {
                // Delete reports through a string rather than a bool. The id is read from a JSON
                // body on an HTTP DELETE request, and a null message reaches the client as 204 No
                // Content.
                msg  = new SctionTypeControllerBusiness(Context).Delete(basicParamters.Id);
            }
            catch (Exception) { throw; }
            return Ok(msg);
        }
        /// <summary>
        /// || Add Section Type 
        /// </summary>
        /// <param name="sectionTypeViewModel"></param>
        /// <returns></returns>
        [HttpPost("Add")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Add([FromBody] SectionTypeViewModel sectionTypeViewModel)
        {
            SectionType sectionType = null;
            try {
                // Add returns a SectionType rather than a bool. A client reads the outcome from
                // that object, and a null return arrives as 204 No Content instead of 200.
                sectionType = new SctionTypeControllerBusiness(Context).Add(sectionTypeViewModel);
            }
            catch (Exception) { throw; }
            return Ok(sectionType);
        }
        /// <summary>
        /// || Find Section Type by Id
        /// </summary>
        /// <param name="basicParamters"></param>
        /// <returns></returns>
        [HttpPost("GetById")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetById([FromBody]BasicParamters basicParamters)
        {
            SectionType sectionType = null;
            try
            {
                // A null result is sent as 204 No Content under the default formatters, so clients
                // should handle an empty response.
                sectionType = new SctionTypeControllerBusiness(Context).GetById(basicParamters.Id);
            }
            catch (Exception) { throw; }
            return Ok(sectionType);
        }
        [HttpPost("IsExist")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult IsExist([FromBody] BasicParamters basicParamters)
        {
            bool isExist = false;
            try
            {
                // Checks by Id only. The meaning of existing is set by the business method.
                isExist = new SctionTypeControllerBusiness(Context).IsExist(basicParamters.Id);
            }
            catch (Exception) { throw; }
            return Ok(isExist);
        }
        /// <summary>
        /// || Edit Section Type
        /// </summary>
        /// <param name="sectionTypeViewModel"></param>
        /// <returns></returns>
        [HttpPut("Edit")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Edit([FromBody] SectionTypeViewModel sectionTypeViewModel)
        {
            SectionType sectionType = null;
            try
            {
                // Edit takes the same SectionTypeViewModel as Add and likewise returns a
                // SectionType, so both write paths give the client the same response shape.
                sectionType = new SctionTypeControllerBusiness(Context).Edit(sectionTypeViewModel);
            }
            catch (Exception) { throw; }
            return Ok(sectionType);
        }
    }
}
