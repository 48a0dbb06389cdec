/*
 * Reads a company's mini-website page data by calling the sp_miniweb stored procedure through one
 * IDBManager built in the constructor. Every overload opens that manager and sends an @ActionName
 * value plus the company's mini-web name, and the product-detail overload also sends a product id.
 * Each returns the resulting DataSet. Any exception is caught and turned into an empty DataSet.
 * The manager is disposed in finally whether the call succeeded or not.
 */
using System;
using System.Configuration;
using System.Data;
using DBMaster;
using B2BDLFE.Interfaces;

namespace B2BDLFE.Classes
{
    public class DLMiniWebPage : IDLMiniWebPage
    {
        #region Variables
        /// <summary>
        /// Shared by every method; each call opens it and disposes it again in its finally block.
        /// </summary>
        IDBManager dbManager = null;
        #endregion

        #region Constructors
        public DLMiniWebPage()
        {
            dbManager = new DBManager(DataProvider.SqlServer);
            // If configuration has no BetaV01ConnectionString entry, the indexer returns null and
            // the constructor throws before any query runs.
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["BetaV01ConnectionString"].ConnectionString.ToString();
        }
        #endregion

        #region Implementation of IDLMiniWebPage
        public DataSet GetPage(string miniwebname)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                // The action is fixed to home, so this overload gives the same result as
                // GetPage(miniwebname, "home").
                dbManager.AddParameters(0, "@ActionName", "home");
                dbManager.AddParameters(1, "@CompanyMinWebName", miniwebname);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_miniweb");
            }
            catch (Exception ex)
            {
                // Callers see a failed query as a DataSet with no tables, the same shape as a
                // query that returned nothing.
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public DataSet GetPage(string miniwebname, string actionname)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                // actionname is passed through unchanged, so the procedure alone decides which
                // action names it accepts.
                dbManager.AddParameters(0, "@ActionName", actionname);
                dbManager.AddParameters(1, "@CompanyMinWebName", miniwebname);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_miniweb");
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

        public DataSet GetPage(string miniwebname, int product_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                // Only this overload sends @product_Id, so it needs three parameter slots instead
                // of two.
                dbManager.AddParameters(0, "@ActionName", "productdetails");
                dbManager.AddParameters(1, "@CompanyMinWebName", miniwebname);
                dbManager.AddParameters(2, "@product_Id", product_Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_miniweb");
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

        public DataSet GetContactDetail(string miniwebname)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetContactDetail");
                dbManager.AddParameters(1, "@CompanyMinWebName", miniwebname);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_miniweb");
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
        #endregion
    }
}
