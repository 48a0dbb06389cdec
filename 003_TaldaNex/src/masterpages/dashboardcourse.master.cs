/*
 * Master page for course dashboard pages that fills a header login/profile area and a left-menu
 * profile card. On the first load it points the form back at the requested URL and prefills the
 * sign-in email from the Login cookie. It then binds the header and the left menu, and restores
 * the search-type radio from Session["SearchKeyword"]. Both bind methods read the logged account
 * from session and, when a userid is in the query string, show that user instead. Pictures come
 * from /Upload/{email}/profileimages when that folder exists on disk, otherwise
 * /img/profileimage.jpg.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using BLWelbefen.classes;
using System.IO;
using ZennoRio.classes;
using System.Web.Services;

namespace TaldaNex.masterpages
{
    public partial class dashboardcourse : System.Web.UI.MasterPage
    {
        #region Class Members
        userprofile objuserprofile=new userprofile();
        /// <summary>
        /// Supplies profile rows for users other than the logged-in one.
        /// </summary>
        BLUsers objblusers = new BLUsers();
        #endregion

        #region Events

        /// <summary>
        /// Page_Load event of a webpage
        /// Bind search and top login boxes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // RawUrl holds the path and query string as requested, so postbacks from the
                // master's form return to that same address.
                form1.Action = Request.RawUrl;
                RembermeCookieBind();
                BindTopLoginBox();
                // Runs after BindTopLoginBox and overwrites imglocate's text. When the userid
                // belongs to someone else, the left menu's name for that user is what shows.
                BindLeftMenu();

                if (Session["SearchKeyword"] != null)
                {
                    // Index 1 of the stored list is the search type. "course" and "profile" check
                    // the matching radio and any other value leaves both unchecked; with no
                    // session entry the course radio is checked.
                    List<string> finalObj = (Session["SearchKeyword"]) as List<string>;
                    string type = finalObj[1];
                    if (type == "course")
                        rd_course.Checked = true;
                    else if (type == "profile")
                        rd_profile.Checked = true;
                }
                else
                    rd_course.Checked = true;
            }

        }
      
        #endregion

        #region Methods

        /// <summary>
        /// BindLeftMenu
        /// Bind profile image, name and profile link
        /// of the left menu.
        /// </summary>
        private void BindLeftMenu()
        {
            if (Request.QueryString["userid"] != null)
            {
                // Convert.ToInt32 throws for a non-numeric userid. Zero or negative values fall
                // through and leave the left menu at its markup defaults.
                int user_id = Convert.ToInt32(Request.QueryString["userid"].ToString());
                if (user_id > 0)
                {
                    // Viewing one's own page uses the session account and skips the database
                    // lookup.
                    if (user_id == LoggedAccount.User_Id)
                    {
                        imglocate.InnerText = LoggedAccount.FirstName + " " + LoggedAccount.LastName;
                        if (Directory.Exists(Server.MapPath("/Upload/" + LoggedAccount.Email + "/profileimages")))
                        {
                            imguser.ImageUrl = "/Upload/" + LoggedAccount.Email + "/profileimages/" + LoggedAccount.ProfileImage;
                            // Profile links take the form /perfil/{first}-{last}/{id}; first name
                            // "First Name", last "Last", id 42 gives /perfil/first-name-last/42.
                            imglocateprofile.HRef = "/perfil/" + RebuildUrl(LoggedAccount.FirstName, 100) + "-" + RebuildUrl(LoggedAccount.LastName, 100) + "/" + LoggedAccount.User_Id;
                        }
                        else
                        {
                            imguser.ImageUrl = "/img/profileimage.jpg";
                            imglocateprofile.HRef = "/perfil/" + RebuildUrl(LoggedAccount.FirstName, 100) + "-" + RebuildUrl(LoggedAccount.LastName, 100) + "/" + LoggedAccount.User_Id;
                        }
                    }
                    else
                    {
                        // With no rows for that user, nothing in the left menu is changed.
                        DataSet ds = objblusers.getprofileinformation(user_id);

                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            string emailid = ds.Tables[0].Rows[0]["Email"].ToString();
                            string strprofileimage = ds.Tables[0].Rows[0]["ProfilePhoto"].ToString();
                            string first_name = ds.Tables[0].Rows[0]["FirstName"].ToString();
                            string last_name = ds.Tables[0].Rows[0]["LastName"].ToString();
                            imglocate.InnerText = first_name + " " + last_name;
                            // With a photo name set but no upload folder on disk, neither the
                            // image nor the profile link is assigned.
                            if (strprofileimage != "")
                            {
                                if (Directory.Exists(Server.MapPath("/Upload/" + emailid + "/profileimages")))
                                {
                                    imguser.ImageUrl = "/Upload/" + emailid + "/profileimages/" + strprofileimage;
                                   
                                    imglocateprofile.HRef = "/perfil/" + RebuildUrl(first_name, 100) + "-" + RebuildUrl(last_name, 100) + "/" + user_id;
                                }
                            }
                            else
                            {
                                imguser.ImageUrl = "/img/profileimage.jpg";
                                imglocateprofile.HRef = "/perfil/" + RebuildUrl(first_name, 100) + "-" + RebuildUrl(last_name, 100) + "/" + user_id;
                            }
                        }
                    }
                }
            }
            else 
            {
                imglocate.InnerText = LoggedAccount.FirstName + " " + LoggedAccount.LastName;
                // Without a userid, the uploaded picture is used only when both the folder exists
                // and the image name is non-empty.
                if (Directory.Exists(Server.MapPath("/Upload/" + LoggedAccount.Email + "/profileimages")) && !string.IsNullOrEmpty(LoggedAccount.ProfileImage))
                {
                    imguser.ImageUrl = "/Upload/" + LoggedAccount.Email + "/profileimages/" + LoggedAccount.ProfileImage;
                    imglocateprofile.HRef = "/perfil/" + RebuildUrl(LoggedAccount.FirstName, 100) + "-" + RebuildUrl(LoggedAccount.LastName, 100) + "/" + LoggedAccount.User_Id;
                }
                else
                {
                    imguser.ImageUrl = "/img/profileimage.jpg";
                    imglocateprofile.HRef = "/perfil/" + RebuildUrl(LoggedAccount.FirstName, 100) + "-" + RebuildUrl(LoggedAccount.LastName, 100) + "/" + LoggedAccount.User_Id;
                }
            }
            
        }


        #region Bind Top Login Box
        /// <summary>
        /// Code to bind top login box
        /// if user is logged in.
        /// </summary>
        private void BindTopLoginBox()
        {
            // The header treats any positive User_Id as signed in. It then hides the login box and
            // points the logo at /panel/aprendo.
            if (LoggedAccount.User_Id > 0)
            {
                imglocate.InnerText = LoggedAccount.FirstName + " " + LoggedAccount.LastName;
                imglocate.HRef = "/perfil/" + RebuildUrl(LoggedAccount.FirstName, 100) + "-" + RebuildUrl(LoggedAccount.LastName, 100) + "/" + LoggedAccount.User_Id;
                aViewProfile.HRef = "/perfil/" + RebuildUrl(LoggedAccount.FirstName, 100) + "-" + RebuildUrl(LoggedAccount.LastName, 100) + "/" + LoggedAccount.User_Id;
                toploginbox.Style.Add("display", "none");
                imgLogo_Clck.Attributes["href"] = "/panel/aprendo";
                // A userid changes only aViewProfile, and only when it belongs to someone else who
                // has a profile row.
                if (Request.QueryString["userid"] != null)
                {
                    int user_id = Convert.ToInt32(Request.QueryString["userid"].ToString());
                    if (user_id > 0)
                    {
                        if (user_id == LoggedAccount.User_Id)
                        {
                            imglocate.InnerText = LoggedAccount.FirstName + " " + LoggedAccount.LastName;
                            aViewProfile.HRef = "/perfil/" + RebuildUrl(LoggedAccount.FirstName, 100) + "-" + RebuildUrl(LoggedAccount.LastName, 100) + "/" + LoggedAccount.User_Id;
                            imglocate.HRef = "/perfil/" + RebuildUrl(LoggedAccount.FirstName, 100) + "-" + RebuildUrl(LoggedAccount.LastName, 100) + "/" + LoggedAccount.User_Id;
                        }
                        else
                        {
                            DataSet ds = objblusers.getprofileinformation(user_id);
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                string first_name = ds.Tables[0].Rows[0]["FirstName"].ToString();
                                string last_name = ds.Tables[0].Rows[0]["LastName"].ToString();
                                aViewProfile.HRef = "/profile/" + RebuildUrl(first_name, 100) + "-" + RebuildUrl(last_name, 100) + "/" + user_id;
                            }
                        }
                    }
                }
                if (!string.IsNullOrEmpty(LoggedAccount.ProfileImage))
                {
                    if (Directory.Exists(Server.MapPath("/Upload/" + LoggedAccount.Email + "/profileimages")))
                    {
                        // "~/" is app-relative and is resolved by the Image control at render,
                        // unlike the root-relative paths used elsewhere.
                        imgProfilepic.ImageUrl = "~/Upload/" + LoggedAccount.Email + "/profileimages/" + LoggedAccount.ProfileImage;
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
                // Anonymous visitors get the login box and no profile block, and the logo goes to
                // the site root.
                toploginbox.Style.Add("display", "block");
                topprofile.Style.Add("display", "none");
                imgLogo_Clck.Attributes["href"] = "/";
            }
        }



        #endregion

        #region PL property
        /// <summary>
        /// Never null: with no session entry it returns a new, unstored LoggedUserAccount, so
        /// callers test User_Id instead of testing for null.
        /// </summary>
        private LoggedUserAccount LoggedAccount
        {
            get
            {
                if (Session["LoggedUserAccount"] != null)
                {
                    return (LoggedUserAccount)Session["LoggedUserAccount"];
                }
                return new LoggedUserAccount();
            }
            set
            {
                Session["LoggedUserAccount"] = value;
            }
        }
        #endregion

        /// <summary>
        /// Sign out link button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lnkbtnSignOut_Click(object sender, EventArgs e)
        {
            if (LoggedAccount.User_Id > 0)
            {
                // Stores a fresh LoggedUserAccount instead of removing the key, so later reads
                // through LoggedAccount see that empty account. When nobody is signed in, the
                // click does nothing.
                Session["LoggedUserAccount"] = new LoggedUserAccount();
                Response.Redirect("/cursos");
                
            }
        }

        // The sign-in box signs in with its own fields, as /login does.
        protected void btnTopSignIn_Click(object sender, EventArgs e)
        {
            // The email is trimmed but the password is passed as typed; whatever SignIn returns is
            // shown in the error label.
            lbl_toploginerror.Text = login.SignIn(txt_siginemail.Value.Trim(), txt_siginpwd.Text, txt_siginCheckbox.Checked);
        }
        #region Rebuild URL method
        /// <summary>
        /// Rebuild course title 
        /// replacing special characters with empty string
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public string RebuildUrl(string title, int maxLength)
        {
            // The same slug rules as RebuildUrl on the forum page. A single word longer than
            // maxLength is cut to its first maxLength characters, so a 120-letter name with
            // maxLength 100 keeps 100 letters.
            Match match = Regex.Match(title.ToLower(), @"[\w]+");

            StringBuilder target = new StringBuilder("");
            bool reachedMaxLength = false;
            while (match.Success && !reachedMaxLength)
            {
                if (target.Length + match.Value.Length <= maxLength)
                {
                    target.Append(match.Value + "-");
                }
                else
                {
                    reachedMaxLength = true;
                    // If target is empty and the first word is longer than the maximum length,
                    // Cuts the first word
                    if (target.Length == 0)
                        target.Append(match.Value.Substring(0, maxLength));
                }
                match = match.NextMatch();
            }
            // If the last character is a '-', remove it
            if (target.Length > 0 && target[target.Length - 1] == '-')
                target.Remove(target.Length - 1, 1);

            return target.ToString();
        }
        #endregion

        #region RembermeCookieBind Method

       

        /// <summary>
        /// A Login cookie means remember-me was chosen: its first value fills the header email box
        /// and ticks the checkbox, and the password box stays empty.
        /// </summary>
        public void RembermeCookieBind()
        {
            var LoginCookies = Request.Cookies["Login"];
            if (LoginCookies != null)
            {
                // Values[0] is the first value in the cookie's collection, whatever its key.
                txt_siginemail.Value = LoginCookies.Values[0];
                txt_siginCheckbox.Checked = true;
            }
        }

        #endregion

        #endregion

    }
}
