/*
 * Handles the administrator sign-in form. The click handler validates the typed email and
 * password, hashes the password and asks BLAdminUser.AdminLogin for a matching account. A returned
 * row is copied into a PLAdminUser, stored in session and followed by a redirect. Any failure
 * shows one message in lblMessage and makes it visible.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using B2BBizLayer.Classes;
using Utilities.String;
using System.Text.RegularExpressions;

namespace WebAdministrator.Anonymous
{
    public partial class Login : System.Web.UI.Page
    {
        /// <summary>
        /// Both objects are created fresh on each login click.
        /// </summary>
        private BLAdminUser bladminUser = null;
        private B2BPropLayer.Classes.PLAdminUser pladminUser = null;


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
            }
        }

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            bladminUser = new BLAdminUser();
            pladminUser = new B2BPropLayer.Classes.PLAdminUser();

            string feedBackMessage = string.Empty;
            // IsValidInputs returns its reason through the out parameter, which is shown only when
            // the check fails.
            if (IsValidInputs(out feedBackMessage))
            {
                //Login Logic HERE based on user entered information !
                pladminUser.Email_Id= txtAccountName.Text;
                // Only the hash of the typed password goes to AdminLogin, so stored values must be
                // hashes made the same way.
                pladminUser.hashedPassword = StringManipulation.GetMD5HashData(txtAccountPwd.Text);
                DataSet ds = bladminUser.AdminLogin(pladminUser.RandomId,
                                                    pladminUser.Email_Id,
                                                    pladminUser.hashedPassword);

                // A missing table and an empty table give the same message, which does not say
                // whether the email or the password was wrong.
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        //Account is Loggedin using provided information ! 
                        pladminUser.User_Id = ConvertToInteger(ds.Tables[0].Rows[0]["Id"].ToString());
                        pladminUser.Email_Id = ds.Tables[0].Rows[0]["Email_Id"].ToString();
                        pladminUser.First_Name = ds.Tables[0].Rows[0]["First_Name"].ToString();
                        pladminUser.Last_Name = ds.Tables[0].Rows[0]["Last_Name"].ToString();
                        // "True" or "False" from the row becomes a flag; any other text becomes
                        // false.
                        pladminUser.IsActive = ConvertToBoolean(ds.Tables[0].Rows[0]["IsActive"].ToString());
                        pladminUser.IsAnonymous = ConvertToBoolean(ds.Tables[0].Rows[0]["IsAnonymous"].ToString());
                        pladminUser.RandomId = ds.Tables[0].Rows[0]["RandomId"].ToString();

                        SetSession(pladminUser);
                    }
                    else
                    {
                        lblMessage.InnerHtml = "Please enter valid email id & password.";
                        lblMessage.Style.Add("display", "block");
                    }
                }
                else
                {
                    lblMessage.InnerHtml = "Please enter valid email id & password.";
                    lblMessage.Style.Add("display", "block");
                }
            }
            else
            {
                //Show Validation Message 
                lblMessage.InnerHtml = feedBackMessage;
               
                lblMessage.Style.Add("display", "block");
            }
        }

        /// <summary>
        /// bool.TryParse ignores case, so "TRUE" gives true, while "1", empty or null give false.
        /// </summary>
        private bool ConvertToBoolean(string _strValue)
        {
            bool returnVal = false;
            bool.TryParse(_strValue, out returnVal);

            return returnVal;
        }

        /// <summary>
        /// Non-numeric, empty or out-of-range text gives 0.
        /// </summary>
        private int ConvertToInteger(string _strValue)
        {
            int returnVal = 0;
            int.TryParse(_strValue, out returnVal);

            return returnVal;
        }

        /// <summary>
        /// Stores the account under the AdminLoginDetails session key before redirecting.
        /// </summary>
        private void SetSession(B2BPropLayer.Classes.PLAdminUser pladminUser)
        {
            Session["AdminLoginDetails"] = pladminUser;
            string ReturnUrl = Request.QueryString["ReturnUrl"];
            // ReturnUrl is kept only when it is a well-formed relative URL that does not start
            // with "//" or "/\" and contains no backslash. So "/a/b.aspx" is followed, while
            // "//host/page" or a missing value falls back to the dashboard.
            if (ReturnUrl == null || !Uri.IsWellFormedUriString(ReturnUrl, UriKind.Relative) || ReturnUrl.StartsWith("//") || ReturnUrl.StartsWith("/\\") || ReturnUrl.Contains("\\")) ReturnUrl = "/WebAdministrator/Authenticated/Dashboard.aspx";
            Response.Redirect(ReturnUrl);
        }

        /// <summary>
        /// Each failed check overwrites strOutput, so with both boxes empty the password message is
        /// the one shown.
        /// </summary>
        private bool IsValidInputs(out string strOutput)
        {
            bool valid = true;
            strOutput = string.Empty;

            if (!(txtAccountName.Text.Length > 0))
            {
                strOutput = "* Email is required.";
                valid = false;
            }
            else
            {
                //Lets validate now the email id format !!!
                if (!ValidEmailFormat(txtAccountName.Text))
                {
                    strOutput = "* Invalid email format.";
                    valid = false;
                }
            }

            if (!(txtAccountPwd.Text.Length > 0))
            {
                strOutput = "* Password is required.";
                valid = false;
            }

            return valid;
        }

        private bool ValidEmailFormat(string p)
        {
            Regex rgx =
                new Regex(@"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*");
            return rgx.IsMatch(p);
        }
    }
}
