using ClientCMS.Data.Models.POCO;
using DalmeNia.Helpers;
using DalmeNia.Helpers.Enums;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Configuration;
using System;
using System.Linq;
using DalmeNia.Data;

namespace DalmeNia.Authorization
{
    public class UserPermessionAttribute : AuthorizeAttribute, IAuthorizationFilter
    {
        public int? PageId { get; set; }
        public int? UserId { get; set; }

        public PermessionsEnum Permessions { get; set; }
        // The attribute is one instance for every request: a page id read from a request must be read again on the next.
        private readonly bool _pageIdFromRequest;

        private readonly ApplicationDbContext _context;
        protected IHttpContextAccessor _contextAccessor;
        private IConfiguration Configuration { get; set; }
        public UserPermessionAttribute(PagesEnum pageId, PermessionsEnum permessionsEnum)
        {
            PageId = (int)pageId;
            Permessions = permessionsEnum;

            var builder = new ConfigurationBuilder()
                .AddJsonFile("appsettings.json", optional: false, reloadOnChange: true)
                .AddEnvironmentVariables();

            Configuration = builder.Build();
            _context = new ApplicationDbContext();
            _context.Configuration = Configuration;
        }
        public UserPermessionAttribute(PermessionsEnum permessionsEnum)
        {
            PageId = null;
            _pageIdFromRequest = true;
            Permessions = permessionsEnum;

            var builder = new ConfigurationBuilder()
                .AddJsonFile("appsettings.json", optional: false, reloadOnChange: true)
                .AddEnvironmentVariables();

            Configuration = builder.Build();
            _context = new ApplicationDbContext();
            _context.Configuration = Configuration;
        }

        public void OnAuthorization(AuthorizationFilterContext context)
        {
            _contextAccessor = new HttpContextAccessor();
            var messages = 0;
            UserId = new SessionManager(_contextAccessor).GetCurrentUser()?.Id;
            var roleId = new SessionManager(_contextAccessor).GetCurrentUser()?.RoleId;
            if (UserId != null && UserId > 0)
            {
                if (_pageIdFromRequest || PageId == null || PageId <= 0)
                {
                    if (context.HttpContext.Request.QueryString.HasValue)
                    {
                        // form url get 
                        var queryParms = context.HttpContext.Request.QueryString.Value.Split('=').Length;
                        int.TryParse(context.HttpContext.Request.QueryString.Value.Split('=')[queryParms - 1].ToString(), out messages);
                        PageId = messages;
                        if (PageId == 0)
                        {
                            int.TryParse(context.HttpContext.Request.QueryString.Value.Split('=')[1].Split("&")[0].ToString(), out messages);
                            PageId = messages;
                        }
                    }
                    else
                    {
                        // Controllers
                        var urlparms = context.HttpContext.Request.Path.Value.Split('/').Length;
                        int.TryParse(context.HttpContext.Request.Path.Value.Split('/')[urlparms - 1].ToString(), out messages);
                        PageId = messages;
                    }
                }

                //permessions check
                if (Permessions == PermessionsEnum.CanView)
                {
                    bool permessions = _context.RolePermession.Where(s => s.PageId == PageId && s.IsDeleted != 1 && s.CanView == 1 && s.RoleId == roleId).Any();
                    var permessionsUser = _context.UserPermession.Where(s => s.PageId == PageId && s.IsDeleted != 1 && s.User.Id == UserId).Any();

                    if (permessionsUser)
                    {
                        permessions = _context.UserPermession.Where(s => s.PageId == PageId && s.IsDeleted != 1 && s.CanView == 1 && s.User.Id == UserId).Any();
                    }
                    if (!permessions)
                    {
                        context.Result = new ViewResult { ViewName = "UnAuthorize", StatusCode = 401 };
                        return;
                    }
                }
                else if (Permessions == PermessionsEnum.CandAdd)
                {
                    bool permessions = _context.RolePermession.Where(s => s.PageId == PageId && s.IsDeleted != 1 && s.CanAdd == 1 && s.RoleId == roleId)
                        .Any();
                    var permessionsUser = _context.UserPermession.Where(s => s.PageId == PageId && s.IsDeleted != 1 && s.User.Id == UserId).Any();

                    if (permessionsUser)
                    {
                        permessions = _context.UserPermession.Where(s => s.PageId == PageId && s.IsDeleted != 1 && s.CanAdd == 1 && s.User.Id == UserId)
                            .Any();
                    }
                    if (!permessions)
                    {
                        context.Result = new ViewResult { ViewName = "UnAuthorize", StatusCode = 401 };
                        return;
                    }
                }
                else if (Permessions == PermessionsEnum.CandDelete)
                {
                    bool permessions = _context.RolePermession.Where(s => s.PageId == PageId && s.IsDeleted != 1 && s.CanDelete == 1 && s.RoleId == roleId)
                        .Any();
                    var permessionsUser = _context.UserPermession.Where(s => s.PageId == PageId && s.IsDeleted != 1 && s.User.Id == UserId).Any();

                    if (permessionsUser)
                    {
                        permessions = _context.UserPermession.Where(s => s.PageId == PageId && s.IsDeleted != 1 && s.CanDelete == 1 && s.User.Id == UserId)
                            .Any();
                    }
                    if (!permessions)
                    {
                        context.Result = new ViewResult { ViewName = "UnAuthorize", StatusCode = 401 };
                        return;
                    }
                }
                else if (Permessions == PermessionsEnum.CandEdit)
                {
                    var permessions = _context.RolePermession.Where(s => s.PageId == PageId && s.IsDeleted != 1 && s.CanEdit == 1 && s.RoleId == roleId)
                        .Any();
                    var permessionsUser = _context.UserPermession.Where(s => s.PageId == PageId && s.IsDeleted != 1 && s.User.Id == UserId).Any();

                    if (permessionsUser)
                    {
                        permessions = _context.UserPermession.Where(s => s.PageId == PageId && s.IsDeleted != 1 && s.CanEdit == 1 && s.User.Id == UserId)
                            .Any();
                    }
                    if (!permessions)
                    {
                        context.Result = new ViewResult { ViewName = "UnAuthorize", StatusCode = 401 };
                        return;
                    }
                }
            }
            else
            {
                context.Result = new RedirectToActionResult("Login", "Account", new { ReturnUrl = "" });
            }
        }
    }
}
