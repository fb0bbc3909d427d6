/*
 * Keeps the signed-in user in the ASP.NET Core session as JSON under a single key. SetCurrentUser
 * writes it and GetCurrentUser reads it back, returning null when there is no request or nothing
 * is stored. Each read returns a new copy, so changes to it last only if SetCurrentUser is called
 * again.
 */
using System.Text.Json;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Http;

namespace DalmeNia.Helpers
{
    public class SessionManager
    {
        private const string CurrentUserKey = "CurrentUser";
        private readonly IHttpContextAccessor _contextAccessor;

        public SessionManager(IHttpContextAccessor contextAccessor)
        {
            _contextAccessor = contextAccessor;
        }

        public User GetCurrentUser()
        {
            var value = _contextAccessor.HttpContext?.Session.GetString(CurrentUserKey);
            return value == null ? null : JsonSerializer.Deserialize<User>(value);
        }

        public void SetCurrentUser(User user)
        {
            _contextAccessor.HttpContext.Session.SetString(CurrentUserKey, JsonSerializer.Serialize(user));
        }
    }
}
