/*
 * Builds an OrderBy or OrderByDescending call as an expression tree on the query itself, so the
 * query provider translates the ordering along with the rest of the query.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace ClientCMS.Business
{
    /// <summary>
    /// Sorts a query by a jTable sorting string such as "Title ASC" or "Order DESC".
    /// </summary>
    public static class JtableSorting
    {
        public static IQueryable<T> Sort<T>(IQueryable<T> query, string jtSorting)
        {
            if (string.IsNullOrWhiteSpace(jtSorting))
            {
                return query;
            }
            // Only the first two words count. For example, "Title DESC" splits into
            // ["Title","DESC"]. Any direction other than DESC, including none, sorts ascending.
            var parts = jtSorting.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var property = typeof(T).GetProperty(parts[0], BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);
            // A property name that matches nothing on T leaves the query unsorted instead of
            // failing.
            if (property == null)
            {
                return query;
            }
            var parameter = Expression.Parameter(typeof(T), "s");
            var keySelector = Expression.Lambda(Expression.Property(parameter, property), parameter);
            var method = parts.Length > 1 && parts[1].Equals("DESC", StringComparison.OrdinalIgnoreCase) ? "OrderByDescending" : "OrderBy";
            // The type arguments are T and the property's own type, so a key such as int Order is
            // ordered as an int.
            return query.Provider.CreateQuery<T>(Expression.Call(typeof(Queryable), method,
                new[] { typeof(T), property.PropertyType }, query.Expression, Expression.Quote(keySelector)));
        }
    }
}
