/*
 * Loads page content, paged product-category listings and search suggestions from the sp_webpages
 * stored procedure, choosing the branch by the @CallMethod value. All methods share one IDBManager
 * set up in the constructor, open it per call and dispose it in finally. The two paged queries
 * register @RecordCount as an output parameter and read it back after execution to report the
 * total row count. The search method streams rows through a data reader and flattens each one into
 * a pipe-delimited string. Failures become an empty DataSet or an empty list.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using DBMaster;

namespace B2BDLFE.Classes
{
    public class DLPage
    {
        #region Variables
        IDBManager dbManager = null;
        #endregion

        #region Constructor
        public DLPage()
        {
            dbManager = new DBManager(DataProvider.SqlServer);
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["BetaV01ConnectionString"].ConnectionString.ToString();
        }
        #endregion

        #region Public  Methods
        public DataSet GetPage(string pagename)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(1);
                dbManager.AddParameters(0, "@CallMethod", "HomePage");
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_webpages");
            }
            catch (Exception ex)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public DataSet GetPage(string pagename, int parentCategory_Id, int pageIndex, int pageSize, out int recordCount)
        {
            // An out parameter must be assigned before any return, including the one in catch, so
            // a failed call reports 0 records.
            recordCount = 0;
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(5);
                dbManager.AddParameters(0, "@CallMethod", "productcategories");
                dbManager.AddParameters(1, "@parentCategory_Id", parentCategory_Id);
                dbManager.AddParameters(2, "@pageIndex", pageIndex);
                dbManager.AddParameters(3, "@pageSize", pageSize);
                dbManager.AddParameters(4, "@RecordCount", 0);
                // Index 4 must match the slot filled just above; switching it to Output before
                // execution lets the procedure write the total back into it.
                dbManager.Parameters[4].Direction = ParameterDirection.Output;
                DataSet data = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_webpages");
                // The value is read only after ExecuteDataSet returns. If the procedure leaves it
                // as DBNull, ToString gives an empty string, TryParse fails and recordCount stays
                // 0.
                int.TryParse(dbManager.Parameters[4].Value.ToString(), out recordCount);
                return data;
            }
            catch (Exception ex)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public DataSet GetProductPagingCall(string pagename, int parentCategory_Id, int pageIndex, int pageSize, out int recordCount)
        {
            recordCount = 0;
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(5);
                // Same parameters and output handling as the paged GetPage; only the @CallMethod
                // branch differs.
                dbManager.AddParameters(0, "@CallMethod", "GetProductPagingCall");
                dbManager.AddParameters(1, "@parentCategory_Id", parentCategory_Id);
                dbManager.AddParameters(2, "@pageIndex", pageIndex);
                dbManager.AddParameters(3, "@pageSize", pageSize);
                dbManager.AddParameters(4, "@RecordCount", 0);
                dbManager.Parameters[4].Direction = ParameterDirection.Output;
                DataSet data = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_webpages");
                int.TryParse(dbManager.Parameters[4].Value.ToString(), out recordCount);
                return data;
            }
            catch (Exception ex)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public List<string> GetTopSearchResult(string preText, string searchType)
        {
            List<string> lstResult = new List<string>();
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                // The branch name is built from searchType, e.g. "Product" gives
                // GetTopProductSearchResult; a null searchType concatenates as empty and gives
                // GetTopSearchResult.
                dbManager.AddParameters(0, "@CallMethod", "GetTop" + searchType + "SearchResult");
                dbManager.AddParameters(1, "@SearchText", preText);
                IDataReader rd = dbManager.ExecuteReader(CommandType.StoredProcedure, "sp_webpages");
                while (rd.Read())
                {
                    // Each row becomes "name|id|type", e.g. Steel Pipe, 42, P gives "Steel
                    // Pipe|42|P"; a DBNull column formats as an empty string between the bars.
                    lstResult.Add(string.Format("{0}|{1}|{2}", rd["MatchedName"], rd["MatchedId"], rd["MatchedType"]));
                }
                return lstResult;
            }
            catch (Exception ex)
            {
                // A fresh list is returned instead of lstResult, so any rows read before the
                // failure are discarded.
                return new List<string>();
            }
            finally
            {
                dbManager.Dispose();
            }
        }
        #endregion
    }
}
