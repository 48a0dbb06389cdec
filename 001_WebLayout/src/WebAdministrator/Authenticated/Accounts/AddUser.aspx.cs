/*
 * Lets an administrator create an admin user or edit the one named by the "user_Id" query value.
 * The first load binds the role list and then fills the form from the stored user. Submit builds a
 * PLAdminUser and chooses UpdateUser or InsertUser by whether user_Id is above zero. On success it
 * saves the uploaded photo under /Uploads/{RandomId}/MyPhotos. The remove-photo link clears the
 * stored photo and deletes its file, and the upload and preview panels are toggled so that only
 * one shows.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebAdministrator.Authenticated.Accounts
{
    public partial class AddUser : BaseAdminPage
    {
        /// <summary>
        /// A new business-layer instance is created in each method that needs it, so no value is
        /// carried between calls.
        /// </summary>
        private B2BBizLayer.Classes.BLAdminUser bladminUser = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Default for a new user: the upload box is shown and the preview hidden;
                // BindExistingUser may swap them.
                divMyPhotoUpload.Style.Add("display", "block");
                divMyPhotoPreview.Style.Add("display", "none");

                BaseMetaKeywords = "WEST";
                BaseMetaDescription = "HELLO TEST";

                // BindRoles must run first, because BindExistingUser sets SelectedValue to the
                // user's Role_Id and that value must already be among the list items.
                BindRoles();
                BindExistingUser();
            }
        }

        private void BindRoles()
        {
            bladminUser = new B2BBizLayer.Classes.BLAdminUser();
            System.Data.DataSet dsRoles = bladminUser.GetRoles();

            ddlRoleName.Items.Clear();
            // The placeholder has value "0". AppendDataBoundItems keeps it in front of the bound
            // roles, and ClearFields resets the list to it.
            ddlRoleName.Items.Add(new ListItem("-Select Role-", "0"));

            ddlRoleName.AppendDataBoundItems = true;
            ddlRoleName.DataSource = dsRoles.Tables[0].DefaultView;
            ddlRoleName.DataTextField = "RoleName";
            ddlRoleName.DataValueField = "Id";
            ddlRoleName.DataBind();
        }

        private void BindExistingUser()
        {
            // Nothing changes when the query value is absent. A value that does not parse, or that
            // is zero or less, takes the else branch and turns on both password validators.
            if (Request.QueryString["user_Id"] != null)
            {
                int userId = 0;
                int.TryParse(Request.QueryString["user_Id"].ToString(), out userId);

                if (userId > 0)
                {
                    bladminUser = new B2BBizLayer.Classes.BLAdminUser();
                    System.Data.DataSet dsUser = bladminUser.SelectUser(userId);
                    if (dsUser.Tables.Count > 0 && dsUser.Tables[0].Rows.Count > 0)
                    {
                        // When editing an existing user the password is optional; a blank confirm
                        // box later sends an empty hash.
                        rfvConfirmPassword.Visible = false;
                        rfvPassword.Visible = false;

                        txtEmail.Text = dsUser.Tables[0].Rows[0]["Email_Id"].ToString();
                        txtFirstName.Text = dsUser.Tables[0].Rows[0]["First_Name"].ToString();
                        txtLastName.Text = dsUser.Tables[0].Rows[0]["Last_Name"].ToString();

                        bool isActive = false;
                        bool.TryParse(dsUser.Tables[0].Rows[0]["IsActive"].ToString(), out isActive);
                        bool isAnonymous = false;
                        bool.TryParse(dsUser.Tables[0].Rows[0]["IsAnonymous"].ToString(), out isAnonymous);
                        ddlRoleName.SelectedValue = dsUser.Tables[0].Rows[0]["Role_Id"].ToString();

                        chkbxActive.Checked = isActive;
                        chkbxAnonymous.Checked = isAnonymous;

                        if (!string.IsNullOrEmpty(dsUser.Tables[0].Rows[0]["MyPhoto"].ToString()))
                        {
                            // Shows the photo through ImageHandler at 100x100. MyPhoto "a.png"
                            // with RandomId "X" gives
                            // "/ImageHandler.ashx?file=a.png&file_location=/Uploads/X/MyPhotos&h=100&w=100".
                            this.imgLogo.ImageUrl = "/ImageHandler.ashx?file=" + dsUser.Tables[0].Rows[0]["MyPhoto"].ToString() + "&file_location=/Uploads/" + dsUser.Tables[0].Rows[0]["RandomId"].ToString() + "/MyPhotos&h=100&w=100";
                            divMyPhotoUpload.Style.Add("display", "none");
                            divMyPhotoPreview.Style.Add("display", "block");
                        }
                        else
                        {
                            divMyPhotoUpload.Style.Add("display", "block");
                            divMyPhotoPreview.Style.Add("display", "none");
                        }
                    }
                }
                else
                {
                    rfvConfirmPassword.Visible = true;
                    rfvPassword.Visible = true;
                }
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Hides any message left from an earlier post before validating again.
            LabelMessage.InnerHtml = string.Empty;
            LabelMessage.Style.Add("display", "none");

            if (this.Page.IsValid)
            {
                // The extension is compared with a leading dot and without regard to case, so
                // "Me.JPG" matches "jpg". With no file chosen the extension is empty and nothing
                // matches.
                string[] arrayImageExtensions = { "bmp", "gif", "png", "jpg", "jpeg" };
                string sExtension = System.IO.Path.GetExtension(FUPhoto.PostedFile.FileName);
                bool isVaidExtension = false;
                for (int j = 0; j < arrayImageExtensions.Length; j++)
                {
                    if (string.Equals(sExtension, "." + arrayImageExtensions[j], StringComparison.OrdinalIgnoreCase))
                    {
                        isVaidExtension = true;
                        break;
                    }
                }

                string newfilenamewithoutspaceorspecialchars = string.Empty;
                string sFileExtension = string.Empty;
                if (isVaidExtension)
                {
                    // The stored name is the first 15 characters of a new GUID string (8 hex
                    // digits, a hyphen, 4 hex digits, a hyphen and 1 more hex digit) plus the
                    // uploaded file's own extension. Both stay empty when the extension is not
                    // valid.
                    newfilenamewithoutspaceorspecialchars = Guid.NewGuid().ToString().Substring(0, 15);
                    sFileExtension = System.IO.Path.GetExtension(FUPhoto.FileName);
                }

                bladminUser = new B2BBizLayer.Classes.BLAdminUser();
                B2BPropLayer.Classes.PLAdminUser pladminUser = new B2BPropLayer.Classes.PLAdminUser();
                pladminUser.Email_Id = txtEmail.Text;
                Utilities.String.StringManipulation sManpulation = new Utilities.String.StringManipulation();
                // A fresh nine-character RandomId is made on every submit. Only the insert path
                // uses it for the folder; an update gets its folder id back from UpdateUser
                // through newRandomId.
                pladminUser.RandomId = sManpulation.GeneratePassword(9);
                int user_Id = 0;
                if (Request.QueryString["user_Id"] != null)
                    int.TryParse(Request.QueryString["user_Id"].ToString(), out user_Id);
                pladminUser.User_Id = user_Id;

                pladminUser.First_Name = txtFirstName.Text;
                pladminUser.Last_Name = txtLastName.Text;
                // A blank confirm box sends an empty string instead of hashing the empty text.
                pladminUser.hashedPassword = txtConfirmPassword.Text == "" ? "" : Utilities.String.StringManipulation.GetMD5HashData(txtConfirmPassword.Text);
                pladminUser.IsActive = chkbxActive.Checked;
                pladminUser.IsAnonymous = chkbxAnonymous.Checked;
                pladminUser.RoleId = Convert.ToInt32(ddlRoleName.SelectedItem.Value);
                pladminUser.MyPhoto = newfilenamewithoutspaceorspecialchars + sFileExtension;

                int response = 0;
                string newRandomId = string.Empty;
                // A positive user_Id means edit and anything else means insert. An edit reloads
                // the form from the stored user on success, and an insert clears the form on
                // success.
                if (user_Id > 0)
                {
                    response = bladminUser.UpdateUser(pladminUser, ref newRandomId);
                    if (response > 0)
                        BindExistingUser();
                }
                else
                {
                    // Set before inserting, so the upload folder uses the same RandomId that was
                    // sent with the new user.
                    newRandomId = pladminUser.RandomId;
                    response = bladminUser.InsertUser(pladminUser, ref user_Id);
                    if (response > 0)
                        ClearFields();
                    divMyPhotoPreview.Style.Add("display", "none");
                    divMyPhotoUpload.Style.Add("display", "block");
                }

                // The photo is written only after the user is saved, into the folder named by
                // newRandomId.
                if (response > 0)
                {
                    string userMyPhotofileSavePath = string.Empty;
                    if (isVaidExtension)
                    {
                        userMyPhotofileSavePath = GetUserUploadPath(newRandomId, "MyPhotos");
                        userMyPhotofileSavePath = userMyPhotofileSavePath + "/" + newfilenamewithoutspaceorspecialchars + sFileExtension;
                        if (userMyPhotofileSavePath.Length > 0)
                        {
                            FUPhoto.SaveAs(userMyPhotofileSavePath);
                        }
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
                    // Shown when the insert or update returns zero or less; no photo is saved in
                    // that case.
                    LabelMessage.InnerHtml = "User adding failed.";
                    LabelMessage.Style.Add("display", "block");
                }
            }
        }

        /// <summary>
        /// Resets the form to new-user defaults: active checked, anonymous unchecked, placeholder
        /// role and the upload box visible.
        /// </summary>
        private void ClearFields()
        {
            txtEmail.Text = string.Empty;
            txtFirstName.Text = string.Empty;
            txtLastName.Text = string.Empty;
            txtPassword.Text = string.Empty;
            txtConfirmPassword.Text = string.Empty;
            chkbxActive.Checked = true;
            chkbxAnonymous.Checked = false;
            ddlRoleName.SelectedValue = "0";
            divMyPhotoPreview.Style.Add("display", "none");
            divMyPhotoUpload.Style.Add("display", "block");
        }

        protected void lnkbtnRemovePhoto_Click(object sender, EventArgs e)
        {
            bladminUser = new B2BBizLayer.Classes.BLAdminUser();
            int userId = 0;
            string sRandomId = string.Empty;
            if (Request.QueryString["user_Id"] != null)
                int.TryParse(Request.QueryString["user_Id"].ToString(), out userId);
            string sMyPhotoLogo = string.Empty;
            // DeleteMyPhoto returns through its ref arguments the folder id and the file name,
            // which are used to rebuild the file's physical path.
            int response = bladminUser.DeleteMyPhoto(userId, ref sRandomId, ref sMyPhotoLogo);
            if (response > 0)
            {
                string path = Server.MapPath("/Uploads/" + sRandomId + "/MyPhotos/" + sMyPhotoLogo);
                // The file is deleted only if it exists, so a missing file still switches the page
                // back to the upload box.
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
                divMyPhotoUpload.Style.Add("display", "block");
                divMyPhotoPreview.Style.Add("display", "none");

            }
            else
            {
                // If nothing was deleted, the preview stays on screen.
                divMyPhotoUpload.Style.Add("display", "none");
                divMyPhotoPreview.Style.Add("display", "block");
            }
        }

        /// <summary>
        /// Creates directory for each users & return appended path. 
        /// 1. Creates &lt;UserName&gt; Directory.
        /// 2. Creates the upload directory under &lt;UserName&gt;.
        /// If the folders are already created, will use it.
        /// <remarks>
        /// If a user name already used by other user, path will have issue.
        /// </remarks>
        /// </summary>
        /// <param name="userName">Login User Name</param>
        /// <param name="uploadDirectory">Upload sub directory</param>
        /// <returns>Appended Physical upload path</returns>
        private string GetUserUploadPath(string userName, string uploadDirectory)
        {
            // Every level is created if missing and then reused. The caller passes a RandomId as
            // userName, so "AB12" and "MyPhotos" give "{site}/Uploads/AB12/MyPhotos".
            string sDirectory = Server.MapPath("/Uploads");
            if (!System.IO.Directory.Exists(sDirectory))
            {
                System.IO.Directory.CreateDirectory(sDirectory);
            }
            sDirectory = sDirectory + "/" + userName;
            if (!System.IO.Directory.Exists(sDirectory))
            {
                System.IO.Directory.CreateDirectory(sDirectory);
            }
            sDirectory = sDirectory + "/" + uploadDirectory;
            if (!System.IO.Directory.Exists(sDirectory))
            {
                System.IO.Directory.CreateDirectory(sDirectory);
            }
            return sDirectory;
        }
    }
}
