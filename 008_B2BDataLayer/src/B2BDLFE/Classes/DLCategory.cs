/*
 * Loads the front-end menu categories by running the sp_horizontalmenu stored procedure on SQL
 * Server, with @CallMethod set to ListMenuCategories, using the DBConnection connection string
 * read when the object is built.
 */
using System;
using System.Data;
using System.Web;
using B2BDLFE.Interfaces;
using DBMaster;
using System.Configuration;

namespace B2BDLFE.Classes
{
    public class DLCategory : IDLCategory
    {
        private IDBManager dbManager = null;
        public DLCategory()
            : base()
        {
            this.dbManager = new DBManager(DataProvider.SqlServer);
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["DBConnection"].ConnectionString.ToString();
        }

        #region Interface Implementation

        public DataSet GetCategories()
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
                // Any exception from opening, parameter setup or execution yields an empty DataSet
                // with no tables, so callers see the same result for a failure as for no data.
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }
        #endregion
    }
}
