/*
 * Data access for the horizontal menu, over SQL Server through the DBManager component. The
 * constructor builds one manager from the BetaV01ConnectionString connection string, and
 * FetchMenuCategories uses it to run sp_horizontalmenu with @CallMethod set to ListMenuCategories.
 * InsertData creates its own local manager, configured from an app setting instead, and runs the
 * Customer_Insert procedure with two fixed parameters.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Configuration;
using DBMaster;


namespace B2BDataLayer
{
    public class DALHorizontalMenu
    {
        private IDBManager dbManager = null;

        public DALHorizontalMenu()
            : base()
        {
            this.dbManager = new DBManager(DataProvider.SqlServer);
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["BetaV01ConnectionString"].ConnectionString.ToString();
        }

        //Use the Database Manager Component to fetch the 
        //CategoryDetails from SQL Server
        public DataSet FetchMenuCategories()
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(1);
                dbManager.AddParameters(0, "@CallMethod", "ListMenuCategories");
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_horizontalmenu");
            }
            catch (Exception ex)
            {

                // Any failure returns an empty DataSet instead of raising the exception.
                return new DataSet();
                
            }
            finally
            {
                // Dispose runs whether the query succeeded or failed, after the return value has
                // been produced.
                dbManager.Dispose();
            }
            
        }

        //Use the Database Manager Component to insert data to SQL Server 
        public void InsertData()
        {
             // This local manager hides the field, so the instance built in the constructor is not
             // used here.
             IDBManager dbManager= new DBManager(DataProvider.SqlServer);
             dbManager.ConnectionString = ConfigurationManager.AppSettings["ConnectionString "].ToString();
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@id", 17);
                dbManager.AddParameters(1, "@name", "Jane Sample");
                dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Customer_Insert");
            }
            catch (Exception ex)
            {
            }
            finally
            {
                dbManager.Dispose();
            }

        }

    }
}
