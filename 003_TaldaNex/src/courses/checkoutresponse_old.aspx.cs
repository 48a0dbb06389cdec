/*
 * Shows the outcome of a course purchase when a request arrives with payment result values in the
 * query string. On the first load it acts only if a cart list is still in session and both
 * response codes are present. It records an order from the query values, then takes one of two
 * paths. It either binds the bought courses and moves them into the user's learning list, or shows
 * the reference code with a description of the failure code. The order is created in both cases;
 * only the panel shown and the clearing of the cart differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;
using System.Data.SqlClient;
using ZennoRio.classes;
using BLWelbefen.classes;

namespace TaldaNex.courses
{
    /// <summary>
    /// Code for checkout response
    /// to display bought course's details
    /// for successful order placement
    /// and to display error message 
    /// if payment failed.
    /// </summary>
    public partial class checkoutresponse : System.Web.UI.Page
    {
        #region Class Member Declaration

        protected HtmlGenericControl errordiv,spnResponseDesc,spnRefNo,successdiv;
        BLCourse objBLCourse;

        #endregion

        /// <summary>
        /// Page_Load event for a webpage
        /// Load courses bought.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first load runs this, so a postback from the page does not create a second
            // order.
            if (!IsPostBack)
            {
                this.Page.Title = "Pedido de éxito - Welbefen ";
                LoadCourses();                
            }
        }
        #region Private Method

        /// <summary>
        /// Method to load all courses bought by user
        /// Binding repeater adding courses details
        /// </summary>
        private void LoadCourses()
        {
            //retriving values from session string value
            if (Session["CartData"] != null)
            {
                // Without both codes nothing is shown or recorded, and the cart stays in session.
                if (Request.QueryString["polResponseCode"] != null && Request.QueryString["lapResponseCode"] != null)
                {
                    string strPSTransactionresponsecode = Request.QueryString["polResponseCode"];
                    // Runs before the success test, so an order is written for failed codes too,
                    // with the numeric polResponseCode as its status.
                    CreateOrders();
                    string strPayUTransactionresponsecode = Request.QueryString["lapResponseCode"];
                    hdn_paymentresponse.Value = strPayUTransactionresponsecode; 

                    // Only the exact string "1" counts as success; any other code, including "01",
                    // takes the error branch.
                    if (strPSTransactionresponsecode == "1")
                    {
                        objBLCourse = new BLCourse();
                        // Must run before InsertToLearning, which sets Session["CartData"] to
                        // null. The cart is read as a list of strings.
                        System.Data.DataTable dtCourseDetails = objBLCourse.GetCartCourseDetails((List<string>)Session["CartData"], true);
                        if (dtCourseDetails != null && dtCourseDetails.Rows.Count > 0)
                        {
                            rptCourses.DataSource = dtCourseDetails;
                            rptCourses.DataBind();
                        }
                        InsertToLearning();
                        errordiv.Style.Add("display", "none");
                        successdiv.Style.Add("display", "block");
                    }
                    else
                    {
                        successdiv.Style.Add("display", "none");
                        BLCourseOrders objCourseOrders = new BLCourseOrders();
                        // On failure the cart stays in session, and the reference code shown is
                        // echoed straight from the query string.
                        spnRefNo.InnerText = Request.QueryString["referenceCode"];
                        spnResponseDesc.InnerText = objCourseOrders.GetResponseDescription(strPSTransactionresponsecode);
                        errordiv.Style.Add("display", "block");
                    }
                }
            }
            else
                hdn_paymentresponse.Value = "";
        }

        /// <summary>
        /// Insert course information
        /// for bought course on success.
        /// </summary>
        private void InsertToLearning()
        {
            string ReferenceCode = Request.QueryString["referenceCode"];
            flikndataservices objDataservices = new flikndataservices();
            objDataservices.InsertCheckoutCourses(ReferenceCode);
            // Clearing the cart means a later load of this page takes the else branch and blanks
            // hdn_paymentresponse.
            Session["CartData"] = null;
        }
        /// <summary>
        /// Create Orders.
        /// </summary>
        /// <returns></returns>
        private string CreateOrders()
        {
            BLCourseOrders objBLCourseOrders = new BLCourseOrders();
            string strPaymentType = string.Empty, strTransactionID = string.Empty;
            DateTime dtProcessingDate = DateTime.Now;
            int paymentStatus = 0;
                    
            if (Request.QueryString["lapPaymentMethodType"] != null)
            {
                strPaymentType = Request.QueryString["lapPaymentMethodType"];
            }

            if (Request.QueryString["processingDate"] != null)
            {
                dtProcessingDate = Convert.ToDateTime(Request.QueryString["processingDate"].ToString());
            }

            if (Request.QueryString["polResponseCode"] != null)
            {
                // int.Parse throws on a non-numeric code, so in that case the page fails before
                // CreateOrder is called.
                paymentStatus = int.Parse(Request.QueryString["polResponseCode"].ToString());
            }

            if (Request.QueryString["transactionId"] != null)
            {
                strTransactionID = Request.QueryString["transactionId"];
            }
            // With no account in session, LoggedAccount yields a new LoggedUserAccount, and
            // whatever User_Id that instance holds is passed as the buyer.
            return objBLCourseOrders.CreateOrder(LoggedAccount.User_Id, strPaymentType, DateTime.Now, (List<string>)Session["CartData"], paymentStatus, strTransactionID);
        }
        
        #region PL property
        /// <summary>
        /// Never returns null: an empty session gives a fresh LoggedUserAccount that is not stored
        /// back.
        /// </summary>
        private LoggedUserAccount LoggedAccount
        {
            get
            {
                if (Session["LoggedUserAccount"] != null)
                {
                    return (LoggedUserAccount)Session["LoggedUserAccount"];
                }
                return new LoggedUserAccount();
            }
            set
            {
                Session["LoggedUserAccount"] = value;
            }
        }
        #endregion
        
        #endregion
    }
}
