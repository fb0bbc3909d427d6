/*
 * A context subclass that configures SQLite itself from Configuration's DefaultConnection.
 * Configuration must therefore be set before the context is first used.
 */
using ClientCMS.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;

namespace DalmeNia.Data
{
    public class ApplicationDbContext : EFGCMSContext
    {
        public IConfiguration Configuration { get; set; }

        public ApplicationDbContext()
        {
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite(Configuration.GetConnectionString("DefaultConnection"));
        }
    }
}
