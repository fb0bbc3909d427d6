/*
 * Gates MVC actions by checking whether the signed-in user may view, add, delete or edit a page,
 * using role-level and user-level permission rows from the database. The constructors fix the
 * required permission and, optionally, the page id. They also load settings that each database
 * context needs. On each request, OnAuthorization reads the user and role from the session. When
 * no page id was fixed, it takes one from the query string or the URL path, then queries the
 * permission tables. A denial renders the UnAuthorize view with status 401, and a missing user is
 * redirected to Account/Login.
 */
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
    /// <summary>
    /// As an authorization filter it runs before the action; assigning context.Result in
    /// OnAuthorization short-circuits the action with that result.
    /// </summary>
    public class UserPermessionAttribute : AuthorizeAttribute, IAuthorizationFilter
    {
        public int? PageId { get; set; }
        public int? UserId { get; set; }

        /// <summary>
        /// Chooses which flag column (CanView, CanAdd, CanDelete or CanEdit) must equal 1; a value
        /// matching none of the four branches leaves context.Result unset, so the request proceeds.
        /// </summary>
        public PermessionsEnum Permessions { get; set; }

        protected IHttpContextAccessor _contextAccessor;
        private IConfiguration Configuration { get; set; }
        /// <summary>
        /// The page enum is stored as its integer value and compared with the PageId column of both
        /// permission tables.
        /// </summary>
        public UserPermessionAttribute(PagesEnum pageId, PermessionsEnum permessionsEnum)
        {
            PageId = (int)pageId;
            Permessions = permessionsEnum;

            // With optional set to false, building throws if appsettings.json is absent;
            // environment variables are added later, so they override file values with the same
            // key.
            var builder = new ConfigurationBuilder()
                .AddJsonFile("appsettings.json", optional: false, reloadOnChange: true)
                .AddEnvironmentVariables();

            Configuration = builder.Build();
        }
        /// <summary>
        /// PageId stays null, so OnAuthorization derives the page from the request URL.
        /// </summary>
        public UserPermessionAttribute(PermessionsEnum permessionsEnum)
        {
            PageId = null;
            Permessions = permessionsEnum;

            var builder = new ConfigurationBuilder()
                .AddJsonFile("appsettings.json", optional: false, reloadOnChange: true)
                .AddEnvironmentVariables();

            Configuration = builder.Build();
        }

        public void OnAuthorization(AuthorizationFilterContext context)
        {
            _contextAccessor = new HttpContextAccessor();
            var parsedPageId = 0;
            // The attribute is one instance for every request: what a request reads stays in locals.
            var userId = new SessionManager(_contextAccessor).GetCurrentUser()?.Id;
            var roleId = new SessionManager(_contextAccessor).GetCurrentUser()?.RoleId;
            var pageId = PageId;
            // A session without a user, or with an id of zero or less, skips every check and ends
            // in the login redirect below.
            if (userId != null && userId > 0)
            {
                if (pageId == null || pageId <= 0)
                {
                    // The query-string id is used only when routing has not bound an id; if it is
                    // not an integer, TryParse leaves parsedPageId at 0.
                    if (!context.RouteData.Values.ContainsKey("id") && context.HttpContext.Request.Query.ContainsKey("id"))
                    {
                        // form url get: the id that the action is given
                        int.TryParse(context.HttpContext.Request.Query["id"], out parsedPageId);
                        pageId = parsedPageId;
                    }
                    else
                    {
                        // Controllers
                        var urlparms = context.HttpContext.Request.Path.Value.Split('/').Length;
                        // The last path segment is parsed: "/Pages/Edit/7" splits into four parts,
                        // so index 3 gives 7; a trailing slash makes the last part empty and the
                        // page id 0.
                        int.TryParse(context.HttpContext.Request.Path.Value.Split('/')[urlparms - 1].ToString(), out parsedPageId);
                        pageId = parsedPageId;
                    }
                }
                // The context is disposed when OnAuthorization returns, on every path through the
                // checks.
                using var dbContext = new ApplicationDbContext { Configuration = Configuration };

                //permessions check
                if (Permessions == PermessionsEnum.CanView)
                {
                    bool permessions = dbContext.RolePermession.Where(s => s.PageId == pageId && s.IsDeleted != 1 && s.CanView == 1 && s.RoleId == roleId).Any();
                    // Any live user row for this page, whatever its flags, overrides the role
                    // result: a role granting CanView is ignored if the user's row has CanView 0.
                    var permessionsUser = dbContext.UserPermession.Where(s => s.PageId == pageId && s.IsDeleted != 1 && s.User.Id == userId).Any();

                    if (permessionsUser)
                    {
                        permessions = dbContext.UserPermession.Where(s => s.PageId == pageId && s.IsDeleted != 1 && s.CanView == 1 && s.User.Id == userId).Any();
                    }
                    if (!permessions)
                    {
                        // Denial renders the UnAuthorize view with 401 instead of redirecting, so
                        // the URL stays unchanged.
                        context.Result = new ViewResult { ViewName = "UnAuthorize", StatusCode = 401 };
                        return;
                    }
                }
                else if (Permessions == PermessionsEnum.CandAdd)
                {
                    // Same role-then-user override as the view check, testing CanAdd instead.
                    bool permessions = dbContext.RolePermession.Where(s => s.PageId == pageId && s.IsDeleted != 1 && s.CanAdd == 1 && s.RoleId == roleId)
                        .Any();
                    var permessionsUser = dbContext.UserPermession.Where(s => s.PageId == pageId && s.IsDeleted != 1 && s.User.Id == userId).Any();

                    if (permessionsUser)
                    {
                        permessions = dbContext.UserPermession.Where(s => s.PageId == pageId && s.IsDeleted != 1 && s.CanAdd == 1 && s.User.Id == userId)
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
                    // Same pattern, testing CanDelete.
                    bool permessions = dbContext.RolePermession.Where(s => s.PageId == pageId && s.IsDeleted != 1 && s.CanDelete == 1 && s.RoleId == roleId)
                        .Any();
                    var permessionsUser = dbContext.UserPermession.Where(s => s.PageId == pageId && s.IsDeleted != 1 && s.User.Id == userId).Any();

                    if (permessionsUser)
                    {
                        permessions = dbContext.UserPermession.Where(s => s.PageId == pageId && s.IsDeleted != 1 && s.CanDelete == 1 && s.User.Id == userId)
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
                    // Same pattern, testing CanEdit.
                    var permessions = dbContext.RolePermession.Where(s => s.PageId == pageId && s.IsDeleted != 1 && s.CanEdit == 1 && s.RoleId == roleId)
                        .Any();
                    var permessionsUser = dbContext.UserPermession.Where(s => s.PageId == pageId && s.IsDeleted != 1 && s.User.Id == userId).Any();

                    if (permessionsUser)
                    {
                        permessions = dbContext.UserPermession.Where(s => s.PageId == pageId && s.IsDeleted != 1 && s.CanEdit == 1 && s.User.Id == userId)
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
                // The ReturnUrl is empty, so the login action gets no address to return to.
                context.Result = new RedirectToActionResult("Login", "Account", new { ReturnUrl = "" });
            }
        }
    }
}
