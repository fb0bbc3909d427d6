/*
 * Signs a user in. The POST Login checks the credentials through AccountControllerBusiness. On
 * success it signs in a claims identity tagged with the cookie authentication scheme that holds
 * only the user name, then stores the full user through SessionManager. The GET Login only returns
 * a hint text.
 */
using System.Security.Claims;
using System.Threading.Tasks;
using ClientCMS.Business.Backend.Account;
using ClientCMS.Data;
using DalmeNia.Helpers;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace DalmeNia.Example.Controllers
{
    public class AccountController : Controller
    {
        private readonly EFGCMSContext _context;
        private readonly IHttpContextAccessor _contextAccessor;

        public AccountController(EFGCMSContext context, IHttpContextAccessor contextAccessor)
        {
            _context = context;
            _contextAccessor = contextAccessor;
        }

        [HttpGet]
        public IActionResult Login()
        {
            return Content("Sign in with a POST of username and password to /Account/Login.");
        }

        [HttpPost]
        public async Task<IActionResult> Login(string username, string password)
        {
            var user = new AccountControllerBusiness(_context).AuthenticateUser(username, password);
            // A null user means no match, and 401 is returned before any sign-in or session entry
            // is written.
            if (user == null)
            {
                return Unauthorized();
            }
            var identity = new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, user.UserName) }, CookieAuthenticationDefaults.AuthenticationScheme);
            await HttpContext.SignInAsync(new ClaimsPrincipal(identity));
            // This runs after SignInAsync, so the session copy is set only once the sign-in has
            // completed without throwing.
            new SessionManager(_contextAccessor).SetCurrentUser(user);
            return Content("Signed in as " + user.UserName);
        }
    }
}
