/*
 * Handles create, read, update and soft deletion of section type items, which are rows linking a
 * name to a section type and a data type, all through one EF Core context. IsDeleted 0 marks a
 * live row and Delete sets it to 1. Every read, existence check and edit ignores rows that are not
 * live.
 */
using System.Collections.Generic;
using System.Linq;
using ClientCMS.Data;
using ClientCMS.Data.Models.BackOfficeViewModel;
using ClientCMS.Data.Models.POCO;
using Microsoft.EntityFrameworkCore;

namespace ClientCMS.Business.Backend.SectionTypeItems
{
    public class SectionTypeItemsControllerBusiness
    {
        private readonly EFGCMSContext _context;

        public SectionTypeItemsControllerBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Includes DataType so each listed item carries its data type without extra queries, and
        /// sorts by Id.
        /// </summary>
        public List<SectionTypeItem> AllSectionTypeItem()
        {
            return _context.SectionTypeItem
                .Include(i => i.DataType)
                .Where(i => i.IsDeleted == 0)
                .OrderBy(i => i.Id)
                .ToList();
        }

        /// <summary>
        /// Returns false when the id is unknown or already deleted, so a repeated call for the same
        /// id reports false.
        /// </summary>
        public bool Delete(int id)
        {
            SectionTypeItem existing = _context.SectionTypeItem.FirstOrDefault(i => i.Id == id && i.IsDeleted == 0);
            if (existing == null)
            {
                return false;
            }
            existing.IsDeleted = 1;
            _context.SaveChanges();
            return true;
        }

        /// <summary>
        /// Stores SectionTypeId and DataTypeId as sent, without checking them here. A failure in
        /// SaveChanges comes out as an exception, not as false.
        /// </summary>
        public bool Add(SectionTypeItemViewModel sectionTypeItemViewModel)
        {
            SectionTypeItem sectionTypeItem = new SectionTypeItem
            {
                Name = sectionTypeItemViewModel.Name,
                SectionTypeId = sectionTypeItemViewModel.SectionTypeId,
                DataTypeId = sectionTypeItemViewModel.DataTypeId,
                IsDeleted = 0
            };
            _context.SectionTypeItem.Add(sectionTypeItem);
            _context.SaveChanges();
            return true;
        }

        /// <summary>
        /// Returns null for an unknown or deleted id, and otherwise the item with its DataType
        /// loaded.
        /// </summary>
        public SectionTypeItem GetById(int id)
        {
            return _context.SectionTypeItem
                .Include(i => i.DataType)
                .FirstOrDefault(i => i.Id == id && i.IsDeleted == 0);
        }

        /// <summary>
        /// Checks existence without loading the row, and soft-deleted items count as missing.
        /// </summary>
        public bool IsExist(int id)
        {
            return _context.SectionTypeItem.Any(i => i.Id == id && i.IsDeleted == 0);
        }

        /// <summary>
        /// Overwrites name, section type and data type from the model. Returns false without saving
        /// for a missing or deleted id.
        /// </summary>
        public bool Edit(SectionTypeItemViewModel sectionTypeItemViewModel)
        {
            SectionTypeItem existing = _context.SectionTypeItem.FirstOrDefault(i => i.Id == sectionTypeItemViewModel.Id && i.IsDeleted == 0);
            if (existing == null)
            {
                return false;
            }
            existing.Name = sectionTypeItemViewModel.Name;
            existing.SectionTypeId = sectionTypeItemViewModel.SectionTypeId;
            existing.DataTypeId = sectionTypeItemViewModel.DataTypeId;
            _context.SaveChanges();
            return true;
        }
    }
}
