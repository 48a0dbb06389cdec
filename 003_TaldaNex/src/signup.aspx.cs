#region References...
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing.Imaging;
using System.Net.Mail;
using BLWelbefen;
using ZennoRio;

using System.Web.Configuration;
using ZennoRio.classes;
using BLWelbefen.classes;
#endregion
namespace TaldaNex
{
    /// <summary>
    /// This class  contains methods for user registration.
    /// </summary>
    public partial class signup : System.Web.UI.Page
    {
        #region Global Declarations
        string email = string.Empty;
        #endregion
        /// <summary>
        /// Page_Load event  calls when page loads first time.
        /// here we set page title
        /// and we check values from query string.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.Page.Title = "Regístrese - Welbefen";
                

                // if Default email is given from Landing Page, then use that text to prefill the email field.
                if (!string.IsNullOrEmpty(Request.QueryString["default"]))
                {
                    email = Request.QueryString["default"];
                    txt_chldSingupEmail.Text = email;
                }
                if (Request.QueryString["redirect"] != null)
                    aSignInLink.HRef = "/login?redirect=" + Request.QueryString["redirect"].ToString();  
            
            }
        }
    }
}
