/*
 * Starts the corporate web API. It registers the SQLite context, controllers that serialize with
 * Newtonsoft JSON while skipping reference loops, and an open CORS policy, then creates the schema
 * if it is missing and serves requests.
 */
using ClientCMS.Data;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc.Formatters;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

namespace ClientCMS.CorprateHandlerAPI
{
    public class Program
    {
        public static void Main(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            // The connection string is read from configuration when the host is built. The tests
            // supply it through the ConnectionStrings__DefaultConnection environment variable.
            builder.Services.AddDbContext<EFGCMSContext>(options => options.UseSqlite(builder.Configuration.GetConnectionString("DefaultConnection")));
            // The controllers answer Ok(null) when nothing is found: keep that a 200 with a null body.
            builder.Services.AddControllers(options => options.OutputFormatters.RemoveType<HttpNoContentOutputFormatter>())
                .AddNewtonsoftJson(options => options.SerializerSettings.ReferenceLoopHandling = ReferenceLoopHandling.Ignore);
            builder.Services.AddCors(options => options.AddPolicy("MyPolicy", policy => policy.AllowAnyOrigin().AllowAnyMethod().AllowAnyHeader()));

            var app = builder.Build();
            // The context is scoped, so a scope is needed to resolve it outside a request.
            // EnsureCreated makes the tables and seed rows only when the database has none.
            using (var scope = app.Services.CreateScope())
            {
                scope.ServiceProvider.GetRequiredService<EFGCMSContext>().Database.EnsureCreated();
            }
            app.UseCors();
            app.MapControllers();
            app.Run();
        }
    }
}
