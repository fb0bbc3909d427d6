/*
 * Forwards page management calls to PagesControllerBusiness. Every action creates the business
 * object over the base class's Context, copies fields out of a body model and returns the result
 * through Ok without reshaping it. The routes cover listing (distinct, all, paged and
 * permission-filtered), single lookup, add, edit, delete, reordering and preview. Add returns a
 * BasicParamtersString, Delete returns a string and the other two writes return a bool, so clients
 * must read each route's reply differently.
 */
using ClientCMS.Business.Backend.Pages;
using ClientCMS.Business.Models.Backend;
using ClientCMS.Data;
using ClientCMS.Data.Models;
using ClientCMS.Data.Models.BackOfficeViewModel;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;

namespace ClientCMS.BackendCMSHandlerAPI.Controllers
{
    /// <summary>
    /// Every action answers 500 when the business call throws.
    /// </summary>
    [Produces("application/json")]

    [Route("api/Pages")]
    public class PagesController : BaseController
    {
        /// <summary>
        /// The context is handed to BaseController, and each action reads it back as this.Context.
        /// </summary>
        public PagesController(EFGCMSContext context) : base(context) { }

        /// <summary>
        /// Takes no input.
        /// </summary>
        [HttpPost]
        [Route("GetListOfDistinctPages")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetListOfDistinctPages()
        {
            List<Page> result = null;

            try
            {
                // pageBS is local to the action, and no business object is kept on the controller.
                // Nothing persists between calls except through Context.
                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                result = pageBS.GetListOfDistinctPages();
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        /// <summary>
        /// Backs a paged table. The start index, page size and sorting in the body are passed
        /// through unchanged.
        /// </summary>
        [HttpPost]
        [Route("GetPages")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetPages([FromBody] PageSearchJtableParamters pageSearchJtableParamters)
        {
            List<PageViewModelForJT> result = null;

            try
            {
                // The arguments go in the order GetPages declares: LangId and Pagename first, then
                // jtStartIndex, jtPageSize and jtSorting. Swapping the two paging ints would still
                // compile.
                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                // The language id and page name act as filters next to the paging values.
                result = pageBS.GetPages(pageSearchJtableParamters.LangId, pageSearchJtableParamters.Pagename, pageSearchJtableParamters.jtStartIndex, pageSearchJtableParamters.jtPageSize, pageSearchJtableParamters.jtSorting);
            }
            catch (Exception) { throw; }

            // The list holds PageViewModelForJT rows rather than Page entities. This is the only
            // listing route here that returns view models.
            return Ok(result);
        }

        [HttpPost]
        [Route("GetById")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetById([FromBody] BasicParamters basicParamters)
        {
            // Null for a missing id.
            Page result = null;
            try
            {
                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                // Only Id is read, as in IsExist and Delete.
                result = pageBS.GetById(basicParamters.Id);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        [HttpPost]
        [Route("Add")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Add([FromBody] PageViewModel pageViewModel)
        {
            // This starts as an empty BasicParamtersString, but the assignment in the try replaces
            // it, and a throw skips Ok. So that empty instance is never returned.
            BasicParamtersString result = new BasicParamtersString();
            try
            {
                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                // The whole PageViewModel from the body goes to Add. The reply is a
                // BasicParamtersString rather than a bool or the new Page.
                result = pageBS.Add(pageViewModel);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        [HttpPut]
        [Route("Edit")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Edit([FromBody] PageViewModel pageViewModel)
        {
            // False means a refused edit.
            bool result = false;
            try
            {

                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                 // Edit takes the same PageViewModel type as Add.
                 result = pageBS.Edit(pageViewModel);
            }
            catch (Exception) { throw; }

            // Ok carries false on a refused edit, so the HTTP status alone does not show a
            // failure.
            return Ok(result);
        }

        [HttpDelete]
        [Route("Delete")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Delete([FromBody] BasicParamters basicParamters)
        {
            // Delete returns a string.
            string result = null;

            try
            {
                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                // The id comes from a JSON body even on this DELETE route, not from the route or
                // query.
                result = pageBS.Delete(basicParamters.Id);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        /// <summary>
        /// Only the Items list of the body reaches the business layer.
        /// </summary>
        [HttpPut]
        [Route("UpdateOrder")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult UpdateOrder([FromBody] UpdateOrderParamters updateOrderParamters)
        {
            bool result = false;
            try
            {

                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                 // The list's order and contents are whatever the client sent. This action checks
                 // neither.
                 result =  pageBS.UpdateOrder(updateOrderParamters.Items);

            }
            catch (Exception) { throw; }

            return Ok(result);
        }


        [HttpPost]
        [Route("IsExist")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult IsExist([FromBody] BasicParamters basicParamters)
        {
            // False for an absent id.
            bool result = false;


            try
            {
                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                // Only Id is read, as in GetById, but the answer is a bool instead of the Page.
                result = pageBS.IsExist(basicParamters.Id);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        /// <summary>
        /// The preview is built from the page id plus the model string and object sent in the body.
        /// </summary>
        [HttpPost]
        [Route("Preview")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Preview([FromBody] PagePreviewParamters pagePreviewParamters)
        {
            // Null when the preview cannot be built.
            Page result = null;
            try
            {
                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                result = pageBS.Preview(pagePreviewParamters.PageId, pagePreviewParamters.previewModelstring, pagePreviewParamters.objectPar);

            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        /// <summary>
        /// The Id is passed to the role-based lookup, and IsEditMode is passed through with it.
        /// </summary>
        [HttpPost]
        [Route("GetPagesWithPermessions")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetPagesWithPermessions([FromBody] UserRolePermessionsParamters userRolePermessionsParamters)
        {
            List<Page> result = null;
            try
            {

                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                // Ok is given the list as it is returned, so all filtering happens inside the
                // business call.
                result = pageBS.GetPagesWithRolePermession(userRolePermessionsParamters.Id, userRolePermessionsParamters.IsEditMode);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        /// <summary>
        /// Takes no input and returns every page.
        /// </summary>
        [HttpPost]
        [Route("AllPage")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult AllPage()
        {
            List<Page> result = null;

            try
            {
                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                // No paging or filter is applied here, and the whole list goes out in one
                // response.
                result = pageBS.AllPage();
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        /// <summary>
        /// Takes the same parameters as GetPagesWithPermessions, but the Id is passed to the
        /// user-based lookup.
        /// </summary>
        [HttpPost]
        [Route("GetPagesWithUserPermession")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetPagesWithUserPermession([FromBody] UserRolePermessionsParamters userRolePermessionsParamters)
        {
            List<Page> result = null;
            try
            {

                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                // Only the business method differs from GetPagesWithPermessions, so a change to
                // UserRolePermessionsParamters affects both routes.
                result = pageBS.GetPagesWithUserPermession(userRolePermessionsParamters.Id, userRolePermessionsParamters.IsEditMode);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

    }
}
