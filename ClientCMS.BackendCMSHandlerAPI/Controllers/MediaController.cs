/*
 * Exposes media records as JSON under api/Media: adding and editing a medium, looking one up by
 * file name or id, and fetching or checking media types. Each action builds a fresh
 * MediaControllerBusiness over the Context held by BaseController, passes it the bound body or a
 * single field of it, and wraps the return value in a 200 response. The controller keeps no fields
 * of its own, so the actions share only that context and need no order of calls.
 */
using ClientCMS.Business.Backend.Medias;
using ClientCMS.Business.Models.Backend;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Mvc;
using System;

namespace ClientCMS.BackendCMSHandlerAPI.Controllers
{
    /// <summary>
    /// A failure passes the exception on and answers 500.
    /// </summary>
    [Produces("application/json")]
    [Route("api/Media")]
    public class MediaController : BaseController
    {
        /// <summary>
        /// The context arrives through dependency injection and is handed to BaseController, whose
        /// Context property every action passes to its business object.
        /// </summary>
        public MediaController(EFGCMSContext context) : base(context) { }

        [HttpPost]
        [Route("Add")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Add([FromBody] Medium medium)
        {
            // The empty Medium is only a starting value: the business call replaces it on success,
            // and on a throw the exception leaves before Ok is reached, so the placeholder itself
            // is never sent.
            Medium result = new Medium();
            try
            {
                MediaControllerBusiness mediaBP = new MediaControllerBusiness(this.Context);
                // The Medium returned by Add, not the one received, is what the client gets back.
                result = mediaBP.Add(medium);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        [HttpPost]
        [Route("GetByFilename")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetByFilename([FromBody] BasicParamtersString basicParamtersString)
        {
            // Null means no match.
            Medium result = null;

            try
            {
                // If the request body binds to null, reading Value below throws, so the call fails
                // instead of returning null.
                MediaControllerBusiness mediaBP = new MediaControllerBusiness(this.Context);
                // Only the Value field of the request body is passed on.
                result = mediaBP.GetByFilename(basicParamtersString.Value);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        [HttpPost]
        [Route("GetImageMediaType")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetImageMediaType()
        {
            // Takes no input and returns the media type record for images.
            MediaType result = null;

            try
            {
                MediaControllerBusiness mediaBP = new MediaControllerBusiness(this.Context);
                // This is a POST although it only reads, like the other lookups in this
                // controller.
                result = mediaBP.GetImageMediaType();
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        [HttpPut]
        [Route("Edit")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Edit([FromBody] Medium medium)
        {
            Medium result = new Medium();
            try
            {
                MediaControllerBusiness mediaBP = new MediaControllerBusiness(this.Context);
                // As in Add, the new Medium is overwritten by whatever Update returns, so the
                // client sees the business layer's version of the record.
                result = mediaBP.Update(medium);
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
            // False means no medium with this id.
            bool result = false;

            try
            {
                MediaControllerBusiness mediaBP = new MediaControllerBusiness(this.Context);
                // Only Id is read from the parameters object.
                result = mediaBP.IsExist(basicParamters.Id);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

        [HttpPost]
        [Route("IsExistMediaType")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult IsExistMediaType([FromBody] BasicParamters basicParamters)
        {
            // This checks the id against media types, not media, although it takes the same
            // parameters object as IsExist.
            bool result =false;

            try
            {
                MediaControllerBusiness mediaBP = new MediaControllerBusiness(this.Context);
                result=mediaBP.IsExistMediaType(basicParamters.Id);
            }
            catch (Exception) { throw; }

            return Ok(result);
        }

    }
}
