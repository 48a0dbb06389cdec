/*
 * Landing page that also completes email verification. When the query carries a non-empty
 * processId and type=email, the verification is recorded through BLFEUser; if that returns any
 * table, the first table becomes the session account, a forms-authentication cookie is issued for
 * its Email_Id, and the browser is redirected. The session key "LoggedAccount" is the one the
 * sign-in control, the company detail page and the personal profile control read.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using B2BBLFE.Classes;
using B2BPLFE.Classes;

namespace WebLayout
{
    public partial class index : BasePage
    {
        #region Object Creation
        BLFEUser _userBLObj = null;
        #endregion

        #region Page Events . .. 
        protected void Page_Load(object sender, EventArgs e) 
        {
            if (!IsPostBack)
            {
                if (!isNotLinkVerification())
                {
                }
            }
        }
        private bool isNotLinkVerification()
        {
            if (Request.QueryString["processId"] != null && Request.QueryString["type"] != null)
            {
                string strProcessId = Request.QueryString["processId"].ToString();
                string strType = Request.QueryString["type"].ToString();
                // Both parameters must be present, processId must be non-empty, and type must be
                // exactly "email" (case-sensitive); anything else skips verification.
                if (strProcessId.Length > 0 && strType == "email")
                {
                    _userBLObj = new BLFEUser();
                    DataSet dsUserDetail = _userBLObj.UpdateMailVerification(strProcessId);
                    if (dsUserDetail.Tables.Count > 0)
                    {
                        PLFEUser _userPLObj = new PLFEUser();
                        // The caller has just verified the address, so SetUserSession goes on to
                        // sign the user in rather than sending them to the unverified page.
                        _userPLObj.HasEmailVerified = true;
                        SetUserSession(dsUserDetail, _userPLObj);
                    }
                    else
                    {
                        //not valid
                    }
                }
            }
            return false;
        }
        #endregion

        #region "Controls Events"

        #region "Common Methods"
        private void SetUserSession(DataSet dsUserDetail, PLFEUser _userPLObj)
        {
            LoggedAccount = dsUserDetail.Tables[0];
            string redirectUrl = Request.QueryString["ReturnUrl"];
            if (redirectUrl == null)
                redirectUrl = "/";

            if (!_userPLObj.HasEmailVerified)
            {
                // Redirect with true ends the response, so no auth cookie is set for an unverified
                // account.
                Response.Redirect("/account-unverified.html", true);
                return;
            }

            FormsAuthentication.SetAuthCookie(LoggedAccount.Rows[0]["Email_Id"].ToString(), false);

            // An account without a profile is sent to the personal detail page before any
            // ReturnUrl is used.
            if (!_userPLObj.HasProfile)
            {
                Response.Redirect("/my-personal-detail.html", true);
                return;
            }

            Response.Redirect(redirectUrl);
        }

        public string RemoveSpecialChars(string input)
        {
            // Every character outside digits, ASCII letters, dot and underscore becomes one
            // hyphen: "a b/c.d" gives "a-b-c.d".
            string result = System.Text.RegularExpressions.Regex.Replace(input, "[^0-9a-zA-Z\\._]", "-");
            return result;
        }
        private string ToSeoFriendly(string title, int maxLength)
        {
            // Words are runs of \w characters in the lower-cased title. Each word that fits is
            // added with a trailing hyphen, and the last hyphen is trimmed, so the result never
            // exceeds maxLength. Example with maxLength 11: "Hello World Foo" gives "hello-", then
            // "hello-world-" since 6+5 ≤ 11, then "foo" fails 12+3 ≤ 11, leaving "hello-world".
            var match = System.Text.RegularExpressions.Regex.Match(title.ToLower(), "[\\w]+");
            var result = new System.Text.StringBuilder("");
            bool maxLengthHit = false;
            while (match.Success && !maxLengthHit)
            {
                if (result.Length + match.Value.Length <= maxLength)
                {
                    result.Append(match.Value + "-");
                }
                else
                {
                    maxLengthHit = true;
                    // Handle a situation where there is only one word and it's greater than the max length.
                    if (result.Length == 0) result.Append(match.Value.Substring(0, maxLength));
                }
                match = match.NextMatch();
            }
            // Remove trailing '-'
            if (result.Length > 0 && result[result.Length - 1] == '-') result.Remove(result.Length - 1, 1);
            return result.ToString();
        }
        #endregion

        #region USER SESSION INFO
        /// <summary>
        /// Session-backed account table; it is null when no one has signed in during this session.
        /// </summary>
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


        #endregion
    }
}
