/*
 * Serves the page where a signed-in user edits their profile and replaces their profile photo.
 * Page_Load sends visitors with no signed-in account to /login; on the first GET it calls
 * BindUserProfile, which fills the form from the database and stores the numeric user id in
 * Session["User"]. On postback, both button handlers copy the form into objuserprofile through
 * assignvaluestoproperties, which reads that session id, and then save through objblusers. Each
 * change is also written to the LoggedUserAccount held in session, which the page later reads back
 * to build profile links and to set the master page's avatar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

using ZennoRio.classes;
using System.Data.SqlClient;
using System.IO;

namespace TaldaNex.settings
{
    public partial class profileedit : System.Web.UI.Page
    {
        /// <summary>
        /// A new page instance is created for each request, so values placed here during
        /// BindUserProfile are gone on postback; the handlers rebuild it from the form.
        /// </summary>
        userprofile objuserprofile = new userprofile();

        BLWelbefen.classes.BLUsers objblusers = new BLWelbefen.classes.BLUsers();
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "Editar perfil - Welbefen";
            if (IsPageValidRequest())
            {
                // Filling the controls only on the first request keeps the posted values intact
                // when a button handler runs.
                if (!IsPostBack)
                {

                    hdnemail.Value = LoggedAccount.Email;
                    hdnuserid.Value = LoggedAccount.User_Id.ToString();
                    //Bind Profile Of User

                    BindUserProfile(LoggedAccount.Email);
                }
            }
        }



        /// <summary>
        /// Passes only when the session account's User_Id is above zero; with no account in session
        /// the getter returns a fresh LoggedUserAccount, whose id decides the outcome.
        /// </summary>
        private bool IsPageValidRequest()
        {
            if (LoggedAccount.User_Id > 0)
            {
                return true;
            }
            else
            {
                // Passing true ends the response, so in normal flow the return below is not
                // reached.
                Response.Redirect("/login", true);
                return false;
            }
        }



        /// <summary>
        /// Saves the form, then mirrors the names and email into the session account so links built
        /// from it match the new values before the form is reloaded.
        /// </summary>
        protected void btnsave_Click(object sender, EventArgs e)
        {
            assignvaluestoproperties();
            objblusers.UpdateProfileTable(objuserprofile);
            lblsucessmessage.Text = "Cambios Guardados Exitosamente";
            LoggedUserAccount account = LoggedAccount;
            account.FirstName = objuserprofile.userFirstName;
            account.LastName = objuserprofile.userLastName;
            account.Email = objuserprofile.userEmailaddress;

            // A blank social field leaves the session's previous value in place, so clearing it on
            // the form does not clear it in session here.
            if (objuserprofile.facebookurl != "")
            {
                account.Facebook = objuserprofile.facebookurl;
            }
            if (objuserprofile.Twitterurl != "")
            {
                account.Twitter = objuserprofile.Twitterurl;
            }
            if (objuserprofile.Linkedinurl != "")
            {
                account.LinkedIn = objuserprofile.Linkedinurl;
            }
            // Assigning back stores the updated account under the session key used by the
            // LoggedAccount getter.
            LoggedAccount = account;

            // Reloads with the email just saved, so the lookup uses the new address.
            BindUserProfile(LoggedAccount.Email);
        }


        /// <summary>
        /// Keeps only the newest upload in a folder named after the email shown on the form: any
        /// files already there are deleted before the new one is saved, and the saved file name is
        /// then stored in the database and the session.
        /// </summary>
        protected void btnchangeimage_Click(object sender, EventArgs e)
        {
            assignvaluestoproperties();
            objuserprofile.ProfilePicture = ProfilePicture;
            HttpPostedFile myFile = objuserprofile.ProfilePicture.PostedFile;

            int nFileLen = myFile.ContentLength;

            string sFileName = Path.GetFileName(myFile.FileName);

            // For "foto.JPG" both calls return ".JPG", which IsImageExtension compares
            // case-insensitively.
            string sFileExtension = Path.GetExtension(Path.GetExtension(sFileName));

            string emailaddress = txtemail.Text;

            string sPath = "/Upload/" + emailaddress + "/profileimages";
            // When no file was chosen, the file name is empty and the method ends without touching
            // the folder or the database.
            if (sFileName != "" && IsImageExtension(sFileExtension))
            {
                if (System.IO.Directory.Exists(Server.MapPath(sPath)))
                {
                    DirectoryInfo d = new DirectoryInfo(Server.MapPath(sPath));
                    FileInfo[] Files = d.GetFiles();

                    foreach (FileInfo file in Files)
                    {
                        file.Delete();
                    }
                    string saveLocation = HttpContext.Current.Server.MapPath
                                                      ("/Upload/" + emailaddress + "/profileimages/" + sFileName);
                    myFile.SaveAs(saveLocation);
                }
                else
                {
                    // The first upload for an email creates the folder; there is nothing to delete
                    // yet.
                    System.IO.Directory.CreateDirectory(Server.MapPath(sPath));
                    string saveLocation = HttpContext.Current.Server.MapPath
                                                      ("/Upload/" + emailaddress + "/profileimages/" + sFileName);
                    myFile.SaveAs(saveLocation);
                }




                objuserprofile.profilepicname = sFileName;
                objblusers.updateProfilePicture(objuserprofile);
                LoggedUserAccount account = LoggedAccount;
                account.ProfileImage = objuserprofile.profilepicname;
                LoggedAccount = account;
                profileimage.ImageUrl = "~/Upload/" + emailaddress + "/profileimages/" + sFileName;
                // The master page shows its own copy of the avatar, so it is updated here too, or
                // it would show the old image until the next load.
                Image imgProfilepic = (Image)Master.FindControl("imgProfilepic");
                imgProfilepic.ImageUrl = "~/Upload/" + emailaddress + "/profileimages/" + sFileName;
            }
        }

        /// <summary>
        /// Accepts an extension only when an installed GDI+ decoder lists it. Decoders list
        /// patterns such as "*.BMP;*.DIB;*.RLE", so ".png" becomes "*.PNG" and is matched against
        /// each trimmed, upper-cased entry. A null or empty extension returns false.
        /// </summary>
        private static bool IsImageExtension(string extension)
        {
            if (string.IsNullOrEmpty(extension)) return false;
            string pattern = "*" + extension.ToUpperInvariant();
            foreach (System.Drawing.Imaging.ImageCodecInfo codec in System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders())
            {
                foreach (string ext in codec.FilenameExtension.Split(';'))
                {
                    if (ext.Trim().ToUpperInvariant() == pattern) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Looks up the account by email, stores its numeric id in Session["User"] for later saves,
        /// and loads that id's profile row into the controls. Optional columns are copied only when
        /// non-empty, so their controls keep whatever markup default they have.
        /// </summary>
        private void BindUserProfile(string Email)
        {
            DataSet dsget = objblusers.GetUserId(Email);
            if (dsget.Tables[0].Rows.Count > 0)
            {
                // These links use the names in the session account, not the row just read, so they
                // show what LoggedAccount holds at this point.
                aViewProfile.HRef = "/perfil/" + RebuildUrl(LoggedAccount.FirstName, 100) + "-" + RebuildUrl(LoggedAccount.LastName, 100) + "/" + LoggedAccount.User_Id;

                imglocate.HRef = "/perfil/" + RebuildUrl(LoggedAccount.FirstName, 100) + "-" + RebuildUrl(LoggedAccount.LastName, 100) + "/" + LoggedAccount.User_Id;

                int userid = Convert.ToInt32(dsget.Tables[0].Rows[0]["User_Id"].ToString());
                Session["User"] = userid;
                String emailaddress = dsget.Tables[0].Rows[0]["Email"].ToString();
                DataSet dsprofile = objblusers.getprofileinformation(userid);
                if (dsprofile.Tables.Count > 0)
                {
                    if (dsprofile.Tables[0].Rows.Count > 0)
                    {
                        txtfirstname.Text = dsprofile.Tables[0].Rows[0]["FirstName"].ToString();
                        txtlastname.Text = dsprofile.Tables[0].Rows[0]["LastName"].ToString();
                        txtemail.Text = dsprofile.Tables[0].Rows[0]["Email"].ToString();
                        if (dsprofile.Tables[0].Rows[0]["Headline"].ToString() != "")
                        {
                            txttitle.Text = dsprofile.Tables[0].Rows[0]["Headline"].ToString();
                        }

                        if (dsprofile.Tables[0].Rows[0]["Description"].ToString() != "")
                        {
                            txtdesc.InnerText = dsprofile.Tables[0].Rows[0]["Description"].ToString();
                            // Tags are removed and entities decoded before counting characters.
                            // "<p>Hola &amp; adiós</p>" counts 12.
                            string sDesciption = System.Text.RegularExpressions.Regex.Replace(txtdesc.InnerText, @"<[^>]+>|", "").Trim();
                            lblwordcountlabel.Text = System.Web.HttpUtility.HtmlDecode(sDesciption).Length.ToString();
                        }
                        if (dsprofile.Tables[0].Rows[0]["Description"].ToString() == "")
                        {
                            lblwordcountlabel.Text = "0";
                        }
                        if (dsprofile.Tables[0].Rows[0]["Country"].ToString() != "")
                        {
                            // Upper-casing makes the stored country match the dropdown's item
                            // values.
                            string sCuntry = dsprofile.Tables[0].Rows[0]["Country"].ToString().ToUpper();
                            ddlcountries.Items.FindByValue(sCuntry).Selected = true;
                        }
                        if (dsprofile.Tables[0].Rows[0]["Language"].ToString() != "")
                        {
                            // Every stored language other than "Español" selects "Inglés".
                            if (dsprofile.Tables[0].Rows[0]["Language"].ToString() == "Español")
                            {
                                string sLang = "Español";
                                ddllanguage.Items.FindByValue(sLang).Selected = true;
                            }
                            else
                            {
                                string sLang = "Inglés";
                                ddllanguage.Items.FindByValue(sLang).Selected = true;
                            }
                        }

                        if (dsprofile.Tables[0].Rows[0]["FaceBookAccount"].ToString() != "")
                        {
                            txtfacebook.Text = dsprofile.Tables[0].Rows[0]["FaceBookAccount"].ToString();
                        }
                        if (dsprofile.Tables[0].Rows[0]["TwitterAccount"].ToString() != "")
                        {
                            txttwitter.Text = dsprofile.Tables[0].Rows[0]["TwitterAccount"].ToString();
                        }
                        if (dsprofile.Tables[0].Rows[0]["LinkedInAccount"].ToString() != "")
                        {
                            txtlinkedin.Text = dsprofile.Tables[0].Rows[0]["LinkedInAccount"].ToString();
                        }

                        if (dsprofile.Tables[0].Rows[0]["City"].ToString() != "")
                        {
                            txtcity.Text = dsprofile.Tables[0].Rows[0]["City"].ToString();
                        }


                        // The stored photo is shown only if the user's upload folder exists;
                        // otherwise, or when no photo is stored, the default image is used.
                        if (dsprofile.Tables[0].Rows[0]["ProfilePhoto"].ToString() != "")
                        {
                            objuserprofile.profilepicname = dsprofile.Tables[0].Rows[0]["ProfilePhoto"].ToString();
                            if (System.IO.Directory.Exists(Server.MapPath("/Upload/" + emailaddress + "/profileimages")))
                            { 
                                profileimage.ImageUrl = "~/Upload/" + emailaddress + "/profileimages/" + objuserprofile.profilepicname;
                                LoggedUserAccount account = LoggedAccount;
                                account.ProfileImage = objuserprofile.profilepicname;
                                LoggedAccount = account;
                                Image imgProfilepic = (Image)Master.FindControl("imgProfilepic");
                                imgProfilepic.ImageUrl = "~/Upload/" + emailaddress + "/profileimages/" + objuserprofile.profilepicname;
                            }
                            else
                            {
                                profileimage.ImageUrl = "../img/profileimage.jpg";
                            }
                        }
                        else
                        {
                            profileimage.ImageUrl = "../img/profileimage.jpg";
                        }
                    }
                }
            }
        }

        private void assignvaluestoproperties()
        {
            objuserprofile.userFirstName = txtfirstname.Text;
            objuserprofile.userLastName = txtlastname.Text;
            objuserprofile.userEmailaddress = txtemail.Text;
            objuserprofile.Title = txttitle.Text;

            objuserprofile.Description = txtdesc.InnerText;
            objuserprofile.Country = ddlcountries.SelectedItem.Text;
            objuserprofile.Language = ddllanguage.SelectedItem.Text;
            if (txtfacebook.Text.Contains("https://") || txtfacebook.Text.Contains("http://"))
            {
                string newurl = null;
                if (txtfacebook.Text.Contains("https://"))
                {
                    newurl = txtfacebook.Text.Replace("https://", "");
                }
                if (txtfacebook.Text.Contains("http://"))
                {
                    newurl = txtfacebook.Text.Replace("http://", "");
                }
                objuserprofile.facebookurl = newurl;
            }
            else
            {
                objuserprofile.facebookurl = txtfacebook.Text;
            }
            if (txttwitter.Text.Contains("https://") || txttwitter.Text.Contains("http://"))
            {
                string newurl = null;
                if (txttwitter.Text.Contains("https://"))
                {
                    newurl = txttwitter.Text.Replace("https://", "");
                }
                if (txttwitter.Text.Contains("http://"))
                {
                    newurl = txttwitter.Text.Replace("http://", "");
                }
                objuserprofile.Twitterurl = newurl;
            }
            else
            {
                objuserprofile.Twitterurl = txttwitter.Text;
            }
            if (txtlinkedin.Text.Contains("http://") || txtlinkedin.Text.Contains("https://"))
            {
                string newurl = null;
                if (txtlinkedin.Text.Contains("http://"))
                {
                    newurl = txtlinkedin.Text.Replace("http://", "");
                }
                if (txtlinkedin.Text.Contains("https://"))
                {
                    newurl = txtlinkedin.Text.Replace("https://", "");
                }
                objuserprofile.Linkedinurl = newurl;
            }
            else
            {
                objuserprofile.Linkedinurl = txtlinkedin.Text;
            }
            objuserprofile.city = txtcity.Text;
            objuserprofile.datemodified = DateTime.Now;
            // Depends on BindUserProfile having stored the id in session during an earlier
            // request; the save and upload handlers both need it.
            objuserprofile.PUserId = Convert.ToInt32(Session["User"].ToString());
        }
        /// <summary>
        /// Session-backed current account. Reads never return null, and writes replace the stored
        /// account.
        /// </summary>
        private LoggedUserAccount LoggedAccount
        {
            get
            {
                if (Session["LoggedUserAccount"] != null)
                {
                    return (LoggedUserAccount)Session["LoggedUserAccount"];
                }
                else return new LoggedUserAccount();
            }
            set
            {
                Session["LoggedUserAccount"] = value;
            }
        }

        /// <summary>
        /// Builds a URL slug from the lowercase runs of word characters in title, joined by
        /// hyphens, adding words while they fit within maxLength. For "José María" and 100, it
        /// appends "josé-", then "maría-" because 5 + 5 ≤ 100, and the trailing hyphen is then
        /// trimmed to give "josé-maría". The result never exceeds maxLength.
        /// </summary>
        public string RebuildUrl(string title, int maxLength)
        {
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(title.ToLower(), @"[\w]+");
            System.Text.StringBuilder sb = new System.Text.StringBuilder("");

            bool stop = false;

            while (m.Success && !stop)
            {
                // The hyphen is not counted in this check, but the final trim of the trailing
                // hyphen keeps the result within maxLength.
                if (sb.Length + m.Value.Length <= maxLength)
                {
                    sb.Append(m.Value + "-");
                }
                else
                {
                    stop = true;
                    // If the first word alone is too long, it is cut to maxLength so the slug is
                    // not empty.
                    if (sb.Length == 0) sb.Append(m.Value.Substring(0, maxLength));
                }

                m = m.NextMatch();
            }
            if (sb.Length > 0 && sb[sb.Length - 1] == '-') sb.Remove(sb.Length - 1, 1); // remove trailing '-'

            return sb.ToString();
        }
    }
}
