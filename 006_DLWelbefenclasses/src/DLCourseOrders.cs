/*
 * Records a course order and looks up the description for a payment response code, both on the
 * Welbefen_ManageCourseOrders procedure. CreateOrder lets any exception reach its caller, while
 * GetResponseDescription turns failure into an empty string, so the two methods signal errors
 * differently.
 */
using System;
using DBMaster;
using System.Data;
using System.Configuration;


namespace DLWelbefen.classes
{
    /// <summary>
    /// Writes and reads course orders through the Welbefen_ManageCourseOrders procedure. Each method
    /// opens the manager made in the constructor and disposes it in finally, on success and on a
    /// caught exception alike.
    /// </summary>
    public class DLCourseOrders
    {

        private IDBManager dbManager = null;
        /// <summary>
        /// Constructor Function for the class DLCourseOrders
        /// </summary>
        public DLCourseOrders()
        {
            dbManager = new DBManager(DataProvider.SqlServer);
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["WelbefenDBConn"].ConnectionString.ToString();
        }

        /// <summary>
        /// ResponseCode is an int here, but GetResponseDescription takes it as a string. CourseIds
        /// travels as a single string exactly as the caller builds it.
        /// </summary>
        public void CreateOrder(int UserId, string PaymentType, object PaymentDate, string RandomOrderId, string CourseIds, int ResponseCode, string TransactionId)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(8);
                dbManager.AddParameters(0, "@ActionName", "CreateOrder");
                dbManager.AddParameters(1, "@UserId", UserId);
                dbManager.AddParameters(2, "@PaymentType", PaymentType);
                dbManager.AddParameters(3, "@RandomOrderId", RandomOrderId);
                dbManager.AddParameters(4, "@CourseIds", CourseIds);
                dbManager.AddParameters(5, "@ResponseCode", ResponseCode);
                dbManager.AddParameters(6, "@TransactionId", TransactionId);
                // When PaymentDate is DBNull.Value, that value is passed on and sent as SQL NULL.
                // Any other object, such as a DateTime, is passed unchanged.
                dbManager.AddParameters(7, "@PaymentDate", PaymentDate == System.DBNull.Value ? System.DBNull.Value : PaymentDate);
                dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageCourseOrders");

            }
            catch (Exception ex)
            {
                // Here failures reach the caller, unlike every other catch in these classes. The
                // finally block still disposes the manager as the exception leaves.
                throw;
              
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public string GetResponseDescription(string ResponseCode)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetResponseDescription");
                dbManager.AddParameters(1, "@ResponseCode", ResponseCode);
                // A null scalar makes ToString throw, and the catch returns string.Empty. A DBNull
                // result becomes "" as well.
                return dbManager.ExecuteScalar(CommandType.StoredProcedure, "Welbefen_ManageCourseOrders").ToString();
                
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
            finally
            {
                dbManager.Dispose();
            }
        }
      
    }

}
