/*
 * Small request bodies for the back-office API: an id, an id with a string value, an active flag,
 * lists of ids to remove or reorder, jTable paging and sorting fields, permission list modes, and
 * preview input.
 */
using System.Collections.Generic;

namespace ClientCMS.Data
{
    public class BasicParamters
    {
        public int Id { get; set; }
    }

    public class BasicParamtersString
    {
        public int Id { get; set; }
        public string Value { get; set; }
    }

    public class ToggleParamters
    {
        public int Id { get; set; }
        /// <summary>
        /// Set to 0 to hide a content record from the corporate site, and to 1 to show it again.
        /// </summary>
        public int IsActive { get; set; }
    }

    public class RemoveItemParamters
    {
        public List<int> Items { get; set; }
    }

    public class UpdateOrderParamters
    {
        /// <summary>
        /// Ids in their new order. The first id is given Order 1, the next Order 2, and so on.
        /// </summary>
        public List<int> Items { get; set; }
    }

    public class JobsJTParamter
    {
        /// <summary>
        /// Matched regardless of case. For example, "jOB " matches "Job A", "Job B" and "Job C".
        /// </summary>
        public string Jobname { get; set; }
        /// <summary>
        /// jtStartIndex is the number of rows to skip and jtPageSize the number to take. For
        /// example, three jobs sorted "Title DESC" read C, B, A, and start 1 with size 2 leaves B
        /// and A.
        /// </summary>
        public int jtStartIndex { get; set; }
        public int jtPageSize { get; set; }
        public string jtSorting { get; set; }
    }

    public class JobOrderBySortParamters
    {
        public string SortType { get; set; }
    }

    public class PageSearchJtableParamters
    {
        /// <summary>
        /// A value of 0 searches every language.
        /// </summary>
        public int LangId { get; set; }
        public string Pagename { get; set; }
        public int jtStartIndex { get; set; }
        public int jtPageSize { get; set; }
        public string jtSorting { get; set; }
    }

    public class PagePreviewParamters
    {
        public int PageId { get; set; }
        /// <summary>
        /// JSON of the object named by objectPar, either Page or SectionDataCarrier. It is laid
        /// over the stored page for display only and is never saved.
        /// </summary>
        public string previewModelstring { get; set; }
        public string objectPar { get; set; }
    }

    public class UserRolePermessionsParamters
    {
        public int Id { get; set; }
        /// <summary>
        /// When false, every page gets a blank row with all flags 0. When true, only the rows
        /// already stored are returned.
        /// </summary>
        public bool IsEditMode { get; set; }
    }

    public class MenuIsVaildParamters
    {
        public int LanguageId { get; set; }
        public string Location { get; set; }
    }

    public class SearchJobsParamters
    {
        public string searchKeyword { get; set; }
        public int Page { get; set; }
        public int PageSize { get; set; }
    }
}
