/*
 * Request and reply shapes for the back-office API: sign-in credentials, dashboard counts, and a
 * role's or user's list of page permission rows with the parameters that check one permission.
 */
using System.Collections.Generic;
using ClientCMS.Data.Models.POCO;
using DalmeNia.Helpers.Enums;

namespace ClientCMS.Business.Models.Backend
{
    public class AuthenticateUserModel
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }

    public class AdminDashBoardModel
    {
        public int PagesCount { get; set; }
        public int SectionsCount { get; set; }
        public int ItemsCount { get; set; }
        public int UsersCount { get; set; }
    }

    public class HRDashBoardModel
    {
        public int JobsCount { get; set; }
        public int ExpiredJobsCount { get; set; }
    }

    public class RolePermessionModel
    {
        public int RoleId { get; set; }
        public List<RolePermession> RolePermessions { get; set; }
    }

    public class UserPermessionModel
    {
        public int UserId { get; set; }
        public List<UserPermession> UserPermessions { get; set; }
    }

    /// <summary>
    /// Role permission check parameters. PageIdPar and RoleId are nullable here, unlike the user
    /// form below, where every field is a plain int.
    /// </summary>
    public class RolePsermessionAttrParamters
    {
        public int? PageIdPar { get; set; }
        /// <summary>
        /// Binds from a number in JSON, in the enum's declaration order: 0 for CanView and 3 for
        /// CandEdit.
        /// </summary>
        public PermessionsEnum Permession { get; set; }
        public int? RoleId { get; set; }
    }

    public class UserPermessionAttrParamter
    {
        public int PageId { get; set; }
        /// <summary>
        /// The user permission tests send 2 here, which is CandDelete.
        /// </summary>
        public PermessionsEnum Permession { get; set; }
        public int UserId { get; set; }
    }
}
