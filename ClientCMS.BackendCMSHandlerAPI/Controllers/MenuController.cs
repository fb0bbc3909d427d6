/*
 * Maps menu add, edit, delete and lookup routes onto MenusControllerBusiness. Each action builds a
 * fresh business object over the Context exposed by BaseController, copies one or two fields out
 * of the JSON body and hands the business result back through Ok. Reads and checks use POST, Edit
 * uses PUT and Delete uses DELETE, and in every case the id or value travels in the body rather
 * than in the route or query.
 */
using ClientCMS.Business.Backend.Languages;
using ClientCMS.Business.Backend.Menus;
using ClientCMS.Business.Models.Backend;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;

namespace ClientCMS.BackendCMSHandlerAPI.Controllers
{
    /// <summary>
    /// Every action answers 500 when the business call throws.
    /// </summary>
    [Produces("application/json")]
    [Route("api/Menu")]
    public class MenuController :BaseController
    {
        /// <summary>
        /// The injected context goes to BaseController, and the actions below read it back through
        /// this.Context.
        /// </summary>
        public MenuController(EFGCMSContext context) : base(context) { }
        [HttpPost]
        [Route("GetListOfMenu")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetListOfMenu()
        {
            // The null start value is never returned from a failed call, because the catch
            // rethrows before Ok runs. Whatever GetListOfMenu returns is sent back as it is.
            List<Menu> result = null;

            try
            {
                // A new MenusControllerBusiness is made in every action, so no business object
                // outlives a single call. Only Context is common to the actions.
                MenusControllerBusiness menusControllerBusiness = new MenusControllerBusiness(this.Context);
                result = menusControllerBusiness.GetListOfMenu();
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        [HttpPost]
        [Route("Add")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Add([FromBody] Menu menu)
        {
            // False means rejected.
            bool result = false;

            try
            {
                MenusControllerBusiness menusControllerBusiness = new MenusControllerBusiness(this.Context);
                // Add receives the bound Menu exactly as posted. This action runs none of the
                // IsExist, title or validity checks itself.
                result = menusControllerBusiness.Add(menu);
            }
            catch (Exception) { throw; }

            // Ok wraps the bool, so a rejected add still comes back as a successful HTTP response
            // with false in the body.
            return Ok(result);
        }

        [HttpPost]
        [Route("GetById")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetById([FromBody] BasicParamters basicParamters)
        {
            // Null for a missing id.
            Menu result = null;

            try
            {
                MenusControllerBusiness menusControllerBusiness = new MenusControllerBusiness(this.Context);
                // Only Id is read from BasicParamters. The same parameter type feeds IsExist and
                // Delete.
                result = menusControllerBusiness.GetById(basicParamters.Id);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        [HttpPut]
        [Route("Edit")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Edit([FromBody] Menu menu)
        {
            // False means a refused update.
            bool result = false;

            try
            {
                MenusControllerBusiness menusControllerBusiness = new MenusControllerBusiness(this.Context);
                // The route is named Edit but calls Update. The whole Menu from the body is
                // passed, so any field missing from the JSON keeps the value a newly created Menu
                // has.
                result = menusControllerBusiness.Update(menu);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        [HttpPost]
        [Route("IsExist")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult IsExist([FromBody] BasicParamters basicParamters)
        {
            // False for an absent id.
            bool result = false;

            try
            {
                MenusControllerBusiness menusControllerBusiness = new MenusControllerBusiness(this.Context);
                result = menusControllerBusiness.IsExist(basicParamters.Id);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }


        [HttpPost]
        [Route("MenuTitleIsExist")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult MenuTitleIsExist([FromBody] BasicParamtersString basicParamtersString)
        {
            bool result = false;

            try
            {
                MenusControllerBusiness menusControllerBusiness = new MenusControllerBusiness(this.Context);
                // This overload checks the title alone. It is used when adding a menu, where there
                // is no id yet.
                result = menusControllerBusiness.MenuTitleIsExist(basicParamtersString.Value);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        [HttpPost]
        [Route("MenuTitleIsExistForEdit")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult MenuTitleIsExistForEdit([FromBody] BasicParamtersString basicParamtersString)
        {
            // True means the title exists.
            bool result = false;

            try
            {
                MenusControllerBusiness menusControllerBusiness = new MenusControllerBusiness(this.Context);
                // This overload also passes the Id, so the menu being edited can be told apart
                // from other menus with the same title.
                result = menusControllerBusiness.MenuTitleIsExist(basicParamtersString.Value, basicParamtersString.Id);
            }
            catch (Exception) { throw; }

            return Ok(result);

        }

        /// <summary>
        /// The route keeps this spelling, so clients must send MenuIsVaild as written.
        /// </summary>
        [HttpPost]
        [Route("MenuIsVaild")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult MenuIsVaild([FromBody] MenuIsVaildParamters menuIsVaildParamters)
        {
            bool result = false;

            try
            {
                MenusControllerBusiness menusControllerBusiness = new MenusControllerBusiness(this.Context);
                // Validity depends on the language and location pair in the request.
                result = menusControllerBusiness.MenuIsVaild(menuIsVaildParamters.LanguageId, menuIsVaildParamters.Location);
            }
            catch (Exception) { throw; }

            return Ok(result);

        }

        [HttpDelete]
        [Route("Delete")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Delete([FromBody] BasicParamters basicParamters)
        {
            // Unlike the Language, MenuItems and Pages deletes, this one returns a bool.
            bool result = false;

            try
            {
                MenusControllerBusiness menusControllerBusiness = new MenusControllerBusiness(this.Context);
                // The id is read from the JSON body even though the verb is DELETE, so the client
                // has to send a body with this request. No id is taken from the route or query.
                result = menusControllerBusiness.Delete(basicParamters.Id);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

    }
}
