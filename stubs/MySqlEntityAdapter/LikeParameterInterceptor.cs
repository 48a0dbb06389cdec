// Stand-in adapter (outside code's adapter, built into ZalleLor and registered in its Web.config):
// MySql.Data.Entity 6.9.5, Entity Framework 6's MySQL provider, writes string.Contains/StartsWith/EndsWith on a
// captured value as a LIKE pattern around the parameter's name ('%p__linq__0%'), so such a search never matches.
// This interceptor puts the parameter back into the pattern: LIKE CONCAT('%', @p__linq__0, '%').
using System.Data.Common;
using System.Data.Entity.Infrastructure.Interception;
using System.Text.RegularExpressions;

namespace MySqlEntityAdapter
{
    public class LikeParameterInterceptor : IDbCommandInterceptor
    {
        private static readonly Regex likeParameter = new Regex(@"'(%?)(p__linq__\d+)(%?)'");

        private static void Fix(DbCommand command)
        {
            if (command.CommandText.Contains("p__linq__"))
                command.CommandText = likeParameter.Replace(command.CommandText, "CONCAT('$1', @$2, '$3')");
        }

        public void NonQueryExecuting(DbCommand command, DbCommandInterceptionContext<int> interceptionContext) { Fix(command); }
        public void NonQueryExecuted(DbCommand command, DbCommandInterceptionContext<int> interceptionContext) { }
        public void ReaderExecuting(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext) { Fix(command); }
        public void ReaderExecuted(DbCommand command, DbCommandInterceptionContext<DbDataReader> interceptionContext) { }
        public void ScalarExecuting(DbCommand command, DbCommandInterceptionContext<object> interceptionContext) { Fix(command); }
        public void ScalarExecuted(DbCommand command, DbCommandInterceptionContext<object> interceptionContext) { }
    }
}
