/*
 * Exposes language records over HTTP under api/Language. Each action builds a new
 * LanguagesControllerBusiness on the context the base controller holds, calls one method on it,
 * and wraps that method's return value in a 200 response. Lookups by id read an Id from a
 * BasicParamters JSON body. Edits use PUT and deletes use DELETE. The actions share only the
 * context passed to the constructor and need no particular call order.
 */
using ClientCMS.Business.Backend.Languages;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;

namespace ClientCMS.BackendCMSHandlerAPI.Controllers
{
    /// <summary>
    /// Every action here passes any exception on, so a failure answers 500, not a null or false body.
    /// </summary>
    [Produces("application/json")]
    [Route("api/Language")]
    public class LanguageController : BaseController
    {
        /// <summary>
        /// The injected context goes to the base class, which exposes it as Context for every
        /// action below.
        /// </summary>
        public LanguageController(EFGCMSContext context) : base(context) { }


        [HttpPost]
        [Route("GetListOfLanguage")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetListOfLanguage()
        {
            // This starting null reaches the client only if the business call itself returns null,
            // because a throw skips the Ok call.
            List<Language> result = null;

            try
            {
                // A fresh business object per request, so no state carries over between calls
                // apart from the shared context.
                LanguagesControllerBusiness languageBS = new LanguagesControllerBusiness(this.Context);
                result = languageBS.GetListOfLanguage();
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        /// <summary>
        /// The same shape as GetListOfLanguage. GetListOfLanguageDistinct decides which languages
        /// count as duplicates.
        /// </summary>
        [HttpPost]
        [Route("GetListOfLanguageDistinct")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetListOfLanguageDistinct()
        {
            List<Language> result = null;

            try
            {
                LanguagesControllerBusiness languageBS = new LanguagesControllerBusiness(this.Context);
                result = languageBS.GetListOfLanguageDistinct();
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        /// <summary>
        /// If the JSON body is missing or cannot be bound, language is null and that null is still
        /// handed to Add, because nothing here checks model state.
        /// </summary>
        [HttpPost]
        [Route("Add")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Add([FromBody] Language language)
        {
            // False means a rejected add.
            bool result = false;

            try
            {
                LanguagesControllerBusiness languageBS = new LanguagesControllerBusiness(this.Context);
                result = languageBS.Add(language);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        [HttpPost]
        [Route("GetById")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetById([FromBody] BasicParamters basicParamters)
        {
            // Null means no language with this id.
            Language result = null;
            try
            {
                LanguagesControllerBusiness languageBS = new LanguagesControllerBusiness(this.Context);
                // A body without the parameters object throws here, and the call answers 500.
                result = languageBS.GetById(basicParamters.Id);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        /// <summary>
        /// Edit maps to the business Update method, and the same null-body case as Add applies.
        /// </summary>
        [HttpPut]
        [Route("Edit")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Edit([FromBody] Language language)
        {
            // The client gets false when the update is refused.
            bool result = false;
            try
            {
                LanguagesControllerBusiness languageBS = new LanguagesControllerBusiness(this.Context);
                result = languageBS.Update(language);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        /// <summary>
        /// The same body contract as GetById, and a missing body also ends in 500.
        /// </summary>
        [HttpPost]
        [Route("IsExist")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult IsExist([FromBody] BasicParamters basicParamters)
        {
            // False when the id is absent.
            bool result = false;

            try
            {
                LanguagesControllerBusiness languageBS = new LanguagesControllerBusiness(this.Context);
                result = languageBS.IsExist(basicParamters.Id);
            }
            catch (Exception) { throw; }

            return Ok(result);

        }
        /// <summary>
        /// The id is read from the request body rather than the route, so the DELETE request must
        /// carry a JSON body.
        /// </summary>
        [HttpDelete]
        [Route("Delete")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Delete([FromBody] BasicParamters basicParamters)
        {
            // The business layer returns a string, not a bool, and the client reads it.
            string result = null;

            try
            {
                LanguagesControllerBusiness languageBS = new LanguagesControllerBusiness(this.Context);
                // Whatever string Delete produces, including null, is sent back unchanged in the
                // 200 response.
                result = languageBS.Delete(basicParamters.Id);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }
    }
}
