/*
 * Sign-in control. It checks the email and password fields, then verifies the email and the MD5
 * hash of the password through BLFEUser.VerifyLogin. On success it stores the first returned table
 * as the session account under "LoggedAccount", issues a forms-authentication cookie for Email_Id
 * and redirects. Failures are shown in OutputMessage, which is made visible by setting
 * display:block.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using B2BPLFE.Classes;
using B2BBLFE.Classes;
using System.Data.Sql;
using System.Data.SqlClient;

namespace WebLayout.usercontrols
{
    public partial class WUCSignIn : System.Web.UI.UserControl
    {
        #region Objects Creation
        BLFEUser _userBLObj = null;
        #endregion

        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
            }
        }
        #endregion

        #region Common Methods

        #region USER SESSION INFO
        public DataTable LoggedAccount
        {
            get
            {
                if (Session["LoggedAccount"] != null)
                {
                    return (DataTable)Session["LoggedAccount"];
                }
                else
                    return null;
            }
            set
            {
                Session["LoggedAccount"] = value;
            }
        }
        #endregion


        private void SetUserSession(DataSet dsUserDetail, PLFEUser _userPLObj)
        {
            LoggedAccount = dsUserDetail.Tables[0];
            string redirectUrl = Request.QueryString["ReturnUrl"];
            Uri relativeUri;
            if (redirectUrl == null || !Uri.TryCreate(redirectUrl.Trim(), UriKind.Relative, out relativeUri)
                || redirectUrl.Trim().StartsWith("//") || redirectUrl.Trim().StartsWith("/\\") || redirectUrl.Trim().StartsWith("\\"))
                redirectUrl = "/";

            // HasEmailVerified is read from the object handed to VerifyLogin; when it is false, no
            // cookie is issued.
            if (!_userPLObj.HasEmailVerified)
            {
                Response.Redirect("/account-unverified.html");
                return;
            }

            // profiles and product let in the member named by the forms-authentication ticket
            FormsAuthentication.SetAuthCookie(LoggedAccount.Rows[0]["Email_Id"].ToString(), chkRememberMe.Checked);

            Response.Redirect(redirectUrl);

        }
        /// <summary>
        /// Reports one message only: the password check runs last and overwrites strOutput, so with
        /// both fields empty the text is "* Password is required.".
        /// </summary>
        private bool IsValidInputs(out string strOutput)
        {
            bool result = true;
            strOutput = string.Empty;
            if (txtEmailId.Text.Length == 0)
            {
                strOutput = "* Email is required.";
                result = false;
            }
            else if (!ValidEmailFormat(txtEmailId.Text))
            {
                strOutput = "* Invalid email format.";
                result = false;
            }

            if (txtPassword.Text.Length == 0)
            {
                strOutput = "* Password is required.";
                result = false;
            }
            return result;
        }
        private bool ValidEmailFormat(string p)
        {
            Regex regex = new Regex(@"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*");
            return regex.IsMatch(p);
        }
        #endregion

        #region Control Events

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            _userBLObj = new BLFEUser();
            PLFEUser _userPLObj = new PLFEUser();

            string strOutput = string.Empty;
            if (IsValidInputs(out strOutput))
            {
                _userPLObj.Email = txtEmailId.Text;
                _userPLObj.hashedPassword = Utilities.String.StringManipulation.GetMD5HashData(txtPassword.Text);
                DataSet dsUserDetail = _userBLObj.VerifyLogin(_userPLObj);
                // Any returned table means the credentials matched; with none, the message carried
                // on _userPLObj is shown instead.
                if (dsUserDetail.Tables.Count > 0)
                {
                    SetUserSession(dsUserDetail, _userPLObj);
                }
                else
                {
                    OutputMessage.InnerHtml = _userPLObj.OUTPUT_MSG;
                    OutputMessage.Style.Add("display", "block");
                }

            }
            else
            {
                OutputMessage.InnerHtml = strOutput;
                OutputMessage.Style.Add("display", "block");
            }
        }

        #endregion
    }
}
