/*
 * Lets a user set a new password from a token link. Without a token the visitor is sent to /login.
 * On first load, GetForgotUser_Id decides whether the reset form or the expired notice shows. The
 * submit handler looks the token up again from the query string rather than trusting
 * hdnUserIdValue, then stores the hashed password with UpdateUserPwd.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLWelbefen.classes;
using ZennoRio.classes;
using System.Data;
using System.Net.Configuration;

namespace TaldaNex.settings
{
    public partial class ResetPassword : System.Web.UI.Page
    {
        String hdfntokenvalue = String.Empty;
        /// <summary>
        /// Stays 0 unless the token lookup returns a row, which is what selects the expired notice.
        /// </summary>
        int UserId = 0;

        BLUsers usersBLObj = new BLUsers();
        PLUsers usersPLObj = new PLUsers();
        

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "Restablecer contraseña - Welbefen";
            if (IsPageRequestValid())
            {
                if (!IsPostBack)
                {
                    hdfntokenvalue = Request.QueryString["token"];                   
                    checkexpiredornot(hdfntokenvalue);
                }
            }
        }

        public void checkexpiredornot(string hdfntokenvalue)
        {
            usersBLObj = new BLUsers();
      
            DataSet dsuser = usersBLObj.GetForgotUser_Id(hdfntokenvalue);
            if (dsuser.Tables[0].Rows.Count > 0)
                UserId = Convert.ToInt32(dsuser.Tables[0].Rows[0]["User_Id"]);
            if (UserId > 0)
            {
                divresetpasswd.Style.Add("display", "block");
                hdnUserIdValue.Value = Convert.ToInt32(UserId).ToString();
                divlinkexpired.Style.Add("display", "none");
            }
            else
            {
                divlinkexpired.Style.Add("display", "block");
                hdnUserIdValue.Value = null;
                divresetpasswd.Style.Add("display", "none");
            }
            // Runs after both branches, so the hidden field ends as the user id, or "0" when the
            // link has expired.
            hdnUserIdValue.Value = UserId.ToString();
        }

        protected void btnResetpass_Click(object sender, EventArgs e)
        {
            StringCryptography objCryptography = new StringCryptography();
            string ResetUserPwd = txt_restpasswrd.Text.Trim();
            BLUsers objUsers = new BLUsers();
            PLUsers userhprop = new PLUsers();
            int tokenUserId = 0;
            // Checking the token again here means a token that stopped resolving after the form
            // was shown is still refused.
            DataSet dsuser = objUsers.GetForgotUser_Id(Request.QueryString["token"]);
            if (dsuser.Tables[0].Rows.Count > 0)
                tokenUserId = Convert.ToInt32(dsuser.Tables[0].Rows[0]["User_Id"]);
            if (tokenUserId <= 0)
            {
                divlinkexpired.Style.Add("display", "block");
                hdnUserIdValue.Value = null;
                divresetpasswd.Style.Add("display", "none");
                return;
            }
            hdnUserIdValue.Value = tokenUserId.ToString();
            userhprop.UserId = tokenUserId;
            // The same GetMD5HashData call that SignIn uses before comparing credentials.
            userhprop.Password = objCryptography.GetMD5HashData(ResetUserPwd.Trim());
            userhprop.ModifiedDate = System.DateTime.Now;
            int result = objUsers.UpdateUserPwd(userhprop);
            if (result > 0)
            {
                divsuccesupdated.Style.Add("display", "block");
                // hdnMinHeight must hold a number; for example "430" gives the success panel a
                // min-height of 400px.
                divsuccesupdated.Style.Add("min-height", (int.Parse(hdnMinHeight.Value) - 30).ToString() + "px");
                divresetpasswd.Style.Add("display", "none");
            }
        }
        /// <summary>
        /// Only checks that a token is present; whether it resolves to a user is decided later.
        /// </summary>
        private bool IsPageRequestValid()
        {
            if (Request.QueryString["token"] != null)
            {
                return true;
            }
            else
            {
                Response.Redirect("/login", true);
                return false;
            }
        }
    }
}
