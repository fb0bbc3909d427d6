/*
 * Serves menu items as JSON under api/MenuItems: listing pages for an id, adding, reading, editing
 * and deleting single items, and saving a new order. Every action creates its own
 * MenuItemsControllerBusiness over the Context from BaseController, passes it either the bound
 * body or that body's Id, and returns the business result in a 200 response. Add, Edit, Delete and
 * UpdateOrder all hand back a string, so a client learns the outcome of a write by reading that
 * string.
 */
using ClientCMS.Business.Backend.MenuItems;
using ClientCMS.Data;
using ClientCMS.Data.Models.BackOfficeViewModel;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Mvc;
using System;

namespace ClientCMS.BackendCMSHandlerAPI.Controllers
{
    /// <summary>
    /// The string results of these actions come straight from the business layer; a call that
    /// throws answers 500.
    /// </summary>
    [Produces("application/json")]
    [Route("api/MenuItems")]
    public class MenuItemsController : BaseController
    {
        /// <summary>
        /// The injected context is kept by BaseController and reused by each action for its own
        /// business object.
        /// </summary>
        public MenuItemsController(EFGCMSContext context) : base(context) { }

        [HttpPost]
        [Route("GetAllPages")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetAllPages([FromBody] BasicParamters basicParamters)
        {
            // Null is only the starting value; the view model from GetAllPages replaces it unless
            // the call throws.
            MenuItemViewModel result = null;
            try
            {

                MenuItemsControllerBusiness menuItemsBS = new MenuItemsControllerBusiness(this.Context);
                // The Id in the body is passed to GetAllPages as its only argument.
                result = menuItemsBS.GetAllPages(basicParamters.Id);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        [HttpPost]
        [Route("Add")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Add([FromBody] MenuItem menuItem)
        {
            // Add returns a string, not a bool or entity.
            string result = null;
            try
            {
                MenuItemsControllerBusiness menuItemsBS = new MenuItemsControllerBusiness(this.Context);
                // No checks are made on the bound MenuItem here before it reaches Add.
                result = menuItemsBS.Add(menuItem);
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
            // Null for a missing id.
            MenuItem result = null;
            try
            {
                MenuItemsControllerBusiness menuItemsBS = new MenuItemsControllerBusiness(this.Context);
                // If the body binds to null, reading Id throws and the call fails rather than
                // returning null.
                result = menuItemsBS.GetById(basicParamters.Id);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        [HttpPut]
        [Route("Edit")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Edit([FromBody] MenuItem menuItem)
        {
            // The value is what the business layer returned.
            string result = null;

            try
            {
                MenuItemsControllerBusiness menuItemsBS = new MenuItemsControllerBusiness(this.Context);
                // This calls a method named Edit, whereas the language and media controllers call
                // Update for their Edit routes.
                result = menuItemsBS.Edit(menuItem);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        /// <summary>
        /// The id comes from the request body even though this is a DELETE, so clients must send a
        /// JSON body with the request.
        /// </summary>
        [HttpDelete]
        [Route("Delete")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Delete([FromBody] BasicParamters basicParamters)
        {
            string result = null;

            try
            {
                MenuItemsControllerBusiness menuItemsBS = new MenuItemsControllerBusiness(this.Context);
                result = menuItemsBS.Delete(basicParamters.Id);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }


        /// <summary>
        /// The client sends the whole new order for the menu items in one view model.
        /// </summary>
        [HttpPut]
        [Route("UpdateOrder")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult UpdateOrder([FromBody] MenuItemOrederViewModel menuItemOrederViewModel)
        {
            string result = null;
            try
            {
                MenuItemsControllerBusiness menuItemsBS = new MenuItemsControllerBusiness(this.Context);
                // The whole view model goes over in one call, so the new order is applied inside
                // UpdateMenuItemOrder and not item by item here.
                result = menuItemsBS.UpdateMenuItemOrder(menuItemOrederViewModel);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

    }
}
