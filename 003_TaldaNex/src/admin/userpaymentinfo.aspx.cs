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
                if (!IsPostBack)
                {
                    this.Page.Title = "Payment Info - Admin";
                    hdn_AdminUserId.Value = LoggedAdminAccount.AdminUser_Id.ToString();

                }

            }
        }

        #region Methods
        private bool IsPageValidRequest()
        {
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
