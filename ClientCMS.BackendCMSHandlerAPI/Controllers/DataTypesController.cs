/*
 * Serves data types and data type groups under api/DataTypes by delegating each request to a new
 * DataTypesControllerBusiness built on the shared Context. The two list actions use POST with no
 * body, Add returns a DataType, Edit and IsExist return bools, and Delete returns a string.
 * Exceptions from binding or the business layer are rethrown unchanged, so no action turns a
 * failure into a normal reply.
 */
using ClientCMS.Business.Backend.DataCarriers;
using ClientCMS.Business.Backend.DataTypes;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;

namespace ClientCMS.BackendCMSHandlerAPI.Controllers
{
    [Produces("application/json")]
    [Route("api/DataTypes")]
    public class DataTypesController : BaseController
    {
        public DataTypesController(EFGCMSContext context) : base(context)
        {
        }

        /// <summary>
        /// The action is POST even though no body is read, so a request to
        /// api/DataTypes/GetListOfDataTypes needs no payload.
        /// </summary>
        [HttpPost]
        [Route("GetListOfDataTypes")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetListOfDataTypes()
        {
            List<DataType> Result = null;
            try
            {
                Result = new DataTypesControllerBusiness(Context).GetListOfDataTypes();
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }

        /// <summary>
        /// This works like GetListOfDataTypes, but returns DataTypeGroup entries from a separate
        /// business method.
        /// </summary>
        [HttpPost]
        [Route("GetListOfDataTypeGroup")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetListOfDataTypeGroup()
        {
            List<DataTypeGroup> Result = null;
            try
            {
                Result = new DataTypesControllerBusiness(Context).GetListOfDataTypeGroup();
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
        public IActionResult Add([FromBody] DataType dataType)
        {
            // Add replies with the DataType that the business call returns, not with a bool like
            // the other write actions.
            DataType Result = null;
            try
            {
                Result = new DataTypesControllerBusiness(Context).Add(dataType);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }

        /// <summary>
        /// The route is named Edit but calls the business Update method, and its bool result is
        /// passed straight through.
        /// </summary>
        [HttpPut]
        [Route("Edit")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Edit([FromBody] DataType dataType)
        {
            bool Result = false;
            try
            {
                Result = new DataTypesControllerBusiness(Context).Update(dataType);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }

        [HttpPost]
        [Route("IsExist")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult IsExist([FromBody] BasicParamters basicParamters)
        {
            bool Result = false;
            try
            {
                Result = new DataTypesControllerBusiness(Context).IsExist(basicParamters.Id);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }

        /// <summary>
        /// The Id travels in the JSON body of a DELETE request, so clients must send a body.
        /// </summary>
        [HttpDelete]
        [Route("Delete")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Delete([FromBody] BasicParamters basicParamters)
        {
            // Ok serializes the string as a JSON string. It starts empty, but it is replaced by
            // the business result whenever the call returns normally.
            string Result = string.Empty;
            try
            {
                Result = new DataTypesControllerBusiness(Context).Delete(basicParamters.Id);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(Result);
        }
    }
}
