/*
 * Loads and saves the logged-in administrator's PayPal address and per-course commission. Every
 * entry point first checks the session's admin account and redirects to /adminlogin when the check
 * fails. Both loading and saving pass the DataSet returned by BLAdmin to ShowPaymentSettings,
 * which fills the two text boxes.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace TaldaNex.admin
{
    public partial class paymentsettings : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPageValidRequest())
            {
                // The form is filled only on the first request, so a postback keeps what the
                // administrator typed.
                if (!IsPostBack)
                {
                    this.Page.Title = "Payment Info - Admin";
                    hdn_AdminUserId.Value = LoggedAdminAccount.AdminUser_Id.ToString();
                    ShowPaymentSettings(new BLWelbefen.classes.BLAdmin().paymentsetngsInfoaccountcheck(LoggedAdminAccount.AdminUser_Id));

                }

            }
        }

        /// <summary>
        /// Saves the administrator's PayPal account and commission per course
        /// (InsertUpdatePaymentSettingsInfo) and shows what was stored.
        /// </summary>
        protected void btn_savepaymentsettings_Click(object sender, EventArgs e)
        {
            if (IsPageValidRequest())
            {
                decimal commission = 0;
                // The commission is parsed with the server's current culture. On failure nothing
                // is saved and only the message label changes.
                if (!decimal.TryParse(txt_commpercourse.Text, out commission))
                {
                    lbl_paymentsettings.Text = "Comisión no válida.";
                    return;
                }
                ZennoRio.classes.PLAdmin.PLPaymentSettings settings = new ZennoRio.classes.PLAdmin.PLPaymentSettings();
                settings.Paypal_Email = txt_paypalemail.Text.Trim();
                settings.CommPerCourse = commission;
                // The form is refilled from the DataSet the save returns, so the boxes show the
                // values as stored.
                ShowPaymentSettings(new BLWelbefen.classes.BLAdmin().InsertorUpdatePaymentSettingsInfo(settings, LoggedAdminAccount.AdminUser_Id));
                lbl_paymentsettings.Text = "Datos guardados.";
            }
        }

        #region Methods
        private void ShowPaymentSettings(System.Data.DataSet ds)
        {
            // A null or empty result leaves the text boxes unchanged.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                txt_paypalemail.Text = ds.Tables[0].Rows[0]["Paypal_email"].ToString();
                txt_commpercourse.Text = ds.Tables[0].Rows[0]["Commpercourse"].ToString();
            }
        }

        private bool IsPageValidRequest()
        {
            // Response.Redirect with true ends the response, so the caller's code after a failed
            // check does not run.
            if (LoggedAdminAccount.AdminUser_Id > 0)
            {
                return true;
            }
            else
            {
                Response.Redirect("/adminlogin", true);
                return false;
            }
        }

        private ZennoRio.classes.LoggedAdminUserAccount LoggedAdminAccount
        {
            get
            {
                // With no session entry, a new empty account object is returned instead of null.
                // AdminUser_Id can therefore be read without a null check, and its value alone
                // decides IsPageValidRequest.
                if (Session["LoggedAdminUserAccount"] != null)
                {
                    return (ZennoRio.classes.LoggedAdminUserAccount)Session["LoggedAdminUserAccount"];
                }
                else return new ZennoRio.classes.LoggedAdminUserAccount();
            }
            set { Session["LoggedAdminUserAccount"] = value; }
        }
        #endregion
    }
}
