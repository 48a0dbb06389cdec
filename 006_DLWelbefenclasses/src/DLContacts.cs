using DBMaster;
using System.Data;
using System.Configuration;
using ZennoRio.classes;


namespace DLWelbefen.classes
{
    /// <summary>
    /// Stores contact messages through Welbefen_ManageContacts.
    /// </summary>
    public class DLContacts
    {
        IDBManager dbManager;

        public DLContacts()
        {
            dbManager = new DBManager(DataProvider.SqlServer);
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["WelbefenDBConn"].ConnectionString.ToString();
        }
        /// <summary>
        /// To Save Contacts
        /// </summary>
        /// <param name="objContacts">Contact details to save</param>
        /// <returns>
        /// Number of rows affected
        /// 0 - Not Executed
        /// </returns>
        public int SaveContacts(PLcontacts objContacts)
        {
            try
            {
                dbManager.Open();
                // Unlike the other procedures in these classes, Welbefen_ManageContacts takes no
                // @ActionName, so these five values are the whole call.
                dbManager.CreateParameters(5);
                dbManager.AddParameters(0, "@Name", objContacts.Name);
                dbManager.AddParameters(1, "@Email", objContacts.Email);
                dbManager.AddParameters(2, "@PhoneNo", objContacts.PhoneNo);
                dbManager.AddParameters(3, "@Subject", objContacts.Subject);
                dbManager.AddParameters(4, "@Message", objContacts.Message);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageContacts");
            }
            catch
            {
                // Any failure, including a null objContacts, returns 0, the same value as a call
                // that affected no rows.
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }
       
    }
}
