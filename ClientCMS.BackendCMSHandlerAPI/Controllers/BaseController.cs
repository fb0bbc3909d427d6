/*
 * Holds the injected EFGCMSContext in a settable Context property so that derived API controllers
 * can pass it to their business classes.
 */
using ClientCMS.Business.Backend.DataCarriers;
using ClientCMS.Data;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace ClientCMS.BackendCMSHandlerAPI.Controllers
{
    public class BaseController : ControllerBase
    {
        public EFGCMSContext Context { get; set; }
        public BaseController(EFGCMSContext context)
        {
            this.Context = context;

        }
    }
}
