using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore.Diagnostics;

namespace ClientCMS.Data
{
    // SQLite's own lower() folds ASCII letters only. The keyword searches compare lower(column) with a
    // keyword lowered in .NET, so each connection's lower() is given .NET's lowering of every letter.
    public class SqliteLowerInterceptor : DbConnectionInterceptor
    {
        public static readonly SqliteLowerInterceptor Instance = new SqliteLowerInterceptor();

        public override void ConnectionOpened(DbConnection connection, ConnectionEndEventData eventData)
        {
            ((SqliteConnection)connection).CreateFunction("lower", (string value) => value?.ToLower(), isDeterministic: true);
        }

        public override Task ConnectionOpenedAsync(DbConnection connection, ConnectionEndEventData eventData, CancellationToken cancellationToken = default)
        {
            ConnectionOpened(connection, eventData);
            return Task.CompletedTask;
        }
    }
}
