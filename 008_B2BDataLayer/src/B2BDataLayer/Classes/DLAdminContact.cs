/*
 * Manages a user's contact records and the country, state and city lookups used with them, all
 * through the CheckWork_ManageContacts stored procedure, whose branch is chosen by @ActionName.
 * The constructor builds one IDBManager from the BetaV01ConnectionString entry; every method opens
 * it, adds its parameters, executes and disposes it in finally. Reads return a DataSet and writes
 * return the ExecuteNonQuery count, with an empty DataSet or 0 returned for any exception.
 * GetStates and GetCities form a chain: a country id gives its states, and a chosen state id gives
 * its cities.
 */
using System;
using System.Configuration;
using System.Data;
using DBMaster;
using B2BPropLayer.Classes;

namespace B2BDataLayer.Classes
{
    public class DLAdminContact
    {
        #region Variables
        /// <summary>
        /// Shared across calls; each method opens it and disposes it before returning.
        /// </summary>
        IDBManager dbManager = null;
        #endregion

        #region Constructors
        public DLAdminContact()
        {
            dbManager = new DBManager(DataProvider.SqlServer);
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["BetaV01ConnectionString"].ConnectionString.ToString();
        }
        #endregion

        #region Contacts

        /// <summary>
        /// Lists all contacts of one user through the GetContacts action.
        /// </summary>
        public DataSet GetContacts(int user_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetContacts");
                dbManager.AddParameters(1, "@User_Id", user_Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageContacts");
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

        /// <summary>
        /// Fetches a single contact under the GetSelectedContact action, sending both the user id
        /// and the contact id.
        /// </summary>
        public DataSet GetContacts(int user_Id, int contact_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "GetSelectedContact");
                dbManager.AddParameters(1, "@User_Id", user_Id);
                dbManager.AddParameters(2, "@Contact_Id", contact_Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageContacts");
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

        public int SaveContact(PLAdminContact pladminContact)
        {
            try
            {
                dbManager.Open();
                // 14 slots for the action plus 13 contact fields; Contact_Id and User_Id go last,
                // at indices 12 and 13.
                dbManager.CreateParameters(14);
                dbManager.AddParameters(0, "@ActionName", "SaveContact");
                dbManager.AddParameters(1, "@Address1", pladminContact.Address1);
                dbManager.AddParameters(2, "@Address2", pladminContact.Address2);
                dbManager.AddParameters(3, "@City_Id", pladminContact.City_Id);
                dbManager.AddParameters(4, "@State_Id", pladminContact.State_Id);
                dbManager.AddParameters(5, "@Country_Id", pladminContact.Country_Id);
                dbManager.AddParameters(6, "@ZipCode", pladminContact.ZipCode);
                dbManager.AddParameters(7, "@ContactType_Id", pladminContact.ContactType_Id);
                dbManager.AddParameters(8, "@TelephoneNo", pladminContact.TelephoneNo);
                dbManager.AddParameters(9, "@MobileNo", pladminContact.MobileNo);
                dbManager.AddParameters(10, "@FaxNo", pladminContact.FaxNo);
                dbManager.AddParameters(11, "@WebSite", pladminContact.WebSite);
                // The contact id is sent on every save; the SaveContact branch of the procedure
                // decides what it does with it.
                dbManager.AddParameters(12, "@Contact_Id", pladminContact.Contact_Id);
                dbManager.AddParameters(13, "@User_Id", pladminContact.User_Id);
                // Returns the ExecuteNonQuery result, or 0 if the call throws.
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageContacts");
            }
            catch (Exception ex)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public int DeleteContact(int contactId)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "DeleteContact");
                dbManager.AddParameters(1, "@Contact_Id", contactId);
                // Deletes by contact id alone and returns the affected count, or 0 when an
                // exception is caught.
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageContacts");
            }
            catch (Exception ex)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public DataSet GetStates(int countryId)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetStates");
                // States are filtered by country id; a state id from this result is what GetCities
                // expects.
                dbManager.AddParameters(1, "@Country_Id", countryId);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageContacts");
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

        public DataSet GetCities(int stateId)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetCities");
                // Cities are filtered by state id, the second step after GetStates.
                dbManager.AddParameters(1, "@State_Id", stateId);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageContacts");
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
