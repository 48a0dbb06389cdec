/*
 * Records course purchases. CreateOrder joins the purchased course ids into one comma-separated
 * string, makes an eight-character order number from a new Guid, passes both to DLCourseOrders
 * with the payment details, and returns that number. GetResponseDescription forwards a payment
 * response code to DLCourseOrders.
 */
using System;
using System.Collections.Generic;
using DLWelbefen.classes;


namespace BLWelbefen.classes
{
    public class BLCourseOrders
    {
        public string CreateOrder(int UserId, string PaymentType, object PaymentDate,List<string> CourseIdList, int ResponseCode, string TransactionId)
        {
            DLCourseOrdersObj = new DLCourseOrders();            
            string strOrderNumber = Guid.NewGuid().ToString().Substring(0,8);
            string strCourseIds= string.Empty;
            // Produces "4,9" for ids "4" and "9"; exceptions here are not caught.
            for (int i = 0; i < CourseIdList.Count; i++)
            {
                strCourseIds += CourseIdList[i];
                if (i != CourseIdList.Count - 1) strCourseIds += ",";
            }
            DLCourseOrdersObj.CreateOrder(UserId, PaymentType, PaymentDate, strOrderNumber, strCourseIds, ResponseCode, TransactionId);
            return strOrderNumber;
        }
        public string GetResponseDescription(string ResponseCode)
        {
            DLCourseOrdersObj = new DLCourseOrders();
            return DLCourseOrdersObj.GetResponseDescription(ResponseCode);
        }
        private DLCourseOrders DLCourseOrdersObj;
    }
}
