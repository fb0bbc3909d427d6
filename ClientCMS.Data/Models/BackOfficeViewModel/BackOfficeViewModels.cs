/*
 * Forms and list rows that the back-office API binds or returns. They cover search-and-replace
 * text, jobs, pages, menu items, roles, sections, section types and their fields, and users. Each
 * Edit form repeats its Add form with an Id. The ForJT classes are trimmed rows for jTable grids,
 * and each adds Order, the position set by the reorder actions.
 */
using System;
using System.Collections.Generic;
using ClientCMS.Data.Models.POCO;

namespace ClientCMS.Data.Models.BackOfficeViewModel
{
    public class SearchAndReplace
    {
        public string SearchText { get; set; }
        public string ReplaceText { get; set; }
    }

    public class JobViewModel
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public DateTime ExpiryDate { get; set; }
    }

    public class JobsViewModelForJT
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public DateTime ExpiryDate { get; set; }
        public int Order { get; set; }
    }

    public class PageViewModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public int LanguageId { get; set; }
        /// <summary>
        /// An integer flag, not a bool, matching Page.IsHome.
        /// </summary>
        public int IsHome { get; set; }
    }

    public class PageViewModelForJT
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        /// <summary>
        /// Shows the language by name where PageViewModel carries only LanguageId.
        /// </summary>
        public string LanguageName { get; set; }
        public int Order { get; set; }
    }

    /// <summary>
    /// The reply of MenuItems/GetAllPages. Pages holds only pages in the menu's language, and
    /// MenuItems is listed in its stored order.
    /// </summary>
    public class MenuItemViewModel
    {
        public int MenuId { get; set; }
        public List<Page> Pages { get; set; }
        public List<MenuItem> MenuItems { get; set; }
    }

    public class MenuItemOrederViewModel
    {
        public int MenuId { get; set; }
        /// <summary>
        /// Menu item ids in their new order. The first id given is shown first afterwards.
        /// </summary>
        public List<int> Items { get; set; }
    }

    public class RoleViewModel
    {
        public string Name { get; set; }
    }

    public class RoleEditViewModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class SectionViewModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int PageId { get; set; }
        public int SectionTypeId { get; set; }
    }

    public class SectionTypeViewModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class SectionTypeItemViewModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int SectionTypeId { get; set; }
        public int DataTypeId { get; set; }
    }

    public class UserViewModel
    {
        public string UserName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public int RoleId { get; set; }
    }

    public class UserEditViewModel
    {
        public int Id { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// An empty Password leaves the stored password unchanged.
        /// </summary>
        public string Password { get; set; }
        public int RoleId { get; set; }
    }

    /// <summary>
    /// Changes only email and password. The user name stays as stored, and sign-in works with the
    /// new pair.
    /// </summary>
    public class UserProfileEditViewModel
    {
        public int Id { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
    }
}
