/*
 * Runs a SQL select query against SQL Server and returns the rows as a DataTable, which is the
 * activity's workflow result. Server and database names come from workflow arguments, and the
 * connection uses Windows integrated security. A null name becomes an empty string before the
 * connection string is built.
 */
using System.Activities;
using System.Data.SqlClient;
using System.Data;

namespace ActivityLibrary2
{
    public class AdapterActivity : CodeActivity<DataTable>
    {
        public InArgument<string> Server { get; set; }
        public InArgument<string> Database { get; set; }
        public InArgument<string> SelectQuery { get; set; }
        
        protected override DataTable Execute(CodeActivityContext context)
        {
            var builder = new SqlConnectionStringBuilder();
            builder.DataSource = this.Server.Get(context) ?? string.Empty;
            builder.InitialCatalog = this.Database.Get(context) ?? string.Empty;
            builder.IntegratedSecurity = true;
            var connectionString = builder.ConnectionString;
            DataTable dt = null;
            using (SqlConnection cn = new SqlConnection(connectionString))
            {
                SqlDataAdapter da = new SqlDataAdapter(this.SelectQuery.Get(context), cn);
                dt = new DataTable();
                // Fill opens the closed connection itself and closes it again when done, and the
                // using block then disposes it.
                da.Fill(dt);
                
            }
            return dt;
        }
    }
}
