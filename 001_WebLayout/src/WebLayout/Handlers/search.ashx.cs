/*
 * Takes the q query value and writes every distinct product name that starts with it as plain
 * text, one name per line.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Data.SqlClient;

namespace WebLayout.Handlers
{
    public class search : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            string searchText = context.Request.QueryString["q"];

            // Both using blocks dispose the command and connection even when the reader throws.
            using (SqlConnection sqlConnection = new SqlConnection())
            {
                sqlConnection.ConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["BetaV01ConnectionString"].ConnectionString;
                using (SqlCommand cmd = new SqlCommand())
                {
                    // The input travels as a SQL parameter and the '%' is joined on in SQL, so
                    // q=ab matches names beginning with "ab".
                    cmd.CommandText = "select distinct ProductName from dbo.Products where ProductName like @SearchText + '%'";
                    cmd.Parameters.AddWithValue("@SearchText", searchText);
                    cmd.Connection=sqlConnection;
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sqlConnection.Open();    
                    using (SqlDataReader sdr = cmd.ExecuteReader())
                    {

                        while (sdr.Read())
                        {
                            // Each name is followed by Environment.NewLine, so the output ends
                            // with a line break and is empty when nothing matches.
                            sb.Append(sdr["ProductName"]).Append(Environment.NewLine);
                        }
                    }
                    sqlConnection.Close();
                    context.Response.Write(sb.ToString());
                }
            }
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

    }
}
