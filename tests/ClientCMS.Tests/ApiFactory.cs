using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using ClientCMS.Data;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClientCMS.Tests
{
    /// <summary>
    /// Runs a program in memory over its own temporary SQLite file. The connection string goes in
    /// through the environment, where the programs and the permission attribute both read it.
    /// </summary>
    public class ApiFactory<TProgram> : WebApplicationFactory<TProgram> where TProgram : class
    {
        private readonly string _databasePath = Path.Combine(Path.GetTempPath(), "clientcms-" + Guid.NewGuid().ToString("N") + ".db");

        public ApiFactory()
        {
            Environment.SetEnvironmentVariable("ConnectionStrings__DefaultConnection", "Data Source=" + _databasePath);
        }

        /// <summary>Puts rows in straight through EFGCMSContext (making the schema where the program does not).</summary>
        public void Seed(params object[] rows)
        {
            using (var scope = Services.CreateScope())
            {
                var context = scope.ServiceProvider.GetRequiredService<EFGCMSContext>();
                context.Database.EnsureCreated();
                context.AddRange(rows);
                context.SaveChanges();
            }
        }

        /// <summary>Sends body as JSON (a string as it is) and answers the parsed JSON reply (JValue null for an empty one).</summary>
        public async Task<JToken> Send(HttpMethod method, string url, object body = null, HttpClient client = null)
        {
            var request = new HttpRequestMessage(method, url);
            if (body != null)
            {
                request.Content = new StringContent(body as string ?? JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            }
            var response = await (client ?? CreateClient()).SendAsync(request);
            Assert.Equal(200, (int)response.StatusCode);
            var text = await response.Content.ReadAsStringAsync();
            return text.Length == 0 ? JValue.CreateNull() : JToken.Parse(text);
        }

        /// <summary>Answers the status code of a JSON call with an empty body, which leaves the action's parameter null.</summary>
        public async Task<int> StatusOf(string method, string url)
        {
            var request = new HttpRequestMessage(new HttpMethod(method), url) { Content = new StringContent("", Encoding.UTF8, "application/json") };
            return (int)(await CreateClient().SendAsync(request)).StatusCode;
        }

        public Task<JToken> Post(string url, object body = null)
        {
            return Send(HttpMethod.Post, url, body);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            SqliteConnection.ClearAllPools();
            File.Delete(_databasePath);
        }
    }
}
