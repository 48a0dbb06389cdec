/*
 * Backs a personal-details page: on first load it fills the form from the account DataTable kept
 * in session under "LoggedAccount", and on save it sends the edited fields through PLFEUser and
 * BLFEUser, then writes the same values back into that session row. The LoggedAccount getter
 * redirects to the sign-in page when the session holds no account. An uploaded photo is stored
 * under /Uploads/RandomId/MyPhotos with a generated name. That name goes into the saved record and
 * also builds the image URL.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using B2BPLFE.Classes;
using B2BBLFE.Classes;
using System.Web.Services;


namespace WebLayout
{
    public partial class userpersonaldetail : System.Web.UI.Page
    {

        /// <summary>
        /// These are assigned anew on each save click. _userPLObj carries the form values into
        /// BLFEUser.SavePersonalDetail, and nothing else reads either field.
        /// </summary>
        private PLFEUser _userPLObj = null;
        private BLFEUser _userBLObj = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling only on the first request keeps the user's edits on postback. Refilling
            // would overwrite the text boxes before the click handler reads them.
            if (!IsPostBack)
            {
                PageLoadData();
            }

            
        }

        private void PageLoadData()
        {
            // FindControl gives null when the master page lacks span_navigation, so the breadcrumb
            // is then skipped instead of failing.
            HtmlGenericControl divNavigation = (HtmlGenericControl)Page.Master.FindControl("span_navigation");
            if (divNavigation != null)
            {
                divNavigation.InnerHtml = "You're here : <a href='/'>Home</a> <span class='page_nav_seperator'>&nbsp;</span> My Account <span class='page_nav_seperator'>&nbsp;</span>  Personal Details";
            }

            // The getter returns null after redirecting when the session has no account, and the
            // checks below then skip the form fill.
            DataTable dtLoggedAccount = LoggedAccount;

            if (dtLoggedAccount != null)
            {
                if (dtLoggedAccount.Rows.Count > 0)
                {
                    divEmailAddress.InnerHtml = dtLoggedAccount.Rows[0]["Email_Id"].ToString();
                    txtFirstName.Text = dtLoggedAccount.Rows[0]["First_Name"].ToString();
                    txtLastName.Text = dtLoggedAccount.Rows[0]["Last_Name"].ToString();

                    // Any gender text other than "female", compared case-insensitively and
                    // including empty text, selects value "1".
                    if (dtLoggedAccount.Rows[0]["Gender"].ToString().ToLower() == "female")
                    {
                        this.rdbtnGender.SelectedValue = "0";
                    }
                    else
                    {
                        this.rdbtnGender.SelectedValue = "1";
                    }

                    // An empty DOB leaves the box blank. Otherwise the stored value is parsed with
                    // the current culture and shown as day/month/year, e.g. 5 April 2000 shows as
                    // "05/04/2000", the shape GetDOB splits on save.
                    txtDateOfBirth.Text = dtLoggedAccount.Rows[0]["DOB"].ToString() == "" ? "" : Convert.ToDateTime(dtLoggedAccount.Rows[0]["DOB"].ToString()).ToString("dd/MM/yyyy");

                    // With a stored photo, the image link shows and the upload control hides.
                    // Without one, the default picture shows and the upload control is visible.
                    if (!String.IsNullOrEmpty(dtLoggedAccount.Rows[0]["MyPhoto"].ToString()))
                    {
                        aMyPhoto.Style.Add("display", "block");
                        FUPhoto.Style.Add("display", "none");

                        imgMyPhoto.Src = "/Uploads/" + dtLoggedAccount.Rows[0]["RandomId"].ToString() + "/MyPhotos/" + dtLoggedAccount.Rows[0]["MyPhoto"].ToString();
                    }
                    else
                    {
                        imgMyPhoto.Src = "/images/general/defaultProfilePhoto.png";
                        aMyPhoto.Style.Add("display", "none");
                        FUPhoto.Style.Add("display", "block");
                    }
                }
            }
        }

        /// <summary>
        /// This session-backed account table is shared by load and save. The save handler edits its
        /// first row in place rather than replacing it.
        /// </summary>
        public DataTable LoggedAccount
        {
            set
            {
                Session["LoggedAccount"] = value;
            }
            get
            {
                if (Session["LoggedAccount"] != null)
                    return (DataTable)Session["LoggedAccount"];
                else
                {
                    this.Response.Redirect("/signin.html");
                    return null;
                }
            }
        }

       

        protected void btnSavePersonalInfo_Click(object sender, EventArgs e)
        {
            
            // Each entry is compared with a leading dot against the lower-cased extension, so
            // "Photo.JPG" matches ".jpg". With no file posted, the extension is empty and matches
            // nothing.
            string[] AllowedFileExtensions = new string[] { "bmp", "gif", "png", "jpg","jpeg" };

            string fileExtension = Path.GetExtension(FUPhoto.PostedFile.FileName).ToLower();

            bool ImageformatValid = false;

            for (int i = 0; i < AllowedFileExtensions.Length; i++)
            {
                if (fileExtension == ("." + AllowedFileExtensions[i]))
                {
                    ImageformatValid = true;
                    break;
                }
            }

            string StrFileName=string.Empty;
            string StrFileExtension=string.Empty;

            if(ImageformatValid)
            {
                // The first 15 characters of a GUID string become the file name, e.g.
                // "3f2a9c1e-7b4d-4" from "3f2a9c1e-7b4d-4a…".
                StrFileName = System.Guid.NewGuid().ToString().Substring(0, 15);

                // The extension is read again without lower-casing, so the saved name keeps its
                // original case.
                StrFileExtension = Path.GetExtension(FUPhoto.FileName);
            }

            _userPLObj = new PLFEUser();
            _userBLObj = new BLFEUser();
            _userPLObj.User_Id = Convert.ToInt32(LoggedAccount.Rows[0]["Id"].ToString());
            _userPLObj.FirstName = txtFirstName.Text;
            _userPLObj.LastName = txtLastName.Text;

            // When the upload is not a valid image, both parts are empty. MyPhoto is then empty,
            // and the session row keeps its old photo name below.
            _userPLObj.MyPhoto = StrFileName + StrFileExtension;
            // The selected item's Text, not its Value, is saved and copied to the session, and the
            // load path compares that text with "female".
            _userPLObj.Gender = rdbtnGender.SelectedItem.Text;
            _userPLObj.DateOfBirth = GetDOB(txtDateOfBirth.Text);

            int UpdatePersonalDetail = 0;

            // A non-positive Id skips the save, and the result stays 0, which leads to the failure
            // message.
            if (_userPLObj.User_Id > 0)
            {
                UpdatePersonalDetail = _userBLObj.SavePersonalDetail(_userPLObj);
            }

            if (UpdatePersonalDetail > 0)
            {
                // the page and the header read the account from the session: it takes the saved values
                DataRow account = LoggedAccount.Rows[0];
                account["First_Name"] = _userPLObj.FirstName;
                account["Last_Name"] = _userPLObj.LastName;
                account["Gender"] = _userPLObj.Gender;
                // MinValue means the date box was empty, so the session's DOB is left unchanged.
                if (_userPLObj.DateOfBirth != DateTime.MinValue)
                    account["DOB"] = _userPLObj.DateOfBirth;
                if (_userPLObj.MyPhoto.Length > 0)
                    account["MyPhoto"] = _userPLObj.MyPhoto;

                string UserUploadPath = string.Empty;

                if (ImageformatValid)
                {
                    // GetUserUploadPath creates any missing folders before the file is saved
                    // there. The image URL mirrors the same RandomId/MyPhotos/name layout.
                    UserUploadPath = GetUserUploadPath(LoggedAccount.Rows[0]["RandomId"].ToString(), "MyPhotos");
                    UserUploadPath = UserUploadPath + "/" + StrFileName + StrFileExtension;

                    imgMyPhoto.Src = "/Uploads/" + LoggedAccount.Rows[0]["RandomId"].ToString() + "/MyPhotos/" + StrFileName + StrFileExtension;

                    if (UserUploadPath.Length > 0)
                        FUPhoto.SaveAs(UserUploadPath);


                }
                else
                {
                    LabelMessage.InnerHtml = "image invalid format.";
                    LabelMessage.Style.Add("display", "block");
                }

                
                LabelMessage.InnerHtml = "User successfully updated.";
                LabelMessage.Style.Add("display", "block");
            }
            else
            {
                LabelMessage.InnerHtml = "User adding failed.";
                LabelMessage.Style.Add("display", "block");
            }

        }

        /// <summary>
        /// Expects at least three '/'-separated parts and rebuilds "a/b/c" from the first three, so
        /// "05/04/2000/x" becomes "05/04/2000". Empty text gives DateTime.MinValue, which the save
        /// leaves unset; other slash-free text throws IndexOutOfRangeException, and parsing follows
        /// the current culture's day/month order.
        /// </summary>
        private DateTime GetDOB(string dobformat)
        {
            char[] delimiterchars = {'/'};

            if (dobformat.Trim().Length == 0)
                return DateTime.MinValue;
        
            string[] arrDobParts = dobformat.Split(delimiterchars);

            string dobfinalformat = arrDobParts[0] + "/" + arrDobParts[1] + "/"+arrDobParts[2];

            return Convert.ToDateTime(dobfinalformat);
        }

        /// <summary>
        /// Checks and creates each level in turn, from the Uploads root to the user folder and then
        /// the subfolder, and returns the physical path. For userName "abc" and "MyPhotos", it ends
        /// in "Uploads/abc/MyPhotos".
        /// </summary>
        private string GetUserUploadPath(string userName, string uploadDirectory)
        {
            string userDirectoryPath = Server.MapPath("/Uploads");
            if (!Directory.Exists(userDirectoryPath))
            {
                Directory.CreateDirectory(userDirectoryPath);
            }
            
            userDirectoryPath = userDirectoryPath + "/" + userName;
            if (!Directory.Exists(userDirectoryPath))
            {
                Directory.CreateDirectory(userDirectoryPath);
            }

            userDirectoryPath = userDirectoryPath + "/" + uploadDirectory;
            if (!Directory.Exists(userDirectoryPath))
            {
                Directory.CreateDirectory(userDirectoryPath);
            }
            return userDirectoryPath;
        }

        [WebMethod]
        public void RemoveMyPhoto()
        {
            
        }
    }
}
