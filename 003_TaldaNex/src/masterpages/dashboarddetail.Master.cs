/*
 * Master page for dashboard pages. It keeps the form posting back to the friendly URL, restores
 * the search-type selection and fills the header's login area from the signed-in user in the
 * session. RebuildUrl turns first and last names into URL slugs for the profile link, and sign-out
 * replaces the session account with an empty one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZennoRio.classes;
using BLWelbefen.classes;
using BLWelbefen;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.Net.Mail;
using ZennoRio;
using System.Xml.XPath;
using System.Security.Cryptography;

namespace TaldaNex.masterpages
{
    public partial class dashboarddetail : System.Web.UI.MasterPage
    {
        #region "public variables"

        #endregion

        #region "public methods"
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                // On the first GET the form posts back to the requested friendly URL; a raw URL
                // containing '.aspx' is sent to /404 and the request ends.
                if (!this.Request.RawUrl.Contains(".aspx")) form1.Action = this.Request.RawUrl;
                else
                {
                    this.Response.Redirect("/404",true);
                }
                // The SearchKeyword list carries the search type at index 1. 'course' or 'profile'
                // checks the matching radio, any other value leaves both unchecked, and with no
                // list the course radio is checked by default.
                if (this.Session["SearchKeyword"] != null)
                {
                    List<string> list = this.Session["SearchKeyword"] as List<string>;
                    string word = list[1];
                    if (word == "course") rd_course.Checked = true;
                    else if (word == "profile") rd_profile.Checked = true;
                }
                else rd_course.Checked = true;
            }
            // Runs on every request, not only the first GET, so the header follows the session
            // user.
            BindTopLoginBox();
        }
        private void BindTopLoginBox()
        {
            if (LoggedAccount.User_Id > 0)
            {
                imgLogo_Clck.Attributes["href"] = "/panel/aprendo";
                // The profile link is /perfil/{first}-{last}/{id} with each name slugged by
                // RebuildUrl. For example, first name 'Ab Cd', last name 'Ef' and id 42 give
                // /perfil/ab-cd-ef/42.
                a3.HRef = "/perfil/" + RebuildUrl(LoggedAccount.FirstName, 100) + "-" + RebuildUrl(LoggedAccount.LastName, 100) + @"/" + LoggedAccount.User_Id;
                // The profile image path is ~/Upload/{Email}/profileimages/{ProfileImage}, with a
                // default image when none is set.
                if (!string.IsNullOrEmpty(LoggedAccount.ProfileImage)) imgProfilepic.ImageUrl = "~/Upload/" + LoggedAccount.Email + "/profileimages/" + LoggedAccount.ProfileImage; else imgProfilepic.ImageUrl = "/img/profileimage.jpg";

            }
            else
            {
                // With no signed-in user, the profile area is hidden and the logo points to the
                // site root.
                topprofile.Style.Add("display", "none");
                imgLogo_Clck.Attributes["href"] = "/";
            }
        }

        private LoggedUserAccount LoggedAccount
        {
            get
            {
                if (this.Session["LoggedUserAccount"] != null)
                {
                    LoggedUserAccount loggedUserAccount = (LoggedUserAccount)this.Session["LoggedUserAccount"];
                    return loggedUserAccount;
                }
                else
                    return new LoggedUserAccount();
            }
            set
            {
                this.Session["LoggedUserAccount"] = value;
            }
        }
        protected void lnkbtnSignOut_Click(object sender, EventArgs e)
        {
            if (LoggedAccount.User_Id > 0)
            {
                // Signs out by replacing the session account with an empty one instead of removing
                // the key, then redirects to /cursos; when no one is signed in, the click does
                // nothing.
                this.Session["LoggedUserAccount"] = new LoggedUserAccount();
                this.Response.Redirect("/cursos");
            }
        }
        //change to rechercer paginition
        public string RebuildUrl(string title, int maxLength)
        {

            // Lower-cases the text and joins its word runs with dashes up to maxLength, so 'Ab Cd'
            // with 100 gives 'ab-cd'; a first word longer than maxLength is cut to maxLength.
            Match m = System.Text.RegularExpressions.Regex.Match(title.ToLower(), "[\\w]+");

            System.Text.StringBuilder newTitle = new System.Text.StringBuilder("");

            bool exit = false;

            while (m.Success && !exit)
            {
                if (newTitle.Length + m.Value.Length <= maxLength)
                {

                    newTitle.Append(m.Value + "-");

                }

                else
                {

                    exit = true;

                    if (newTitle.Length == 0)

                        newTitle.Append(m.Value.Substring(0, maxLength));

                }
                //Continue looping to the next found value
                m = m.NextMatch();

            }

            //We might have a trailing dash deal with it here

            if (newTitle.Length > 0 && newTitle[newTitle.Length - 1] == '-')

                newTitle.Remove(newTitle.Length - 1, 1);

            return newTitle.ToString();

        }// Rebuild Url
        public void RembermeCookieBind()
        {
            // When the 'Login' cookie exists, its first value prefills the sign-in email and the
            // remember box is ticked.
            HttpCookie cookie = Request.Cookies["Login"];
            if (cookie != null)
            {
                txt_siginemail.Value = cookie.Values[0].ToString();
                txt_siginCheckbox.Checked = true;
            }
           
        }
          
        #endregion
    }
}
