/*
 * Handles item listing, creation, lookup, editing, existence checks and deletion under api/Items.
 * Each action creates an ItemsControllerBusiness with the inherited Context, passes it the request
 * body or one field of it, and returns the result through Ok. Failures are rethrown from every
 * catch block.
 */
using ClientCMS.Business.Backend.Items;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;

namespace ClientCMS.BackendCMSHandlerAPI.Controllers
{
    [Produces("application/json")]
    [Route("api/Items")]
    public class ItemsController : BaseController
    {
        public ItemsController(EFGCMSContext context) : base(context)
        {
        }


        /// <summary>
        /// This is a POST with no body that returns the List&lt;Item&gt; produced by the business
        /// class.
        /// </summary>
        [HttpPost]
        [Route("GetListOfItems")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetListOfItems()
        {
            List<Item> Result = null;
            try
            {
                Result = new ItemsControllerBusiness(Context).GetListOfItems();
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }


        /// <summary>
        /// The posted Item goes to the business class as is, and only a bool comes back.
        /// </summary>
        [HttpPost]
        [Route("Add")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Add([FromBody] Item item)
        {
            bool Result = false;
            try
            {
                Result = new ItemsControllerBusiness(Context).Add(item);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }

        /// <summary>
        /// GetById binds the body to a bare int, so the request body is a JSON number such as 7
        /// rather than an object. If the body cannot be bound, id keeps its default of 0, and that
        /// is the value passed to the lookup.
        /// </summary>
        [HttpPost]
        [Route("GetById")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetById([FromBody] int id)
        {
            Item Result = null;
            try
            {
                Result = new ItemsControllerBusiness(Context).GetById(id);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }

        /// <summary>
        /// Edit calls the business Update method with the posted Item and returns its bool.
        /// </summary>
        [HttpPut]
        [Route("Edit")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Edit([FromBody] Item item)
        {
            bool Result = false;
            try
            {
                Result = new ItemsControllerBusiness(Context).Update(item);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }
        /// <summary>
        /// Unlike GetById, IsExist wraps the id in BasicParamters, so the two endpoints expect
        /// different bodies: 7 versus an object with Id 7.
        /// </summary>
        [HttpPost]
        [Route("IsExist")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult IsExist([FromBody] BasicParamters basicParamters)
        {
            bool Result = false;
            try
            {
                Result = new ItemsControllerBusiness(Context).IsExist(basicParamters.Id);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }

        /// <summary>
        /// This is a DELETE that reads Id from a JSON body, so callers must include one.
        /// </summary>
        [HttpDelete]
        [Route("Delete")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Delete([FromBody] BasicParamters basicParamters)
        {
            bool Result = false;
            try
            {
                Result = new ItemsControllerBusiness(Context).Delete(basicParamters.Id);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }

    }
}
