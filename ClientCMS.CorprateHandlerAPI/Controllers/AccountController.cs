/*
 * Serves chart, share price, news search and job data. Chart and share routes are GET with no
 * input. The searches and the single-job lookup take JSON bodies whose fields are copied straight
 * into the business call. Unlike the back-office controllers, this one derives from ControllerBase
 * directly and keeps the context in its own public property.
 */
using System;
using System.Collections.Generic;
using ClientCMS.Business;
using ClientCMS.Business.Corporate.Account;
using ClientCMS.Business.Corporate.Home;
using ClientCMS.Business.Models;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

namespace ClientCMS.CorprateHandlerAPI.Controllers
{
    /// <summary>
    /// Every action builds a new AccountControllerBusiness over the injected context; any exception
    /// is passed on and the action answers 500.
    /// </summary>
    [Produces("application/json")]
    [Route("api/Account")]
    public class AccountController : ControllerBase
    {
        /// <summary>
        /// The property has a public getter and setter, so the context can be replaced after
        /// construction. The actions read it each time they build a business object.
        /// </summary>
        public EFGCMSContext Context { get; set; }

        public AccountController(EFGCMSContext context)
        {
            Context = context;
        }


        /// <summary>
        /// Only this action opts into the "MyPolicy" CORS policy; the other actions here carry no
        /// EnableCors attribute.
        /// </summary>
        [EnableCors("MyPolicy")]
        [HttpGet]
        [Route("GetChartsData")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetChartsData()
        {
            // GetChartsData yields ChartsDataModel objects, while GetDailyChartsData below yields
            // two-dimensional string arrays. So the two chart routes hand the client differently
            // shaped data.
            List<ChartsDataModel> result = null;
            try
            {
                result = new AccountControllerBusiness(Context).GetChartsData();
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace, so logs point into the business
                // layer rather than at this catch.
                throw;
            }
            return Ok(result);
        }

        [HttpGet]
        [Route("GetDailyChartsData")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetDailyChartsData()
        {
            List<string[,]> result = null;
            try
            {
                result = new AccountControllerBusiness(Context).GetDailyChartsData();
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(result);
        }

        [HttpGet]
        [Route("GetShareDetailsData")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult GetShareDetailsData()
        {
            price_history result = null;
            try
            {
                // The route takes no input, so which price_history value comes back is decided
                // entirely in GetShareDetailsData.
                result = new AccountControllerBusiness(Context).GetShareDetailsData();
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(result);
        }

        [HttpPost]
        [Route("SearchCorporateNews")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult SearchCorporateNews([FromBody] ClientCMS.Data.Models.CorpSearchNewsParamaters corpSearchNewsParamaters)
        {
            // Country, Year, News, Language, SectiontypeId, Page and PageSize are passed by
            // position and must stay in the order SearchCorporateNews declares. Neighbouring
            // parameters of the same type would swap without a compile error.
            CorporateNewsSearchResultViewModel result = null;
            try
            {
                // A null request body makes this line throw, and the call answers 500.
                result = new AccountControllerBusiness(Context).SearchCorporateNews(corpSearchNewsParamaters.Country, corpSearchNewsParamaters.Year, corpSearchNewsParamaters.News, corpSearchNewsParamaters.Language, corpSearchNewsParamaters.SectiontypeId, corpSearchNewsParamaters.Page, corpSearchNewsParamaters.PageSize);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(result);
        }

        [HttpPost]
        [Route("SearchJobs")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult SearchJobs([FromBody] ClientCMS.Data.SearchJobsParamters searchJobsParamters)
        {
            // The keyword and the paging values go to SearchJobs, which returns one
            // JobSearchViewModel rather than a bare list.
            JobSearchViewModel result = null;
            try
            {
                // Paging values are passed through unchanged; no range check is done here on Page
                // or PageSize.
                result = new AccountControllerBusiness(Context).SearchJobs(searchJobsParamters.searchKeyword, searchJobsParamters.Page, searchJobsParamters.PageSize);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(result);
        }

        [HttpPost]
        [Route("SingleJob")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult SingleJob([FromBody] ClientCMS.Data.BasicParamters basicParamters)
        {
            // SingleJob yields a Job entity directly; this route uses no view model.
            Job result = null;
            try
            {
                // Only Id is read from the body; a missing body answers 500, not a 400.
                result = new AccountControllerBusiness(Context).SingleJob(basicParamters.Id);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(result);
        }

    }
}
