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
    /// Every action returns 200 with its default value when the business call throws.
    /// </summary>
    [Produces("application/json")]

    [Route("api/Pages")]
    public class PagesController : BaseController
    {
        public PagesController(EFGCMSContext context) : base(context) { }

        /// <summary>
        /// Takes no input. Null on failure.
        /// </summary>
        [HttpPost]
        [Route("GetListOfDistinctPages")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetListOfDistinctPages()
        {
            // Null when the query throws.
            var result = (List<Page>)null;

            try
            {
                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                result = pageBS.GetListOfDistinctPages();
            }
            catch (Exception ex) { }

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
            // Null on failure, not an empty page.
            var result = (List<PageViewModelForJT>)null;

            try
            {
                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                // The language id and page name act as filters next to the paging values.
                result = pageBS.GetPages(pageSearchJtableParamters.LangId, pageSearchJtableParamters.Pagename, pageSearchJtableParamters.jtStartIndex, pageSearchJtableParamters.jtPageSize, pageSearchJtableParamters.jtSorting);
            }
            catch (Exception ex) { }

            return Ok(result);
        }

        [HttpPost]
        [Route("GetById")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetById([FromBody] BasicParamters basicParamters)
        {
            // Null for a missing id or a failed lookup.
            Page result = null;
            try
            {
                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                result = pageBS.GetById(basicParamters.Id);
            }
            catch (Exception ex) { }

            return Ok(result);
        }

        [HttpPost]
        [Route("Add")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Add([FromBody] PageViewModel pageViewModel)
        {
            // Starts as an empty BasicParamtersString, so a failed Add returns an object with
            // default fields, not null.
            BasicParamtersString result = new BasicParamtersString();
            try
            {
                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                result = pageBS.Add(pageViewModel);
            }
            catch (Exception ex) { }

            return Ok(result);
        }

        [HttpPut]
        [Route("Edit")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Edit([FromBody] PageViewModel pageViewModel)
        {
            // False covers both a refused edit and an exception.
            bool result = false;
            try
            {

                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                 result = pageBS.Edit(pageViewModel);
            }
            catch (Exception ex) { }

            return Ok(result);
        }

        [HttpDelete]
        [Route("Delete")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Delete([FromBody] BasicParamters basicParamters)
        {
            // Delete returns a string. Null means the call threw.
            var result = (string)null;

            try
            {
                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                result = pageBS.Delete(basicParamters.Id);
            }
            catch (Exception ex) { }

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
            // False also covers an exception during the reorder.
            bool result = false;
            try
            {

                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                 result =  pageBS.UpdateOrder(updateOrderParamters.Items);

            }
            catch (Exception ex) { }

            return Ok(result);
        }


        [HttpPost]
        [Route("IsExist")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult IsExist([FromBody] BasicParamters basicParamters)
        {
            // False for an absent id or a failed check.
            bool result = false;


            try
            {
                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                result = pageBS.IsExist(basicParamters.Id);
            }
            catch (Exception ex) { }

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
            // Null when the preview cannot be built or the call throws.
            var result = (Page)null;
            try
            {
                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                result = pageBS.Preview(pagePreviewParamters.PageId, pagePreviewParamters.previewModelstring, pagePreviewParamters.objectPar);

            }
            catch (Exception ex) { }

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
            // Null on failure, not an empty list.
            List<Page> result = null;
            try
            {

                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                result = pageBS.GetPagesWithRolePermession(userRolePermessionsParamters.Id, userRolePermessionsParamters.IsEditMode);
            }
            catch (Exception ex) { }

            return Ok(result);
        }

        /// <summary>
        /// Takes no input and returns every page. Null on failure.
        /// </summary>
        [HttpPost]
        [Route("AllPage")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult AllPage()
        {
            var result = (List<Page>)null;

            try
            {
                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                result = pageBS.AllPage();
            }
            catch (Exception ex) { }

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
            // Null on failure, not an empty list.
            List<Page> result = null;
            try
            {

                PagesControllerBusiness pageBS = new PagesControllerBusiness(this.Context);
                result = pageBS.GetPagesWithUserPermession(userRolePermessionsParamters.Id, userRolePermessionsParamters.IsEditMode);
            }
            catch (Exception ex) { }

            return Ok(result);
        }

    }
}
