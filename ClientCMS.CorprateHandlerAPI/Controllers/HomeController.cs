/*
 * Serves JSON endpoints over the injected CMS context. Each POST action reads its request body and
 * builds a new HomeControllerBusiness around the shared EFGCMSContext. It passes that object the
 * body's fields and returns the result with Ok. The GET market action never touches the context
 * and builds its whole answer in memory. The context is the only state the actions share, and no
 * call order between them is needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClientCMS.Business;
using ClientCMS.Business.Corporate.Home;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

namespace ClientCMS.CorprateHandlerAPI.Controllers
{
    /// <summary>
    /// Page, item and market endpoints; an error in a page or item lookup answers 500.
    /// </summary>
    [Produces("application/json")]
    [Route("api/Home")]
    public class HomeController : ControllerBase
    {
        /// <summary>
        /// Set from dependency injection in the constructor and handed to every
        /// HomeControllerBusiness the actions create; the public setter also lets it be replaced
        /// after construction.
        /// </summary>
        public EFGCMSContext Context { get; set; }

        public HomeController(EFGCMSContext context)
        {
            Context = context;
        }


        [HttpPost]
        [Route("Index")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Index([FromBody] ClientCMS.Data.Models.HomeIndexParamter homeIndexParamter)
        {
            // Ok is called with whatever the business call returned, so a lookup that yields null
            // still goes through Ok(null).
            Page result = null;
            try
            {
                // A null body throws on the Language access, and the call answers 500.
                result = new HomeControllerBusiness(Context).Index(homeIndexParamter.Language);
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace, so the exception reaches the
                // framework unchanged.
                throw;
            }
            return Ok(result);
        }


        [HttpPost]
        [Route("Pages")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Pages( [FromBody] ClientCMS.Data.Models.PagesParamter pagesParamter)
        {
            Page result = null;
            try
            {
                // Url is passed before Language here; a null body throws on the Url access before
                // any lookup runs.
                result = new HomeControllerBusiness(Context).Pages(pagesParamter.Url, pagesParamter.Language);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(result);
        }
        [HttpPost]
        [Route("Single")]
        [ProducesResponseType(200)]
        [ProducesResponseType(500)]
        public IActionResult Single([FromBody] ClientCMS.Data.Models.SingleParamters singleParamters)
        {
            ClientCMS.Data.Models.SingleReturnValue result = null;
            try
            {
                // The argument order is Language, PageUrl, ItemUrl, unlike Pages, and the result
                // is a SingleReturnValue rather than a Page.
                result = new HomeControllerBusiness(Context).Single(singleParamters.Language, singleParamters.PageUrl, singleParamters.ItemUrl);
            }
            catch (Exception)
            {
                throw;
            }
            return Ok(result);
        }
        [HttpGet]
        [Route("GetMarketList")]
        public IActionResult GetMarketList()
        {
            // Created before the try, so entries added before any exception are still returned,
            // and an empty list goes out as [] with 200.
            List<MarketList> marketList = new List<MarketList>();
            MarketList listValue = null;
            try
            {
                #region harcoded
                // A new MarketList is assigned before each group of settings, so the three list
                // entries are distinct objects even though listValue is reused.
                listValue = new MarketList();
                listValue.NameEn = "Masha'ar REIT";
                listValue.NameAr = "المشاعر ريت";
                listValue.MarketTypeEn = "Real Estate";
                listValue.MarketTypeAr = "العقارات";
                listValue.Value = 11.36;
                listValue.LastUpdateDate = new DateTime(2021, 7, 5);
                marketList.Add(listValue);

                listValue = new MarketList();
                listValue.NameEn = "Sico Capital Money Market Fund";
                listValue.NameAr = "صندوق سيكو المالية لأسواق النقد";
                listValue.MarketTypeEn = "Trade Finance";
                listValue.MarketTypeAr = "التمويل التجاري";
                listValue.Value = 11.3263;
                listValue.LastUpdateDate = new DateTime(2021, 7, 5);
                marketList.Add(listValue);

                listValue = new MarketList();
                listValue.NameEn = "Sico Capital GCC Dividend Growth Fund";
                listValue.NameAr = "صندوق سيكو المالية الخليجي لنمو الأرباح";
                listValue.MarketTypeEn = "Sico Capital GCC Dividend Growth Fund";
                listValue.MarketTypeAr = "صندوق سيكو المالية الخليجي لنمو الأرباح";
                listValue.Value = 13.1639;
                listValue.LastUpdateDate = new DateTime(2021, 7, 5);
                marketList.Add(listValue);
                #endregion
            }
            catch (Exception)
            {
            }
            // The catch above swallows everything, so this action always answers 200, with three
            // entries on the normal path.
            return Ok(marketList);
        }
    }
}
