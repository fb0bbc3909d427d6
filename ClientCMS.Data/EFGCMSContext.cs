/*
 * The Entity Framework Core context for the CMS. It has one DbSet per table, registers a
 * replacement lower() on each opened connection, and seeds the two data type groups and the Image
 * media type.
 */
using ClientCMS.Data.Models.POCO;
using Microsoft.EntityFrameworkCore;

namespace ClientCMS.Data
{
    public class EFGCMSContext : DbContext
    {
        /// <summary>
        /// Used by AddDbContext in the host programs, which pass in the SQLite options.
        /// </summary>
        public EFGCMSContext(DbContextOptions<EFGCMSContext> options) : base(options)
        {
        }

        /// <summary>
        /// Lets a subclass set its own provider in OnConfiguring, as ApplicationDbContext does.
        /// </summary>
        protected EFGCMSContext()
        {
        }

        public DbSet<Language> Language { get; set; }
        public DbSet<Page> Page { get; set; }
        public DbSet<Section> Section { get; set; }
        public DbSet<SectionType> SectionType { get; set; }
        public DbSet<SectionTypeItem> SectionTypeItem { get; set; }
        public DbSet<DataType> DataType { get; set; }
        public DbSet<DataTypeGroup> DataTypeGroup { get; set; }
        public DbSet<SectionDataCarrier> SectionDataCarrier { get; set; }
        public DbSet<Item> Item { get; set; }
        public DbSet<Medium> Medium { get; set; }
        public DbSet<MediaType> MediaType { get; set; }
        public DbSet<Menu> Menu { get; set; }
        public DbSet<MenuItem> MenuItem { get; set; }
        public DbSet<Job> Job { get; set; }
        public DbSet<Role> Role { get; set; }
        public DbSet<User> User { get; set; }
        public DbSet<RolePermession> RolePermession { get; set; }
        public DbSet<UserPermession> UserPermession { get; set; }
        public DbSet<price_history> price_history { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // With this interceptor, keyword searches that compare lower(column) fold non-ASCII
            // letters the same way .NET does.
            optionsBuilder.AddInterceptors(SqliteLowerInterceptor.Instance);
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // HasData fixes these ids. Other code relies on Text being 1, Media being 2 and
            // MediaTypeId 1 being Image. EnsureCreated inserts these rows together with the
            // schema.
            modelBuilder.Entity<DataTypeGroup>().HasData(
                new DataTypeGroup { Id = 1, Name = "Text" },
                new DataTypeGroup { Id = 2, Name = "Media" });
            modelBuilder.Entity<MediaType>().HasData(new MediaType { Id = 1, Name = "Image" });
        }
    }
}
