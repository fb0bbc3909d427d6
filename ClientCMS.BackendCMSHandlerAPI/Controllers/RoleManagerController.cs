/*
 * Serves role management under api/RoleManager: listing roles, adding a role, loading one for
 * editing, editing it, checking whether a name exists, and deleting. Each action creates a
 * RoleManagerControllerBusiness over the Context from BaseController, passes the request body
 * fields through and returns the result in Ok. GetById returns a RoleEditViewModel, the same shape
 * Edit accepts, so a client can load a role with GetById and send it back through Edit.
 */
using System;
using System.Collections.Generic;
using ClientCMS.Business.Backend.Roles;
using ClientCMS.Business.Models.Backend;
using ClientCMS.Data;
using ClientCMS.Data.Models;
using ClientCMS.Data.Models.BackOfficeViewModel;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace ClientCMS.BackendCMSHandlerAPI.Controllers
{
    [Produces("application/json")]
    [Route("api/RoleManager")]
    public class RoleManagerController : BaseController
    {
        public RoleManagerController(EFGCMSContext context) : base(context)
        {
        }
        [HttpPost("GetRoles")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetRoles()
        {
            // Names the POCO Role type in full, so the list holds that type whatever other Role
            // types the imported namespaces contain.
            List<Data.Models.POCO.Role> RoleList = null;
            try
            {
                RoleList = new RoleManagerControllerBusiness(Context).GetRoles();
            }
            catch (Exception) { throw; }
            return Ok(RoleList);
        }
        /// <summary>
        /// Add New Role
        /// </summary>
        /// <param name="roleViewModel"></param>
        /// <returns></returns>
        [HttpPost("Add")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Add([FromBody]RoleViewModel roleViewModel)
        {
            var isAdd = false;
            try
            {
                // The bool from Add is passed on unchanged. A false result still answers HTTP 200,
                // so the client must check the body to know whether the role was added.
                isAdd = new RoleManagerControllerBusiness(Context).Add(roleViewModel);
            }
            catch (Exception) { throw; }
            return Ok(isAdd);
        }
        [HttpPost("GetById")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetById([FromBody]BasicParamters basicParamters)
        {
            RoleEditViewModel role = null;
            try
            {
                role = new RoleManagerControllerBusiness(Context).GetById(basicParamters.Id);
            }
            catch (Exception) { throw; }
            return Ok(role);
        }
        /// <summary>
        /// Edit Role
        /// </summary>
        /// <param name="roleEditViewModel"></param>
        /// <returns></returns>
        [HttpPut("Edit")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Edit([FromBody]RoleEditViewModel roleEditViewModel)
        {
            var isEdit = false;
            try
            {
                isEdit = new RoleManagerControllerBusiness(Context).Edit(roleEditViewModel);
            }
            catch (Exception) { throw; }
            return Ok(isEdit);
        }
        [HttpPost("RoleNameIsExist")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult RoleNameIsExist([FromBody]BasicParamtersString basicParamtersString)
        {
            var isExist = false;
            try
            {
                // Only the name in Value is checked here. The ForEdit variant below passes Id as
                // well as the name to its business method.
                isExist = new RoleManagerControllerBusiness(Context).RoleNameIsExist(basicParamtersString.Value);
            }
            catch (Exception) { throw; }
            return Ok(isExist);
        }
        [HttpPost("RoleNameIsExistForEdit")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult RoleNameIsExistForEdit([FromBody]BasicParamtersString basicParamtersString)
        {
            var isExist = false;
            try
            {
                // Both Value and Id come from the same BasicParamtersString body, so a client must
                // fill both for this check.
                isExist = new RoleManagerControllerBusiness(Context).RoleNameIsExistForEdit(basicParamtersString.Value, basicParamtersString.Id);
            }
            catch (Exception) { throw; }
            return Ok(isExist);
        }
        //Delete
        [HttpDelete("Delete")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Delete([FromBody] BasicParamters basicParamters)
        {
            // Delete reports through a string message rather than a bool. The id is read from the
            // request body even though the verb is DELETE, so clients must send a JSON body. A
            // null message is sent as 204 No Content under the default formatters.
            string msg = null;
            try
            {
                msg = new RoleManagerControllerBusiness(Context).Delete(basicParamters.Id);
            }
            catch (Exception) { throw; }
            return Ok(msg);
        }
    }
}
