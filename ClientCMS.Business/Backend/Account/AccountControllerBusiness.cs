/*
 * Looks up a login: AuthenticateUser returns the first non-deleted user whose user name and
 * password both equal the given strings exactly, or null when none match.
 */
using System.Linq;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;

namespace ClientCMS.Business.Backend.Account
{
    public class AccountControllerBusiness
    {
        private readonly EFGCMSContext _context;

        public AccountControllerBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        public User AuthenticateUser(string username, string password)
        {
            return _context.User
                .Where(u => u.IsDeleted == 0 && u.UserName == username && u.Password == password)
                .FirstOrDefault();
        }
    }
}
