/*
 * Manages users with soft deletion, where IsDeleted 0 means live and 1 means deleted. Every lookup
 * and uniqueness check sees only live users. The IsExist checks come in pairs: the plain forms
 * test a new user's name or email, and the Edit forms leave out the user's own id so an unchanged
 * value does not count as taken. Edit and EditProfile keep the stored password when no new one is
 * sent.
 */
using System.Collections.Generic;
using System.Linq;
using ClientCMS.Data;
using ClientCMS.Data.Models.BackOfficeViewModel;
using ClientCMS.Data.Models.POCO;
using Microsoft.EntityFrameworkCore;

namespace ClientCMS.Business.Backend.UserManager
{
    public class UserManagerControllerBusiness
    {
        private readonly EFGCMSContext _context;

        public UserManagerControllerBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Includes Role so each listed user carries its role, and sorts by Id.
        /// </summary>
        public List<User> GetUsers()
        {
            return _context.User
                .Include(u => u.Role)
                .Where(u => u.IsDeleted == 0)
                .OrderBy(u => u.Id)
                .ToList();
        }

        /// <summary>
        /// Stores each field as the model holds it. Uniqueness of UserName and Email is left to the
        /// IsExist checks, which this method does not call.
        /// </summary>
        public bool Add(UserViewModel userViewModel)
        {
            _context.User.Add(new User
            {
                UserName = userViewModel.UserName,
                Email = userViewModel.Email,
                Password = userViewModel.Password,
                RoleId = userViewModel.RoleId,
                IsDeleted = 0
            });
            _context.SaveChanges();
            return true;
        }

        /// <summary>
        /// Returns null for an unknown or soft-deleted id.
        /// </summary>
        public User GetById(int id)
        {
            return _context.User.FirstOrDefault(u => u.Id == id && u.IsDeleted == 0);
        }

        /// <summary>
        /// Returns false without saving when no live user has the id. UserName, Email and RoleId
        /// are always overwritten, while a null or empty Password keeps the stored one.
        /// </summary>
        public bool Edit(UserEditViewModel userEditViewModel)
        {
            var user = _context.User.FirstOrDefault(u => u.Id == userEditViewModel.Id && u.IsDeleted == 0);
            if (user == null)
            {
                return false;
            }
            user.UserName = userEditViewModel.UserName;
            user.Email = userEditViewModel.Email;
            user.RoleId = userEditViewModel.RoleId;
            if (!string.IsNullOrEmpty(userEditViewModel.Password))
            {
                user.Password = userEditViewModel.Password;
            }
            _context.SaveChanges();
            return true;
        }

        public bool UserNameIsExist(string userName)
        {
            return _context.User.Any(u => u.UserName == userName && u.IsDeleted == 0);
        }

        public bool EmailIsExist(string email)
        {
            return _context.User.Any(u => u.Email == email && u.IsDeleted == 0);
        }

        /// <summary>
        /// For example, renaming user 4 to a name that only user 4 holds returns false, while a
        /// name held by user 9 returns true.
        /// </summary>
        public bool UserNameIsExistEdit(string userName, int id)
        {
            return _context.User.Any(u => u.UserName == userName && u.Id != id && u.IsDeleted == 0);
        }

        public bool EmailIsExistEdit(string email, int id)
        {
            return _context.User.Any(u => u.Email == email && u.Id != id && u.IsDeleted == 0);
        }

        /// <summary>
        /// Flags the user deleted and returns its UserName, or an empty string when no live user
        /// matches. Because the IsExist checks ignore deleted rows, that name and email become free
        /// for reuse.
        /// </summary>
        public string Delete(int id)
        {
            var user = _context.User.FirstOrDefault(u => u.Id == id && u.IsDeleted == 0);
            if (user == null)
            {
                return "";
            }
            user.IsDeleted = 1;
            _context.SaveChanges();
            return user.UserName;
        }

        /// <summary>
        /// Changes only Email and, when one is sent, Password, leaving UserName and RoleId as
        /// stored.
        /// </summary>
        public bool EditProfile(UserProfileEditViewModel userProfileEditViewModel)
        {
            var user = _context.User.FirstOrDefault(u => u.Id == userProfileEditViewModel.Id && u.IsDeleted == 0);
            if (user == null)
            {
                return false;
            }
            user.Email = userProfileEditViewModel.Email;
            if (!string.IsNullOrEmpty(userProfileEditViewModel.Password))
            {
                user.Password = userProfileEditViewModel.Password;
            }
            _context.SaveChanges();
            return true;
        }
    }
}
