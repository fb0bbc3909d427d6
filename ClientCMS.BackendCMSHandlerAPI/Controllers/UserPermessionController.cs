/*
 * Serves page-permission requests under api/UserPermession: storing permission records and
 * answering whether a user can reach a page or holds a given permission on it. Each action creates
 * a UserPermessionManagmentControllerBusiness over the Context inherited from BaseController and
 * calls one method with values from the JSON body. It returns that method's boolean through Ok, so
 * a negative answer still comes back with status 200. Exceptions pass through the rethrowing catch
 * blocks unchanged.
 */
using System;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using ClientCMS.Business.Backend.UserManager;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Authorization;
using ClientCMS.Data.Models.BackOfficeViewModel;
using ClientCMS.BackendCMSHandlerAPI.Controllers;
using ClientCMS.Business.Backend.UserPermessions;
using ClientCMS.Business.Models.Backend;

namespace ClientCMS.BackendCMSHandlerAPI.Controllers
{
    [Produces("application/json")]
    [Route("api/UserPermession")]
    public class UserPermessionController : BaseController
    {
        public UserPermessionController(EFGCMSContext context) : base(context)
        {

        }

        #region Add
        /// <summary>
        /// Add and Edit take the same UserPermessionModel; only the route and verb (POST here, PUT
        /// for Edit) decide which business method runs.
        /// </summary>
        [Route("Add")]
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Add([FromBody] UserPermessionModel userPermessionModel)
        {
            bool isSuccessfull = false;
            try
            {
                isSuccessfull = new UserPermessionManagmentControllerBusiness(Context).Add(userPermessionModel);
            }
            catch (Exception)
            {
                throw;
            }

            return Ok(isSuccessfull);
        }
        #endregion
        #region Edit
        [Route("Edit")]
        [HttpPut]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Edit([FromBody] UserPermessionModel userPermessionModel)
        {
            bool isSuccessfull = false;
            try
            {
                isSuccessfull = new UserPermessionManagmentControllerBusiness(Context).Edit(userPermessionModel);
            }
            catch (Exception)
            {
                throw;
            }

            return Ok(isSuccessfull);
        }
        #endregion
        #region Check Page Exists For Current User
        [Route("CheckPageExistsForCurrentUser")]
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult CheckPageExistsForCurrentUser([FromBody] UserPermessionAttrParamter userPermessionAttrParamter)
        {
            bool isExist = false;
            try
            {
                // Only PageId and UserId are read here; the Permession field of the shared
                // parameter type is not used by this check.
                isExist = new UserPermessionManagmentControllerBusiness(Context).CheckPageExistsForCurrentUser(userPermessionAttrParamter.PageId,userPermessionAttrParamter.UserId);
            }
            catch (Exception)
            {
                throw;
            }

            return Ok(isExist);
        }
        #endregion
        #region Check User Permession
        [Route("CheckUserPermession")]
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult CheckUserPermession([FromBody] UserPermessionAttrParamter userPermessionAttrParamter)
        {
            bool isExist = false;
            try
            {
                // PageId, Permession and UserId are passed in that order, which must match the
                // business method's parameter order; a false result comes back as 200 with false
                // in the body.
                isExist = new UserPermessionManagmentControllerBusiness(Context).CheckUserPermession(userPermessionAttrParamter.PageId, userPermessionAttrParamter.Permession,userPermessionAttrParamter.UserId);
            }
            catch (Exception)
            {
                throw;
            }

            return Ok(isExist);
        }
        #endregion
    }
}
