/*
 * Answers under api/values with fixed data: the list GET returns two strings, and the single GET
 * returns one string for any id. The POST, PUT and DELETE actions accept their input and do
 * nothing with it.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;

namespace ClientCMS.CorprateHandlerAPI.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class ValuesController : ControllerBase
    {
        // GET api/values
        [HttpGet]
        public ActionResult<IEnumerable<string>> Get()
        {
            return new string[] { "value1", "value2" };
        }

        // GET api/values/5
        [HttpGet("{id}")]
        public ActionResult<string> Get(int id)
        {
            // The id is bound from the route but never read, so every integer gets the same
            // answer.
            return "value";
        }

        // POST api/values
        [HttpPost]
        public void Post([FromBody] string value)
        {
        }

        // PUT api/values/5
        [HttpPut("{id}")]
        public void Put(int id, [FromBody] string value)
        {
        }

        // DELETE api/values/5
        [HttpDelete("{id}")]
        public void Delete(int id)
        {
        }
    }
}
