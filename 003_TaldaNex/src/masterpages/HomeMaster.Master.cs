/*
 * Master page code shared by the public pages. It keeps posted forms on extension-less URLs,
 * restores the remembered sign-in email, preselects the search type, and switches the header
 * between a sign-in box and the signed-in user's profile links. Page_Load does the first-request
 * setup and then runs BindTopLoginBox on every request. The user comes from the LoggedUserAccount
 * session entry: signing out replaces that entry, and signing in is handed to login.SignIn.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLWelbefen.classes;
using System.Text;
using System.Text.RegularExpressions;

namespace TaldaNex.MasterPages
{
    public partial class HomeMaster : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Any raw URL containing ".aspx" is sent to /404, so pages are reached only by
                // their rewritten paths. Otherwise the form posts back to the same raw URL.
                if (!Request.RawUrl.Contains(".aspx"))
                    form1.Action = Request.RawUrl;
                else
                {
                    Response.Redirect("/404", true);
                }
                RembermeCookieBind();

                // The session search list holds the type at index 1. "course" or "profile" checks
                // the matching radio, other types leave both unchecked, and having no list
                // defaults to course.
                if (Session["SearchKeyword"] != null)
                {
                    List<string> searchlist = Session["SearchKeyword"] as List<string>;
                    string type = searchlist[1];
                    if (type == "course")
                        rd_course.Checked = true;
                    else if (type == "profile")
                        rd_profile.Checked = true;
                }
                else
                    rd_course.Checked = true;
            }
            // This runs on postbacks too, and before any click handler, so it reflects the session
            // as it was when the request arrived.
            BindTopLoginBox();
        }

        private void BindTopLoginBox()
        {
            if (LoggedAccount.User_Id > 0)
            {
                toploginbox.Style.Add("display", "none");
                show_chat.Style.Add("display", "");
                imgLogo_Clck.Attributes["href"] = "/panel/aprendo";
                // Both profile links use /perfil/{first}-{last}/{id}. For example, "Ana María"
                // "López" with id 42 gives /perfil/ana-maría-lópez/42.
                a3.HRef = "/perfil/" + RebuildUrl(LoggedAccount.FirstName, 100) + "-" + RebuildUrl(LoggedAccount.LastName, 100)
                    + "/" + LoggedAccount.User_Id + "";
                aViewProfile.HRef = "/perfil/" + RebuildUrl(LoggedAccount.FirstName, 100) + "-" + RebuildUrl(LoggedAccount.LastName, 100)
                    + "/" + LoggedAccount.User_Id + "";
                if (!string.IsNullOrEmpty(LoggedAccount.ProfileImage))
                {
                    // Only the user's profileimages folder is checked for existence, not the image
                    // file itself.
                    if (System.IO.Directory.Exists(Server.MapPath("/Upload/" + LoggedAccount.Email + "/profileimages")))
                    {
                        imgProfilepic.ImageUrl = "~/Upload/" + LoggedAccount.Email + "/profileimages/" + LoggedAccount.ProfileImage + "";
                    }
                    else
                    {
                        imgProfilepic.ImageUrl = "/img/profileimage.jpg";
                    }
                }
                else
                {
                    imgProfilepic.ImageUrl = "/img/profileimage.jpg";
                }
            }
            else
            {
                toploginbox.Style.Add("display", "block");
                topprofile.Style.Add("display", "none");
                show_chat.Style.Add("display", "none");
                imgLogo_Clck.Attributes["href"] = "/";
            }
        }

        private ZennoRio.classes.LoggedUserAccount LoggedAccount
        {
            get
            {
                if (Session["LoggedUserAccount"] != null)
                {
                    return (ZennoRio.classes.LoggedUserAccount)Session["LoggedUserAccount"];
                }
                else
                    return new ZennoRio.classes.LoggedUserAccount();
            }
            set
            {
                Session["LoggedUserAccount"] = value;
            }
        }

        protected void lnkbtnSignOut_Click(object sender, EventArgs e)
        {
            if (LoggedAccount.User_Id > 0)
            {
                // A fresh account object replaces the session entry instead of removing it, and
                // the redirect then ends this request.
                Session["LoggedUserAccount"] = new ZennoRio.classes.LoggedUserAccount();
                Response.Redirect("/cursos");
            }
        }

        // The sign-in box signs in with its own fields, as /login does.
        protected void btnTopSignIn_Click(object sender, EventArgs e)
        {
            // The email is trimmed and the password is passed as typed. The returned string
            // becomes the label text.
            lbl_toploginerror.Text = login.SignIn(txt_siginemail.Value.Trim(), txt_siginpwd.Text, txt_siginCheckbox.Checked);
        }

        /// <summary>
        /// Each name part gets its own 100-character limit, using the same hyphen-joined word rules
        /// as the other pages.
        /// </summary>
        public string RebuildUrl(string title, int maxLength)
        {
            Match m = Regex.Match(title.ToLower(), @"[\w]+");
            StringBuilder str = new StringBuilder("");

            bool isOver = false;
            while (m.Success && !isOver)
            {
                if ((str.Length + m.Value.Length) <= maxLength)
                {
                    str.Append(m.Value + "-");
                }
                else
                {
                    isOver = true;
                    if (str.Length == 0) str.Append(m.Value.Substring(0, maxLength));
                }
                m = m.NextMatch();
            }
            if (str.Length > 0 && str[str.Length - 1] == '-') str.Remove(str.Length - 1, 1);

            return str.ToString();
        }

        public void RembermeCookieBind()
        {
            // The Login cookie's first value is taken as the email, and the remember box is
            // ticked. Without the cookie, both fields keep their current values.
            HttpCookie aCookie = Request.Cookies["Login"];
            if (aCookie != null)
            {
                txt_siginemail.Value = aCookie.Values[0];
                txt_siginCheckbox.Checked = true;
            }
        }
    }
}
