/*
 * Keeps per-page permission rows for single users, following the same steps as the role permission
 * code. Add inserts one fresh row per sent page, Edit merges the sent rows into the user's live
 * rows by PageId, and both checks look only at live rows. Flag tests go through
 * RolePermessionMnagaerControllerBusiness.HasPermession, so a flag grants only when it equals 1.
 */
using System.Linq;
using ClientCMS.Business.Backend.RolePermessions;
using ClientCMS.Business.Models.Backend;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;
using DalmeNia.Helpers.Enums;

namespace ClientCMS.Business.Backend.UserPermessions
{
    public class UserPermessionManagmentControllerBusiness
    {
        private readonly EFGCMSContext _context;

        public UserPermessionManagmentControllerBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Every row gets the model's UserId. Stored rows are not consulted, so repeating the call
        /// for the same user adds a second row per page.
        /// </summary>
        public bool Add(UserPermessionModel userPermessionModel)
        {
            foreach (var sent in userPermessionModel.UserPermessions)
            {
                // A fresh row, so that the Page or User sent with it is not inserted again.
                _context.UserPermession.Add(new UserPermession
                {
                    UserId = userPermessionModel.UserId,
                    PageId = sent.PageId,
                    CanView = sent.CanView,
                    CanAdd = sent.CanAdd,
                    CanEdit = sent.CanEdit,
                    CanDelete = sent.CanDelete,
                    IsDeleted = 0
                });
            }
            _context.SaveChanges();
            return true;
        }

        public bool Edit(UserPermessionModel userPermessionModel)
        {
            // One query loads the user's live rows, and matching by PageId then happens in memory.
            var existing = _context.UserPermession
                .Where(u => u.UserId == userPermessionModel.UserId && u.IsDeleted == 0)
                .ToList();
            foreach (var sent in userPermessionModel.UserPermessions)
            {
                var row = existing.FirstOrDefault(u => u.PageId == sent.PageId);
                if (row == null)
                {
                    row = new UserPermession
                    {
                        UserId = userPermessionModel.UserId,
                        PageId = sent.PageId,
                        IsDeleted = 0
                    };
                    _context.UserPermession.Add(row);
                    // Keeping the new row in the list lets a repeated PageId in the same request
                    // update that row rather than add another, so the later entry's flags win.
                    existing.Add(row);
                }
                row.CanView = sent.CanView;
                row.CanAdd = sent.CanAdd;
                row.CanEdit = sent.CanEdit;
                row.CanDelete = sent.CanDelete;
            }
            // Pages missing from the sent list keep their stored rows and flags.
            _context.SaveChanges();
            return true;
        }

        /// <summary>
        /// True as soon as the user has any live row for the page, whatever its flags; testing a
        /// flag is done by CheckUserPermession.
        /// </summary>
        public bool CheckPageExistsForCurrentUser(int pageId, int userId)
        {
            return _context.UserPermession.Any(u => u.PageId == pageId && u.UserId == userId && u.IsDeleted == 0);
        }

        public bool CheckUserPermession(int pageId, PermessionsEnum permession, int userId)
        {
            // The database narrows the rows to the user's live ones for the page. AsEnumerable
            // then runs HasPermession in memory, since EF Core cannot translate it. No row gives
            // false.
            return _context.UserPermession
                .Where(u => u.PageId == pageId && u.UserId == userId && u.IsDeleted == 0)
                .AsEnumerable()
                .Any(u => RolePermessionMnagaerControllerBusiness.HasPermession(permession, u.CanView, u.CanAdd, u.CanEdit, u.CanDelete));
        }
    }
}
