/*
 * Exposes api/RolePermessionManager endpoints that load a role's permission model, add or edit
 * that model as a whole, and check one permission for a role on a page. Each action creates a
 * RolePermessionMnagaerControllerBusiness over the Context from BaseController and returns its
 * result through Ok. GetRolePermessions returns the same RolePermessionModel type that Add and
 * Edit accept, so a client can load the model, change it and send it back.
 */
using System;
using ClientCMS.Business.Backend.RolePermessions;
using ClientCMS.Business.Models.Backend;
using ClientCMS.Data;
using ClientCMS.Data.Models.BackOfficeViewModel;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace ClientCMS.BackendCMSHandlerAPI.Controllers
{
    [Produces("application/json")]
    [Route("api/RolePermessionManager")]
    public class RolePermessionManagerController : BaseController
    {
        public RolePermessionManagerController(EFGCMSContext context) : base(context)
        {
        }
        
        [HttpPost("GetRolePermessions")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetRolePermessions([FromBody] UserRolePermessionsParamters userRolePermessionsParamters)
        {
            RolePermessionModel rolePermessionModel = null;
            try
            {
                // Passes IsEditMode along with Id. How the flag changes the returned model is
                // decided in the business layer.
                rolePermessionModel = new RolePermessionMnagaerControllerBusiness(Context).GetRolePermessions(userRolePermessionsParamters.Id, userRolePermessionsParamters.IsEditMode);
            }
            catch (Exception) { throw; }
            return Ok(rolePermessionModel);
        }
        [HttpPost("Add")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Add([FromBody] RolePermessionModel rolePermessionModel)
        {
            // A false from Add or Edit still returns HTTP 200. Only thrown exceptions leave these
            // actions without an Ok result.
            bool isAdd = false;
            try
            {
                isAdd = new RolePermessionMnagaerControllerBusiness(Context).Add(rolePermessionModel);
            }
            catch (Exception) { throw; }
            return Ok(isAdd);
        }
        [HttpPut("Edit")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Edit([FromBody] RolePermessionModel rolePermessionModel)
        {
            bool isEdit = false;
            try
            {
                isEdit = new RolePermessionMnagaerControllerBusiness(Context).Edit(rolePermessionModel);
            }
            catch (Exception) { throw; }
            return Ok(isEdit);
        }
        [HttpPost("CheckRolePermession")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult CheckRolePermession([FromBody] RolePsermessionAttrParamters rolePsermessionAttrParamters)
        {
            bool isHasPermession = false;
            try
            {
                // PageIdPar and RoleId are unwrapped with .Value. If they are nullable and missing
                // from the body, this throws InvalidOperationException, which the catch rethrows,
                // rather than returning false.
                isHasPermession = new RolePermessionMnagaerControllerBusiness(Context).CheckRolePermession(rolePsermessionAttrParamters.PageIdPar.Value, rolePsermessionAttrParamters.Permession, rolePsermessionAttrParamters.RoleId.Value);
            }
            catch (Exception) { throw; }
            return Ok(isHasPermession);
        }

    }
}
