/*
 * Reads and writes per-page permission rows for a role, all through one shared EF Core context.
 * GetRolePermessions serves two modes: in edit mode it returns the role's live stored rows, and
 * otherwise it returns one blank row per live page, which Add can then insert as new rows. Edit
 * merges the sent rows into the stored ones by PageId. CheckRolePermession tests one flag of a
 * role on a page through HasPermession, and the user permission checks reuse that same method.
 */
using System.Collections.Generic;
using System.Linq;
using ClientCMS.Business.Models.Backend;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;
using DalmeNia.Helpers.Enums;
using Microsoft.EntityFrameworkCore;

namespace ClientCMS.Business.Backend.RolePermessions
{
    public class RolePermessionMnagaerControllerBusiness
    {
        private readonly EFGCMSContext _context;

        public RolePermessionMnagaerControllerBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        /// <summary>
        /// In edit mode the Page is included so each row carries its page, and rows are sorted by
        /// PageId. Otherwise pages are read into memory first with ToList and then projected, so
        /// the new RolePermession objects are never added to the context and their flags keep their
        /// default values.
        /// </summary>
        public RolePermessionModel GetRolePermessions(int roleId, bool isEditMode)
        {
            List<RolePermession> rolePermessions;
            if (isEditMode)
            {
                rolePermessions = _context.RolePermession
                    .Include(r => r.Page)
                    .Where(r => r.RoleId == roleId && r.IsDeleted == 0)
                    .OrderBy(r => r.PageId)
                    .ToList();
            }
            else
            {
                rolePermessions = _context.Page
                    .Where(p => p.IsDeleted == 0)
                    .OrderBy(p => p.Id)
                    .ToList()
                    .Select(p => new RolePermession { RoleId = roleId, PageId = p.Id, Page = p })
                    .ToList();
            }
            return new RolePermessionModel { RoleId = roleId, RolePermessions = rolePermessions };
        }

        /// <summary>
        /// Every row gets the model's RoleId, whatever RoleId the entries hold. Stored rows are not
        /// consulted, so calling this twice for the same role adds a second set of rows per page.
        /// All inserts go through one SaveChanges.
        /// </summary>
        public bool Add(RolePermessionModel rolePermessionModel)
        {
            foreach (var sent in rolePermessionModel.RolePermessions)
            {
                // A fresh row, so that the Page sent with it is not inserted again.
                _context.RolePermession.Add(new RolePermession
                {
                    RoleId = rolePermessionModel.RoleId,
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

        public bool Edit(RolePermessionModel rolePermessionModel)
        {
            // The role's live rows are loaded once, so the loop below matches by PageId in memory
            // instead of querying once per page.
            var existing = _context.RolePermession
                .Where(r => r.RoleId == rolePermessionModel.RoleId && r.IsDeleted == 0)
                .ToList();
            foreach (var sent in rolePermessionModel.RolePermessions)
            {
                var row = existing.FirstOrDefault(r => r.PageId == sent.PageId);
                if (row == null)
                {
                    row = new RolePermession
                    {
                        RoleId = rolePermessionModel.RoleId,
                        PageId = sent.PageId,
                        IsDeleted = 0
                    };
                    _context.RolePermession.Add(row);
                    // Putting the new row in the list makes a later entry with the same PageId
                    // update it rather than insert another, so that entry's flags win.
                    existing.Add(row);
                }
                row.CanView = sent.CanView;
                row.CanAdd = sent.CanAdd;
                row.CanEdit = sent.CanEdit;
                row.CanDelete = sent.CanDelete;
            }
            // Stored rows whose page is not in the sent list keep their flags, because nothing is
            // deleted here.
            _context.SaveChanges();
            return true;
        }

        public bool CheckRolePermession(int pageId, PermessionsEnum permession, int roleId)
        {
            // The database narrows the rows to live ones for the page and role. AsEnumerable then
            // runs HasPermession in memory, since EF Core cannot translate that method into SQL.
            // No matching row gives false, and one granting row among several is enough for true.
            return _context.RolePermession
                .Where(r => r.PageId == pageId && r.RoleId == roleId && r.IsDeleted == 0)
                .AsEnumerable()
                .Any(r => HasPermession(permession, r.CanView, r.CanAdd, r.CanEdit, r.CanDelete));
        }

        /// <summary>
        /// Maps the requested permission to its int flag, and only the value 1 grants it. For
        /// example, CandEdit with canEdit 2 gives false. Any enum value outside the four cases also
        /// returns false.
        /// </summary>
        internal static bool HasPermession(PermessionsEnum permession, int canView, int canAdd, int canEdit, int canDelete)
        {
            switch (permession)
            {
                case PermessionsEnum.CanView:
                    return canView == 1;
                case PermessionsEnum.CandAdd:
                    return canAdd == 1;
                case PermessionsEnum.CandEdit:
                    return canEdit == 1;
                case PermessionsEnum.CandDelete:
                    return canDelete == 1;
                default:
                    return false;
            }
        }
    }
}
