/*
 * Handles user-account requests under api/UserManager as JSON endpoints, covering account records,
 * profile edits and checks on whether a user name or email is already in use. Each action builds a
 * new UserManagerControllerBusiness around the Context inherited from BaseController and passes it
 * values from the request body. It calls one business method and wraps that method's result in Ok.
 * No state is kept between actions except the injected context, and exceptions from the business
 * layer leave each action unchanged.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using ClientCMS.Business.Backend.UserManager;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Authorization;
using ClientCMS.Data.Models.BackOfficeViewModel;
using ClientCMS.BackendCMSHandlerAPI.Controllers;
using ClientCMS.Business.Models.Backend;

namespace ClientCMS.BackendCMSHandlerAPI.Controllers
{
    /// <summary>
    /// The class route is combined with each action's Route attribute, so Route("GetUsers") answers
    /// at api/UserManager/GetUsers; Produces declares JSON as the response format.
    /// </summary>
    [Produces("application/json")]
    [Route("api/UserManager")]
    public class UserManagerController : BaseController
    {
        /// <summary>
        /// The injected context goes to BaseController, which exposes it as Context; every action
        /// below hands that same instance to the business object it creates.
        /// </summary>
        public UserManagerController(EFGCMSContext context) : base(context)
        {

        }

        #region Get
        /// <summary>
        /// The list is read through POST rather than GET, so clients must post to this route even
        /// though it takes no body.
        /// </summary>
        [Route("GetUsers")]
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetUsers()
        {
            List<User> listUsers = null;
            // The catch block only rethrows with a bare throw, which keeps the original stack
            // trace; the same pattern in every action means no failure is turned into a false or
            // empty result here.
            try
            {
                listUsers = new UserManagerControllerBusiness(Context).GetUsers();
            }
            catch (Exception)
            {
                throw;
            }

            return Ok(listUsers);
        }
        #endregion
        #region Add
        [Route("Add")]
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Add([FromBody] UserViewModel userViewModel)
        {
            bool isSuccessfull = false;
            try
            {
                isSuccessfull = new UserManagerControllerBusiness(Context).Add(userViewModel);
            }
            catch (Exception)
            {
                throw;
            }

            // The business flag is wrapped as it is, so an add that reports false still arrives
            // with status 200; callers must read the body, not the status code.
            return Ok(isSuccessfull);
        }
        #endregion
        #region Get By Id
        [Route("GetById")]
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetById([FromBody]  BasicParamters basicParamters)
        {
            User user = null;
            try
            {
                // basicParamters is dereferenced without a check, so a request whose body binds to
                // null throws a NullReferenceException before the business call runs.
                user = new UserManagerControllerBusiness(Context).GetById(basicParamters.Id);
            }
            catch (Exception)
            {
                throw;
            }

            return Ok(user);
        }
        #endregion
        #region Edit
        /// <summary>
        /// Edits arrive by PUT with UserEditViewModel, a different model from the UserViewModel
        /// that Add takes.
        /// </summary>
        [Route("Edit")]
        [HttpPut]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Edit([FromBody] UserEditViewModel userEditViewModel)
        {
            bool isSuccessfull = false;
            try
            {
                isSuccessfull = new UserManagerControllerBusiness(Context).Edit(userEditViewModel);
            }
            catch (Exception)
            {
                throw;
            }

            return Ok(isSuccessfull);
        }
        #endregion
        #region User Name Is Exist
        [Route("UserNameIsExist")]
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult UserNameIsExist([FromBody] BasicParamtersString basicParamtersString)
        {
            bool isExist = false;
            try
            {
                // Only Value is forwarded; any Id in the same body is ignored by this check,
                // unlike the Edit variants further down.
                isExist = new UserManagerControllerBusiness(Context).UserNameIsExist(basicParamtersString.Value);
            }
            catch (Exception)
            {
                throw;
            }

            return Ok(isExist);
        }
        #endregion
        #region Email Is Exist
        [Route("EmailIsExist")]
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult EmailIsExist([FromBody] BasicParamtersString basicParamtersString)
        {
            bool isExist = false;
            try
            {
                isExist = new UserManagerControllerBusiness(Context).EmailIsExist(basicParamtersString.Value);
            }
            catch (Exception)
            {
                throw;
            }

            return Ok(isExist);
        }
        #endregion

        #region User Name Is Exist
        [Route("UserNameIsExistEdit")]
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult UserNameIsExistEdit([FromBody] BasicParamtersString basicParamtersString)
        {
            bool isExist = false;
            try
            {
                // Both Value and Id from the one BasicParamtersString body go to the business
                // check, and that is the only difference from the UserNameIsExist route.
                isExist = new UserManagerControllerBusiness(Context).UserNameIsExistEdit(basicParamtersString.Value,basicParamtersString.Id);
            }
            catch (Exception)
            {
                throw;
            }

            return Ok(isExist);
        }
        #endregion
        #region Email Is Exist
        [Route("EmailIsExistEdit")]
        [HttpPost]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult EmailIsExistEdit([FromBody] BasicParamtersString basicParamtersString)
        {
            bool isExist = false;
            try
            {
                // Like UserNameIsExistEdit, this passes the body's Id with the email so the
                // business method receives both.
                isExist = new UserManagerControllerBusiness(Context).EmailIsExistEdit(basicParamtersString.Value, basicParamtersString.Id);
            }
            catch (Exception)
            {
                throw;
            }

            return Ok(isExist);
        }
        #endregion
        #region delete
        /// <summary>
        /// This DELETE reads the id from the JSON body (basicParamters.Id), not from the URL, so
        /// clients must send a body with the request.
        /// </summary>
        [Route("Delete")]
        [HttpDelete]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Delete([FromBody] BasicParamters basicParamters)
        {
            string userName = null;
            try
            {
                userName = new UserManagerControllerBusiness(Context).Delete(basicParamters.Id);
            }
            catch (Exception)
            {
                throw;
            }

            // The response body is the string that the business Delete returns, not a success flag
            // as in Add or Edit.
            return Ok(userName);
        }
        #endregion
        #region Edit Profile
        /// <summary>
        /// Profile changes go through their own view model and business method, separate from the
        /// Edit route above.
        /// </summary>
        [Route("EditProfile")]
        [HttpPut]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult EditProfile([FromBody] UserProfileEditViewModel userProfileEditViewModel)
        {
            bool isSuccessfull = false;
            try
            {
                isSuccessfull = new UserManagerControllerBusiness(Context).EditProfile(userProfileEditViewModel);
            }
            catch (Exception)
            {
                throw;
            }

            return Ok(isSuccessfull);
        }
        #endregion

    }
}
