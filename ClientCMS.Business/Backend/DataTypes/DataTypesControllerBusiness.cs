/*
 * Manages data types and lists their groups. Data types are soft-deleted through IsDeleted, while
 * groups are only read here and are returned without any filter.
 */
using System.Collections.Generic;
using System.Linq;
using ClientCMS.Data;
using ClientCMS.Data.Models.POCO;
using Microsoft.EntityFrameworkCore;

namespace ClientCMS.Business.Backend.DataTypes
{
    public class DataTypesControllerBusiness
    {
        private readonly EFGCMSContext _context;

        public DataTypesControllerBusiness(EFGCMSContext context)
        {
            _context = context;
        }

        public List<DataType> GetListOfDataTypes()
        {
            // Each live data type comes with its group loaded, in ascending Id order.
            return _context.DataType
                .Include(d => d.DataTypeGroup)
                .Where(d => d.IsDeleted == 0)
                .OrderBy(d => d.Id)
                .ToList();
        }

        public List<DataTypeGroup> GetListOfDataTypeGroup()
        {
            return _context.DataTypeGroup.OrderBy(g => g.Id).ToList();
        }

        public DataType Add(DataType dataType)
        {
            // Only Name and the group are copied, so any Id sent by the caller is ignored and the
            // new row starts live. After SaveChanges the returned object holds the assigned Id.
            DataType newDataType = new DataType
            {
                Name = dataType.Name,
                DataTypeGroupId = dataType.DataTypeGroupId,
                IsDeleted = 0
            };
            _context.DataType.Add(newDataType);
            _context.SaveChanges();
            return newDataType;
        }

        public bool Update(DataType dataType)
        {
            // Only Name and the group change; returns false when no live data type has this id.
            DataType existing = _context.DataType.FirstOrDefault(d => d.Id == dataType.Id && d.IsDeleted == 0);
            if (existing == null)
            {
                return false;
            }
            existing.Name = dataType.Name;
            existing.DataTypeGroupId = dataType.DataTypeGroupId;
            _context.SaveChanges();
            return true;
        }

        public bool IsExist(int id)
        {
            return _context.DataType.Any(d => d.Id == id && d.IsDeleted == 0);
        }

        public string Delete(int id)
        {
            // Returns the deleted type's Name, or string.Empty when no live data type matched.
            DataType existing = _context.DataType.FirstOrDefault(d => d.Id == id && d.IsDeleted == 0);
            if (existing == null)
            {
                return string.Empty;
            }
            existing.IsDeleted = 1;
            _context.SaveChanges();
            return existing.Name;
        }
    }
}
