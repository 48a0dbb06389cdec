using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Security.Cryptography;

namespace TaldaNex.admin
{
    public partial class adminlogin : System.Web.UI.Page
    {
        protected HtmlLink lnkfavicon;
        protected HtmlLink lnkficon;
        protected HtmlForm form1;
        protected HtmlAnchor imgLogo_Clck;
        protected HtmlInputText txt_adminemail;
        protected TextBox txt_adminpwd;

        #region Form Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "Administrator login - Welbefen";
            Session.Clear();
        }
        #endregion
    }
}
