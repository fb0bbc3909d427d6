/*
 * Provides api/SectionTypeItem endpoints to list all section type items, fetch, add, edit and
 * delete one, and check whether an id exists. Each action creates a
 * SectionTypeItemsControllerBusiness over the Context from BaseController, forwards the body or
 * its Id, and wraps the result in Ok. The write actions return bool, so a false from the business
 * layer still arrives as HTTP 200, while thrown exceptions are rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using ClientCMS.Business.Backend.SectionTypeItems;
using ClientCMS.Data;
using ClientCMS.Data.Models;
using ClientCMS.Data.Models.BackOfficeViewModel;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace ClientCMS.BackendCMSHandlerAPI.Controllers
{
    [Produces("application/json")]
    [Route("api/SectionTypeItem")]
    public class SectionTypeItemController : BaseController
    {
        public SectionTypeItemController(EFGCMSContext context) : base(context)
        {
        }
        /// <summary>
        /// GelAll is the literal route segment, so clients call api/SectionTypeItem/GelAll, and
        /// renaming it breaks them.
        /// </summary>
        [HttpPost("GelAll")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GelAll()
        {
            List<SectionTypeItem> sectionTypeItemList = null;
            try
            {
                sectionTypeItemList = new SectionTypeItemsControllerBusiness(Context).AllSectionTypeItem();
            }
            catch (Exception) { throw; }
            return Ok(sectionTypeItemList);
        }
        [HttpDelete("Delete")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Delete([FromBody] BasicParamters basicParamters)
        {
            var isDelete = false;
            try
            {
                // The id comes from a JSON body on an HTTP DELETE request. If the body is absent
                // and basicParamters binds to null, reading Id throws before the business call.
                isDelete = new SectionTypeItemsControllerBusiness(Context).Delete(basicParamters.Id);
            }
            catch (Exception) { throw; }
            return Ok(isDelete);
        }
        /// <summary>
        /// || Add New SectionTypeItem 
        /// </summary>
        /// <param name="sectionTypeItemViewModel"></param>
        /// <returns></returns>
        [HttpPost("Add")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Add([FromBody] SectionTypeItemViewModel sectionTypeItemViewModel)
        {
            var isAdd=false;
            try
            {
                // Add and Edit share SectionTypeItemViewModel, so a field added to one path
                // arrives on the other as well.
                isAdd = new SectionTypeItemsControllerBusiness(Context).Add(sectionTypeItemViewModel);
            }
            catch (Exception) { throw; }
            return Ok(isAdd);
        }
        /// <summary>
        /// || Find SectionTypeItem by Id
        /// </summary>
        /// <param name="basicParamters"></param>
        /// <returns></returns>
        [HttpPost("GetById")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetById([FromBody] BasicParamters basicParamters)
        {
            SectionTypeItem sectionTypeItem = null;
            try
            {
                // Returns the SectionTypeItem entity rather than the view model that Edit takes. A
                // null result is sent as 204 No Content under the default formatters.
                sectionTypeItem = new SectionTypeItemsControllerBusiness(Context).GetById(basicParamters.Id);
            }
            catch (Exception) { throw; }
            return Ok(sectionTypeItem);
        }
        [HttpPost("IsExist")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult IsExist([FromBody] BasicParamters basicParamters)
        {
            var isExist = false;
            try
            {
                // Passes only Id, so this checks a key rather than a name or other field.
                isExist = new SectionTypeItemsControllerBusiness(Context).IsExist(basicParamters.Id);
            }
            catch (Exception) { throw; }
            return Ok(isExist);
        }
        /// <summary>
        /// || Edit SectionTypeItem
        /// </summary>
        /// <param name="sectionTypeItemViewModel"></param>
        /// <returns></returns>
        [HttpPut("Edit")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Edit([FromBody] SectionTypeItemViewModel sectionTypeItemViewModel)
        {
            var isEdit = false;
            try
            {
                // Edit uses PUT while Add uses POST with the same body type, so clients must pick
                // the verb to match the route.
                isEdit = new SectionTypeItemsControllerBusiness(Context).Edit(sectionTypeItemViewModel);
            }
            catch (Exception) { throw; }
            return Ok(isEdit);
        }
    }
}
