/*
 * A back-office account with its role. Sign-in matches UserName and Password exactly, case
 * included, and only among users that are not deleted.
 */
namespace ClientCMS.Data.Models.POCO
{
    public class User
    {
        public int Id { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public int RoleId { get; set; }
        public Role Role { get; set; }
        public int IsDeleted { get; set; }
    }
}
