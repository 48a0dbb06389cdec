/*
 * User control for recording a refund on the course given by the CourseId query value. The first
 * load fills the paid-user list from GetSubscribedUsers and takes the course title from the
 * ~-separated Session["RefundDetails"] value. Choosing a user shows the paid amount. Submitting
 * saves the refund, after deleting the one being edited if hdnPaymentHistoryId holds a positive
 * id. It then asks the sibling WUCViewRefundDetails control to reload.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

namespace TaldaNex.usercontrols
{
    public partial class WUCAddRefundDetails : System.Web.UI.UserControl
    {
        private BLWelbefen.classes.BLAdmin BLAdminObj;


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadUsers();
                if (Session["RefundDetails"] != null)
                {
                    // The course title is the third ~-separated part of the session value.
                    string[] RefundDetails = Session["RefundDetails"].ToString().Split('~');
                    hdnCourseId.Value = Request.QueryString["CourseId"] == null ? "" : Request.QueryString["CourseId"].ToString();
                    txtCourseTitle.Text = RefundDetails[2];
                }
            }
        }
        /// <summary>
        /// The list is cleared before binding, so repeated calls do not duplicate users; without a
        /// CourseId in the query string the list is left as it is.
        /// </summary>
        public void LoadUsers()
        {

            if (Request.QueryString["CourseId"] != null)
            {
                BLAdminObj = new BLWelbefen.classes.BLAdmin();
                DataTable dt = BLAdminObj.GetSubscribedUsers(int.Parse(Request.QueryString["CourseId"].ToString()));

                ddlUsers.Items.Clear();
                if (dt!=null && dt.Rows.Count > 0)
                {
                    ddlUsers.DataSource = dt;
                    ddlUsers.DataValueField = "User_Id";
                    ddlUsers.DataTextField = "Name";
                    ddlUsers.DataBind();
                }
                // The placeholder is inserted after DataBind, so it is always the first item, and
                // it is the only item when no user is returned.
                ddlUsers.Items.Insert(0, new ListItem("--Please Select Paid User--", "0"));
            }
        }
        
        /// <summary>
        /// Shows what the chosen user paid for the course (GetPaidAmount).
        /// </summary>
        protected void ddlUsers_SelectedIndexChanged(object sender, EventArgs e)
        {
            BLAdminObj = new BLWelbefen.classes.BLAdmin();
            txtPaidAmount.Text = BLAdminObj.GetPaidAmount(int.Parse(Request.QueryString["CourseId"].ToString()), int.Parse(ddlUsers.SelectedValue));
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
                SaveRefundDetails();
                // The sibling view is looked up by its ID in the same parent and refreshed whether
                // or not the save returned a positive id.
                WUCViewRefundDetails wuc = (WUCViewRefundDetails)this.Parent.FindControl("wucViewRefundDetails");
                if (wuc != null)
                    wuc.LoadRefundDetails(1);
        }
       
         private void SaveRefundDetails()
        {
            BLAdminObj = new BLWelbefen.classes.BLAdmin();
            int iValue = 0;
            // An edit replaces the refund it loaded (hdnPaymentHistoryId) instead of adding one.
            int editedPaymentHistoryId = 0;
            // The delete runs before the new record is saved; the date and id conversions in the
            // save call only happen after it.
            if (int.TryParse(hdnPaymentHistoryId.Value, out editedPaymentHistoryId) && editedPaymentHistoryId > 0)
                BLAdminObj.DeleteRefundDetails(editedPaymentHistoryId);
            iValue = BLAdminObj.SaveRefundDetails(txtRefundAmount.Text, txtModeofpayment.Text, 
                                                txtRefNo.Text, txtComments.Text,Convert.ToDateTime(txtRefundDate.Text),int.Parse(ddlUsers.SelectedValue), 
                                                int.Parse(Request.QueryString["CourseId"].ToString()));
            if (iValue > 0)
            {
                lblsucessmessage.Style.Add("display", "block");
                lblsucessmessage.Text = "Refund details saved successfully";
                // This registers a startup script that calls the page's showlabel function.
                HideSuccessLable();
                
                // Rebinding the users resets the list to the placeholder, and clearing the hidden
                // id makes the next submit add a new refund instead of replacing one.
                LoadUsers();
                hdnPaymentHistoryId.Value = "";
                txtRefundAmount.Text = txtPaidAmount.Text = txtRefundDate.Text = txtModeofpayment.Text = txtRefNo.Text = txtComments.Text = "";
            }

        }
         public void HideSuccessLable()
         {
             this.Page.ClientScript.RegisterStartupScript(this.GetType(), "Script", "showlabel();", true);
         }
    }
}
