/*
 * Manages section types with soft deletion, where IsDeleted 0 means live and 1 means deleted, and
 * supplies data type groups as SelectListItem entries for a drop-down list. GetById loads a type
 * together with its live items and each item's DataType. Add and Edit return the saved entity
 * instead of a flag, while Edit and Delete signal a missing type with null or string.Empty.
 */
using System.Collections.Generic;
using System.Linq;
using ClientCMS.Data;
using ClientCMS.Data.Models.BackOfficeViewModel;
using ClientCMS.Data.Models.POCO;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;

namespace ClientCMS.Business.Backend.SectionTypes
{
    public class SctionTypeControllerBusiness
    {
        private readonly EFGCMSContext _context;

        public SctionTypeControllerBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        public List<SectionType> GetSectionTypes()
        {
            return _context.SectionType
                .Where(t => t.IsDeleted == 0)
                .OrderBy(t => t.Id)
                .ToList();
        }

        /// <summary>
        /// Sorts by Id in SQL, then builds the SelectListItem entries in memory after ToList, with
        /// Value holding the group Id as text. Unlike the other queries here, it applies no
        /// IsDeleted filter.
        /// </summary>
        public List<SelectListItem> GetDataGrpouList()
        {
            return _context.DataTypeGroup
                .OrderBy(g => g.Id)
                .ToList()
                .Select(g => new SelectListItem { Text = g.Name, Value = g.Id.ToString() })
                .ToList();
        }

        /// <summary>
        /// Returns the deleted type's name, or string.Empty when no live type has the id. The
        /// type's items are not flagged deleted by this method.
        /// </summary>
        public string Delete(int id)
        {
            SectionType existing = _context.SectionType.FirstOrDefault(t => t.Id == id && t.IsDeleted == 0);
            if (existing == null)
            {
                return string.Empty;
            }
            existing.IsDeleted = 1;
            _context.SaveChanges();
            return existing.Name;
        }

        /// <summary>
        /// After SaveChanges, EF Core writes any database-generated key back into sectionType, so
        /// the returned object carries its new Id.
        /// </summary>
        public SectionType Add(SectionTypeViewModel sectionTypeViewModel)
        {
            SectionType sectionType = new SectionType
            {
                Name = sectionTypeViewModel.Name,
                IsDeleted = 0
            };
            _context.SectionType.Add(sectionType);
            _context.SaveChanges();
            return sectionType;
        }

        public SectionType GetById(int id)
        {
            // The filtered Include drops soft-deleted rows from SectionTypeItems, so the caller
            // sees only live items, each with its DataType.
            return _context.SectionType
                .Include(t => t.SectionTypeItems.Where(i => i.IsDeleted == 0))
                    .ThenInclude(i => i.DataType)
                .FirstOrDefault(t => t.Id == id && t.IsDeleted == 0);
        }

        public bool IsExist(int id)
        {
            return _context.SectionType.Any(t => t.Id == id && t.IsDeleted == 0);
        }

        /// <summary>
        /// Returns null rather than false when no live type matches, so callers must check for
        /// null.
        /// </summary>
        public SectionType Edit(SectionTypeViewModel sectionTypeViewModel)
        {
            SectionType existing = _context.SectionType.FirstOrDefault(t => t.Id == sectionTypeViewModel.Id && t.IsDeleted == 0);
            if (existing == null)
            {
                return null;
            }
            existing.Name = sectionTypeViewModel.Name;
            _context.SaveChanges();
            return existing;
        }
    }
}
