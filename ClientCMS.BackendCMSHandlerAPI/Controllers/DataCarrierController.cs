/*
 * Exposes section data carriers, their items, section type items and sections as JSON endpoints
 * under api/DataCarrier. Every action builds a fresh DataCarriersControllerBusiness around the
 * inherited Context, forwards the bound request body or one field of it, and wraps the returned
 * value in Ok. Each catch block rethrows, so any exception from binding or the business call
 * leaves the action and Ok is not reached. Routes join the class prefix and the action segment,
 * for example POST api/DataCarrier/AddItems.
 */
using ClientCMS.Business.Backend.DataCarriers;
using ClientCMS.Business.Models.Backend;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;

namespace ClientCMS.BackendCMSHandlerAPI.Controllers
{
    [Produces("application/json")]
    [Route("api/DataCarrier")]
    public class DataCarrierController : BaseController
    {
        /// <summary>
        /// The context arrives through constructor injection and is stored by BaseController, and
        /// this controller keeps no other state between actions.
        /// </summary>
        public DataCarrierController(EFGCMSContext context) : base(context)
        {
        }

        [HttpPost]
        [Route("AddItems")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult AddItems([FromBody] List<Item> items)
        {
            // Result starts as false, but because the catch rethrows, any value that reaches Ok is
            // the one the business call returned.
            bool Result = false;
            try
            {
                // The whole list from the body goes to the business class in one call, and how an
                // empty or null list is treated is decided there.
                Result = new DataCarriersControllerBusiness(Context).AddItems(items);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }

        [HttpPost]
        [Route("Add")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Add([FromBody] SectionDataCarrier sectionDataCarrier)
        {
            // Add replies with a BasicParamtersString rather than a bool, serialized as JSON for
            // the client.
            BasicParamtersString Result = null;
            try
            {
                Result = new DataCarriersControllerBusiness(Context).Add(sectionDataCarrier);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }

        [HttpPost]
        [Route("GetById")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetById([FromBody] BasicParamters basicParamters)
        {
            SectionDataCarrier Result = null;
            try
            {
                // The body must be an object carrying Id. If binding leaves basicParamters null,
                // reading Id throws a NullReferenceException, which propagates like any other
                // failure.
                Result = new DataCarriersControllerBusiness(Context).GetById(basicParamters.Id);
            }
            catch (Exception)
            {
                throw;
            }
            // If GetById returns null, Ok(null) is written by the default formatters as 204 No
            // Content rather than 200 with a body.
            return Ok(Result);
        }

        /// <summary>
        /// This is a DELETE request that still reads a JSON body, so callers must send
        /// RemoveItemParamters, and only its Items list is forwarded.
        /// </summary>
        [HttpDelete]
        [Route("RemoveItemList")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult RemoveItemList([FromBody] RemoveItemParamters removeItemParamters)
        {
            bool Result = false;
            try
            {
                Result = new DataCarriersControllerBusiness(Context).RemoveItems(removeItemParamters.Items);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }


        /// <summary>
        /// This is a PUT with the full SectionDataCarrier, and the bool from Update is returned
        /// unchanged.
        /// </summary>
        [HttpPut]
        [Route("Update")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Update([FromBody] SectionDataCarrier sectionDataCarrier)
        {
            bool Result = false;
            try
            {
                Result = new DataCarriersControllerBusiness(Context).Update(sectionDataCarrier);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }

        /// <summary>
        /// The Id comes from the JSON body even though the verb is DELETE, so clients must send a
        /// body with this request.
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
                Result = new DataCarriersControllerBusiness(Context).Delete(basicParamters.Id);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }

        /// <summary>
        /// Toggle hands the whole ToggleParamters object to the business class, unlike the Id-based
        /// actions, which unwrap a single field.
        /// </summary>
        [HttpPost]
        [Route("Toggle")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Toggle([FromBody] ToggleParamters toggleParamters)
        {
            bool Result = false;
            try
            {
                Result = new DataCarriersControllerBusiness(Context).Toggle(toggleParamters);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }

        /// <summary>
        /// IsExist reports true or false in the response body, and both outcomes are 200 responses.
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
                Result = new DataCarriersControllerBusiness(Context).IsExist(basicParamters.Id);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }

        /// <summary>
        /// This uses the same BasicParamters body shape as GetById, but returns a SectionTypeItem
        /// instead of a data carrier.
        /// </summary>
        [HttpPost]
        [Route("GetSectionTypeItemById")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetSectionTypeItemById([FromBody] BasicParamters basicParamters)
        {
            SectionTypeItem Result = null;
            try
            {
                Result = new DataCarriersControllerBusiness(Context).GetSectionTypeItemById(basicParamters.Id);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }

        /// <summary>
        /// Only Id is read from the body, and the Section object from the business call is returned
        /// as found, null included.
        /// </summary>
        [HttpPost]
        [Route("GetSectionById")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetSectionById([FromBody] BasicParamters basicParamters)
        {
            Section Result = null;
            try
            {
                Result = new DataCarriersControllerBusiness(Context).GetSectionById(basicParamters.Id);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }
    }
}
