using ClientCMS.Business.Backend.Languages;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;

namespace ClientCMS.BackendCMSHandlerAPI.Controllers
{
    /// <summary>
    /// Every action here catches any exception and still returns 200, so callers learn of a failure
    /// only from the null or false body.
    /// </summary>
    [Produces("application/json")]
    [Route("api/Language")]
    public class LanguageController : BaseController
    {
        /// <summary>
        /// A new business object is built over this request's context in each action, so no state
        /// carries over between calls.
        /// </summary>
        public LanguageController(EFGCMSContext context) : base(context) { }


        [HttpPost]
        [Route("GetListOfLanguage")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetListOfLanguage()
        {
            // This stays null when the lookup throws, so the client gets 200 with a null body, not
            // an empty list.
            var result = (List<Language>)null;

            try
            {
                LanguagesControllerBusiness languageBS = new LanguagesControllerBusiness(this.Context);
                result = languageBS.GetListOfLanguage();
            }
            catch (Exception ex) { }

            return Ok(result);
        }

        [HttpPost]
        [Route("GetListOfLanguageDistinct")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetListOfLanguageDistinct()
        {
            // Null on failure, the same as the plain list.
            var result = (List<Language>)null;

            try
            {
                LanguagesControllerBusiness languageBS = new LanguagesControllerBusiness(this.Context);
                // The distinct version is separate from the full list, so pick the one the client
                // expects.
                result = languageBS.GetListOfLanguageDistinct();
            }
            catch (Exception ex) { }

            return Ok(result);
        }

        [HttpPost]
        [Route("Add")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Add([FromBody] Language language)
        {
            // False covers both a rejected add and an exception, and the response does not tell
            // them apart.
            bool result = false;

            try
            {
                LanguagesControllerBusiness languageBS = new LanguagesControllerBusiness(this.Context);
                result = languageBS.Add(language);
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
            // Null means either no language with this id or a failed lookup.
            Language result = null;
            try
            {
                LanguagesControllerBusiness languageBS = new LanguagesControllerBusiness(this.Context);
                // A body without the parameters object throws here, inside the try, and ends as a
                // null result.
                result = languageBS.GetById(basicParamters.Id);
            }
            catch (Exception ex) { }

            return Ok(result);
        }

        [HttpPut]
        [Route("Edit")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Edit([FromBody] Language language)
        {
            // The client gets false both when the update is refused and when it throws.
            bool result = false;
            try
            {
                LanguagesControllerBusiness languageBS = new LanguagesControllerBusiness(this.Context);
                result = languageBS.Update(language);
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
            // False both when the id is absent and when the check throws, so a false result does
            // not prove the id is free.
            bool result = false;

            try
            {
                LanguagesControllerBusiness languageBS = new LanguagesControllerBusiness(this.Context);
                result = languageBS.IsExist(basicParamters.Id);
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
            // The business layer returns a string, not a bool. Null here means the call threw, and
            // the client reads any other value.
            var result = (string)null;

            try
            {
                LanguagesControllerBusiness languageBS = new LanguagesControllerBusiness(this.Context);
                result = languageBS.Delete(basicParamters.Id);
            }
            catch (Exception ex) { }

            return Ok(result);
        }
    }
}
