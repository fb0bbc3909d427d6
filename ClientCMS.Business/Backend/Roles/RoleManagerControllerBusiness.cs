/*
 * Manages roles through one EF Core context using soft deletion. Every read and lookup skips rows
 * whose IsDeleted is not 0, and Delete sets IsDeleted to 1 instead of removing the row.
 */
using System.Collections.Generic;
using System.Linq;
using ClientCMS.Data;
using ClientCMS.Data.Models.BackOfficeViewModel;
using ClientCMS.Data.Models.POCO;

namespace ClientCMS.Business.Backend.Roles
{
    public class RoleManagerControllerBusiness
    {
        private readonly EFGCMSContext _context;

        public RoleManagerControllerBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        public List<Role> GetRoles()
        {
            return _context.Role.Where(r => r.IsDeleted == 0).OrderBy(r => r.Id).ToList();
        }

        public bool Add(RoleViewModel roleViewModel)
        {
            _context.Role.Add(new Role
            {
                Name = roleViewModel.Name,
                IsDeleted = 0
            });
            _context.SaveChanges();
            return true;
        }

        /// <summary>
        /// Projects to the edit model inside the query, so only Id and Name are read. Returns null
        /// when no live role has the id.
        /// </summary>
        public RoleEditViewModel GetById(int id)
        {
            return _context.Role
                .Where(r => r.Id == id && r.IsDeleted == 0)
                .Select(r => new RoleEditViewModel { Id = r.Id, Name = r.Name })
                .FirstOrDefault();
        }

        /// <summary>
        /// Returns false without saving when the role is missing or soft-deleted.
        /// </summary>
        public bool Edit(RoleEditViewModel roleEditViewModel)
        {
            var role = _context.Role.FirstOrDefault(r => r.Id == roleEditViewModel.Id && r.IsDeleted == 0);
            if (role == null)
            {
                return false;
            }
            role.Name = roleEditViewModel.Name;
            _context.SaveChanges();
            return true;
        }

        public bool RoleNameIsExist(string name)
        {
            return _context.Role.Any(r => r.Name == name && r.IsDeleted == 0);
        }

        /// <summary>
        /// Leaves out the role being edited, so a role that keeps its own name is not reported as a
        /// clash.
        /// </summary>
        public bool RoleNameIsExistForEdit(string name, int id)
        {
            return _context.Role.Any(r => r.Name == name && r.Id != id && r.IsDeleted == 0);
        }

        /// <summary>
        /// Marks the role deleted and returns its name. When no live role matches, nothing changes
        /// and an empty string comes back, so a second call for the same id also returns it.
        /// </summary>
        public string Delete(int id)
        {
            var role = _context.Role.FirstOrDefault(r => r.Id == id && r.IsDeleted == 0);
            if (role == null)
            {
                return "";
            }
            role.IsDeleted = 1;
            _context.SaveChanges();
            return role.Name;
        }
    }
}
