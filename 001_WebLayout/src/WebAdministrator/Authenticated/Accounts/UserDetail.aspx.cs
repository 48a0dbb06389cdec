/*
 * Drives an admin page that creates or edits one user account across client-side tabs: account at
 * index 0, company profile at 1 and contacts at 3. The user id comes from the user_Id query string
 * through SelectedAcount, which rebuilds pladminUser at the start of nearly every handler, because
 * a new page instance serves each request and no field survives a postback. Business-layer calls
 * return DataSets whose table positions map onto dropdowns, text boxes and a repeater. Uploaded
 * images are written under /Uploads/{random id}/{folder} and displayed through an image handler
 * URL built from the same folder name. The first GET binds every tab, and each postback handler
 * works on one tab and then registers a script that reselects it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;
using System.Security.Cryptography;
using B2BPropLayer.Classes;
using B2BBizLayer.Classes;

namespace WebAdministrator.Authenticated.Accounts
{
    public partial class UserDetail : BaseAdminPage
    {
        /// <summary>
        /// Each handler creates these business and property objects fresh. pladminUser is filled
        /// only by SelectedAcount, so any method that reads it must run after a call to
        /// SelectedAcount in the same request.
        /// </summary>
        BLAdminUser bladminUser = null;
        PLAdminCompany plAdminCompany = null;
        BLAdminCompany blAdminCompany = null;
        PLAdminUser pladminUser = null;
        BLAdminContact blAdminContact = null;
        #region page life cycle
        /// <summary>
        /// Binds every tab only on the first GET, so postbacks keep the values the user typed in
        /// the controls' view state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                base.BaseMetaKeywords = "WEST";
                base.BaseMetaDescription = "HELLO TEST";

                // Roles must be loaded before BindExistingUser, which selects the stored Role_Id
                // from these items.
                BindRoles();

                // This call can redirect to the dashboard, which ends the request before the later
                // binds run.
                BindExistingUser();

                BindCompanyProfile();


                BindContacts();
                // Reads pladminUser without refreshing it, so it depends on the SelectedAcount
                // calls made by the binds above.
                BindSelectedContact();

                // Runs after BindExistingUser, which may already have registered a tab script
                // under the same key, and only the first registration in a request is emitted.
                CallTab(0);

            }
        }
        #endregion

        #region Main tab number 1
        /// <summary>
        /// Puts a "-Select Role-" item with value "0" first. AppendDataBoundItems keeps that item
        /// when the roles from the first table are appended after it.
        /// </summary>
        private void BindRoles()
        {
            bladminUser = new BLAdminUser();

            DataSet ds = bladminUser.GetRoles();

            ddlRoleName.Items.Clear();
            ddlRoleName.Items.Add(new ListItem("-Select Role-", "0"));

            ddlRoleName.AppendDataBoundItems = true;
            ddlRoleName.DataSource = ds.Tables[0].DefaultView;
            ddlRoleName.DataTextField = "RoleName";
            ddlRoleName.DataValueField = "Id";
            ddlRoleName.DataBind();
        }
        /// <summary>
        /// Loads the account fields for an existing user and sets which tabs are enabled. Id 0,
        /// meaning no id or an unparsable one, disables tabs 1 to 3 so only the account tab can be
        /// used to create a user.
        /// </summary>
        private void BindExistingUser()
        {
            // Defaults to the upload panel and switches to the preview only when a stored photo
            // exists.
            divMyPhotoUpload.Style.Add("display", "block");
            divMyPhotoPreview.Style.Add("display", "none");

            SelectedAcount();

            if (pladminUser.Selected_UserId > 0)
            {
                if (pladminUser.Selected_UserId > 0)
                {
                    bladminUser = new BLAdminUser();

                    DataSet ds = bladminUser.SelectUser(pladminUser.Selected_UserId);

                    if (ds.Tables.Count > 0)
                    {
                        // Proceeds only when a row came back and the id is greater than 1. Every
                        // other id, including 1, is sent to the dashboard.
                        if (ds.Tables[0].Rows.Count > 0 && pladminUser.Selected_UserId > 1)
                        {
                            // Hiding the password validators makes the password optional when
                            // editing an existing account.
                            rfvConfirmPassword.Visible = false;
                            rfvPassword.Visible = false;

                            txtEmail.Text = ds.Tables[0].Rows[0]["Email_Id"].ToString();
                            txtFirstName.Text = ds.Tables[0].Rows[0]["First_Name"].ToString();
                            txtLastName.Text = ds.Tables[0].Rows[0]["Last_Name"].ToString();
                            bool active = false;
                            // TryParse leaves false when the column text is not "True" or "False",
                            // for example an empty string from a DBNull.
                            bool.TryParse(ds.Tables[0].Rows[0]["IsActive"].ToString(), out active);
                            bool anonymous = false;
                            bool.TryParse(ds.Tables[0].Rows[0]["IsAnonymous"].ToString(), out anonymous);

                            ddlRoleName.SelectedValue = ds.Tables[0].Rows[0]["Role_Id"].ToString();
                            chkbxActive.Checked = active;
                            chkbxAnonymous.Checked = anonymous;

                            if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["MyPhoto"].ToString()))
                            {
                                // The image URL points at the folder named by RandomId. With
                                // MyPhoto "a.png" and RandomId "x", it asks for file a.png in
                                // /Uploads/x/MyPhotos at 100 by 100.
                                imgAccountLogo.ImageUrl = "/ImageHandler.ashx?file=" + ds.Tables[0].Rows[0]["MyPhoto"].ToString() +
                                    "&file_location=/Uploads/" + ds.Tables[0].Rows[0]["RandomId"].ToString() + "/MyPhotos" + "&h=100&w=100";

                                divMyPhotoUpload.Style.Add("display", "none");
                                divMyPhotoPreview.Style.Add("display", "block");
                            }

                            // Tab 2 stays disabled anyway, because CallEnableTab always adds
                            // disabled: [2].
                            this.CallEnableTab("1,3");
                        }
                        else
                        {
                            Response.Redirect("/WebAdministrator/Authenticated/Dashboard.aspx");
                        }
                    }
                    else
                    {
                        this.CallDisableTab("1,2,3");
                    }

                }
                else
                {
                    rfvConfirmPassword.Visible = true;
                    rfvPassword.Visible = true;
                    this.CallDisableTab("1,2,3");
                }
            }
            else
            {
                this.CallDisableTab("1,2,3");
            }
        }
        /// <summary>
        /// Saves the account tab. A positive Selected_UserId updates that user, and id 0 inserts a
        /// new one. The photo is saved to disk only after the database call reports affected rows.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            LabelAccountMessage.InnerHtml = string.Empty;
            LabelAccountMessage.Style.Add("display", "none");
            int newUserId = 0;

            if (this.Page.IsValid)
            {
                // GetExtension keeps the leading dot, so each allowed type is compared as "." plus
                // the name, ignoring case. "Me.JPG" gives ".JPG", which matches ".jpg". With no
                // file posted the extension is empty and nothing matches.
                string[] allowedFileTypes = { "bmp", "gif", "png", "jpg", "jpeg" };
                string fileExt = System.IO.Path.GetExtension(FUPhoto.PostedFile.FileName);

                bool fileIsValid = false;
                for (int i = 0; i < allowedFileTypes.Length; i++)
                {
                    if (string.Equals(fileExt, "." + allowedFileTypes[i], StringComparison.OrdinalIgnoreCase))
                    {
                        fileIsValid = true;
                        break;
                    }
                }

                string fileNewName = string.Empty;
                string fileFormat = string.Empty;
                if (fileIsValid == true)
                {
                    // Takes the first 15 characters of the hyphenated GUID text, for example
                    // "3f2504e0-4f89-1", as a new file name so uploads do not overwrite each
                    // other.
                    fileNewName = Guid.NewGuid().ToString().Substring(0, 15);
                    fileFormat = System.IO.Path.GetExtension(FUPhoto.FileName);
                }


                bladminUser = new BLAdminUser();

                // Rebuilds pladminUser from the query string before its properties are filled from
                // the form.
                SelectedAcount();

                pladminUser.Email_Id = txtEmail.Text;
                Utilities.String.StringManipulation sm = new Utilities.String.StringManipulation();
                // A fresh nine-character RandomId is generated on every submit. For inserts it
                // also becomes the name of the user's upload folder (see below).
                pladminUser.RandomId = sm.GeneratePassword(9);
                pladminUser.User_Id = pladminUser.Selected_UserId;
                pladminUser.First_Name = txtFirstName.Text;
                pladminUser.Last_Name = txtLastName.Text;
                // A blank confirm field sends an empty string. Any other value is sent only as the
                // hash returned by GetMD5HashData.
                pladminUser.hashedPassword = txtConfirmPassword.Text == "" ? "" : Utilities.String.StringManipulation.GetMD5HashData(txtConfirmPassword.Text);
                pladminUser.IsActive = chkbxActive.Checked;
                pladminUser.IsAnonymous = chkbxAnonymous.Checked;
                // The placeholder role converts to 0.
                pladminUser.RoleId = Convert.ToInt32(ddlRoleName.SelectedItem.Value);
                // Empty when the upload was not one of the allowed image types, since both parts
                // stay empty.
                pladminUser.MyPhoto = fileNewName + fileFormat;


                int resultRowAffected = 0;
                string selectedUserName = string.Empty;
                if (pladminUser.Selected_UserId > 0)
                {
                    // UpdateUser returns the existing user's folder name through selectedUserName.
                    // That name is used below as the upload directory.
                    resultRowAffected = bladminUser.UpdateUser(pladminUser, ref selectedUserName);

                    // Rebinding reloads the saved values and registers the tab script for this
                    // request.
                    if (resultRowAffected > 0)
                        BindExistingUser();
                }
                else
                {
                    // New users get their upload folder named by the RandomId generated above,
                    // matching the RandomId column that BindExistingUser reads back.
                    selectedUserName = pladminUser.RandomId;
                    // InsertUser returns the new id through newUserId, which triggers the redirect
                    // at the end of this handler.
                    resultRowAffected = bladminUser.InsertUser(pladminUser, ref newUserId);

                    if (resultRowAffected > 0)
                        ClearFields();

                    divMyPhotoPreview.Style.Add("display", "none");
                    divMyPhotoUpload.Style.Add("display", "block");
                }



                if (resultRowAffected > 0)
                {


                    string fileNewLocation = string.Empty;
                    if (fileIsValid == true)
                    {
                        // Builds the physical path, for example
                        // {app}/Uploads/{name}/MyPhotos/3f2504e0-4f89-1.png, creating the folders
                        // if needed.
                        fileNewLocation = GetUserUploadPath(selectedUserName, "MyPhotos");
                        fileNewLocation = fileNewLocation + "/" + fileNewName + fileFormat;

                        if (fileNewLocation.Length > 0)
                            this.FUPhoto.SaveAs(fileNewLocation);
                    }
                    else
                    {
                        LabelAccountMessage.InnerHtml = "image invalid format.";
                        LabelAccountMessage.Style.Add("display", "block");
                    }

                    LabelAccountMessage.InnerHtml = "User successfully updated.";
                    LabelAccountMessage.Style.Add("display", "block");
                }
                else
                {
                    LabelAccountMessage.InnerHtml = "User adding failed.";
                    LabelAccountMessage.Style.Add("display", "block");
                }
            }

            // After an insert, the page is reloaded with the new id so it opens in edit mode.
            // Response.Redirect with only a URL ends the response, so CallTab below is not
            // reached.
            if (newUserId > 0)
                Response.Redirect("UserDetail.aspx?user_Id=" + newUserId);

            this.CallTab(0);
        }
        /// <summary>
        /// Resets the account form after a successful insert. Active defaults to checked, and the
        /// role goes back to the placeholder value "0".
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
        /// <summary>
        /// Clears the stored photo through the business layer, which returns the folder and file
        /// name through ref parameters. The file is then deleted from /Uploads/{randomId}/MyPhotos
        /// if it is still there.
        /// </summary>
        protected void lnkbtnAccountRemovePhoto_Click(object sender, EventArgs e)
        {
            bladminUser = new BLAdminUser();

            string randomId = string.Empty;

            SelectedAcount();

            string fileName = string.Empty;

            int rowAffected = bladminUser.DeleteMyPhoto(pladminUser.Selected_UserId,
                ref randomId, ref fileName);

            // When no row was affected, the preview panel stays visible, because the photo record
            // was not cleared.
            if (rowAffected > 0)
            {
                string path = Server.MapPath("/Uploads/" + randomId + "/MyPhotos/" + fileName);
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                    imgAccountLogo.ImageUrl = "";
                }

                divMyPhotoUpload.Style.Add("display", "block");
                divMyPhotoPreview.Style.Add("display", "none");
            }
            else
            { divMyPhotoUpload.Style.Add("display", "none"); divMyPhotoPreview.Style.Add("display", "block"); }

            this.CallTab(0);
        }
        /// <summary>
        /// Returns the physical folder MapPath("/Uploads")/{userName}/{uploadDirectory}, creating
        /// each level that is missing. For example, ("x", "CompanyLogo") gives
        /// {app}/Uploads/x/CompanyLogo.
        /// </summary>
        private string GetUserUploadPath(string userName, string uploadDirectory)
        {
            string path = Server.MapPath("/Uploads");
            bool exists = System.IO.Directory.Exists(path);
            if (!exists)
            {
                System.IO.Directory.CreateDirectory(path);
            }

            path = path + "/" + userName;
            exists = System.IO.Directory.Exists(path);
            if (!exists)
            {
                System.IO.Directory.CreateDirectory(path);
            }

            path = path + "/" + uploadDirectory;
            exists = System.IO.Directory.Exists(path);
            if (!exists)
            {
                System.IO.Directory.CreateDirectory(path);
            }

            return path;
        }
        /// <summary>
        /// Registers a jQuery UI tabs script that selects the given tab index and keeps tab 2
        /// disabled. All three tab helpers use this page type with an empty key, and
        /// ClientScriptManager ignores a registration whose type and key are already registered.
        /// The first tab script registered in a request is the one that runs.
        /// </summary>
        private void CallTab(int tabsequence)
        {
            ClientScript.RegisterClientScriptBlock(GetType(), "", "<script type='text/javascript'>"
    + "  $(document).ready(function () { $(\"#tabs-user-profile\").tabs({ selected:"
    + tabsequence + ",disabled: [2] });"
    + "}); </" + "script>");
        }
        /// <summary>
        /// sequence is inserted into the script as a comma-separated array literal, for example
        /// "1,3" becomes enable: [1,3].
        /// </summary>
        private void CallEnableTab(string sequence)
        {
            ClientScript.RegisterClientScriptBlock(GetType(), "", "<script type='text/javascript'>"
    + "  $(document).ready(function () { $(\"#tabs-user-profile\").tabs({ enable: ["
    + sequence + "],disabled: [2] });"
    + "}); </" + "script>");
        }
        /// <summary>
        /// Same key as CallTab, so calling this first in a request means a later CallTab is
        /// ignored.
        /// </summary>
        private void CallDisableTab(string sequence)
        {
            ClientScript.RegisterClientScriptBlock(GetType(), "", "<script type='text/javascript'>"
    + "  $(document).ready(function () { $(\"#tabs-user-profile\").tabs({ disabled: ["
    + sequence + "] });"
    + "}); </" + "script>");
        }
        #endregion
        #region Main tab number 2

        /// <summary>
        /// Expects business types in table 0 and the user's company row in table 1. Without a
        /// company row, the logo panels keep the state set above.
        /// </summary>
        private void BindCompanyProfile()
        {
            SelectedAcount();
            blAdminCompany = new BLAdminCompany();
            DataSet ds = blAdminCompany.GetCompanyProfileDetail(pladminUser.Selected_UserId);

            if (ds.Tables.Count > 0)
            {
                ddlBusinessType.DataSource = ds.Tables[0].DefaultView;
                ddlBusinessType.DataTextField = "BusinessTypeName";
                ddlBusinessType.DataValueField = "Id";
                ddlBusinessType.DataBind();
            }
            if (pladminUser.Selected_UserId > 0)
            {
                divProfileImageUpload.Style.Add("display", "block");
                divProfileImagePreview.Style.Add("display", "none");
            }
            if (ds.Tables.Count > 1)
            {
                if (ds.Tables[1].Rows.Count > 0)
                {
                    txtCompanyName.Text = ds.Tables[1].Rows[0]["CompanyName"].ToString();
                    txtIntroduction.Text = ds.Tables[1].Rows[0]["CompanyIntroduction"].ToString();
                    // BusinessType_Id must be one of the ids bound from table 0 just above.
                    ddlBusinessType.SelectedValue = ds.Tables[1].Rows[0]["BusinessType_Id"].ToString();
                    txtCompanyMiniWebName.Text = ds.Tables[1].Rows[0]["CompanyMiniWebName"].ToString();

                    if (!string.IsNullOrEmpty(ds.Tables[1].Rows[0]["CompanyLogo"].ToString()))
                    {
                        // The logo URL uses the CompanyLogo folder under the same RandomId folder
                        // that holds the user's photos.
                        imgProfileLogo.ImageUrl = "/ImageHandler.ashx?file=" + ds.Tables[1].Rows[0]["CompanyLogo"].ToString() +
                               "&file_location=/Uploads/" + ds.Tables[1].Rows[0]["RandomId"].ToString() + "/CompanyLogo" + "&h=100&w=100";
                        divProfileImageUpload.Style.Add("display", "none");
                        divProfileImagePreview.Style.Add("display", "block");
                    }
                    else
                    {
                        divProfileImageUpload.Style.Add("display", "block");
                        divProfileImagePreview.Style.Add("display", "none");
                    }
                }
            }

        }
        /// <summary>
        /// Saves the company profile for the user in the query string. The logo file name is chosen
        /// before the save, and the file itself is written only after the save reports affected
        /// rows.
        /// </summary>
        protected void btnProfileSubmit_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                string[] allowedFileTypes = { "bmp", "gif", "png", "jpg", "jpeg" };
                string fileExt = System.IO.Path.GetExtension(fuProfileLogo.PostedFile.FileName);

                bool fileIsValid = false;
                for (int i = 0; i < allowedFileTypes.Length; i++)
                {
                    if (string.Equals(fileExt, "." + allowedFileTypes[i], StringComparison.OrdinalIgnoreCase))
                    {
                        fileIsValid = true;
                        break;
                    }
                }

                SelectedAcount();
                // A new profile object is sent on every save, always with CompanyId 0, and the
                // business layer matches it through UserId.
                this.plAdminCompany = new PLAdminCompany();

                string fileNewLocation = string.Empty;
                if (fileIsValid == true)
                {
                    string fileName = Guid.NewGuid().ToString().Substring(0, 15);
                    string fileFormat = System.IO.Path.GetExtension(fuProfileLogo.FileName);
                    this.plAdminCompany.CompanyLogo = fileName + fileFormat;
                }
                else
                {
                    LabelProfileMessage.Style.Add("display", "block");
                    LabelProfileMessage.InnerHtml = "image invalid format.";
                }

                this.plAdminCompany.CompanyId = 0;
                this.plAdminCompany.CompanyName = txtCompanyName.Text;
                this.plAdminCompany.CompanyIntroduction = txtIntroduction.Text;
                this.plAdminCompany.BusinessTypeId = Convert.ToInt32(ddlBusinessType.SelectedItem.Value);
                this.plAdminCompany.Companyminiwebname = txtCompanyMiniWebName.Text;
                this.plAdminCompany.UserId = pladminUser.Selected_UserId;


                this.blAdminCompany = new BLAdminCompany();
                string selectedRandomId = string.Empty;
                // The business layer returns the user's folder name through selectedRandomId, and
                // that name becomes the logo's upload directory.
                int resultRowAffected = this.blAdminCompany.CompanyDetailSaveChanges(plAdminCompany, ref selectedRandomId);
                pladminUser.Selected_RandomId = selectedRandomId;
                if (resultRowAffected > 0)
                {
                    if (fuProfileLogo.HasFile)
                    {
                        fileNewLocation = GetUserUploadPath(pladminUser.Selected_RandomId, "CompanyLogo");
                        fileNewLocation = fileNewLocation + "/" + this.plAdminCompany.CompanyLogo;


                        // The preview URL is set before SaveAs runs, so it refers to the file this
                        // request is about to write.
                        imgProfileLogo.ImageUrl = "/ImageHandler.ashx?file=" + this.plAdminCompany.CompanyLogo +
                            "&file_location=/Uploads/" + pladminUser.Selected_RandomId + "/CompanyLogo" + "&h=100&w=100";
                        divProfileImagePreview.Style.Add("display", "block");
                        divProfileImageUpload.Style.Add("display", "none");
                        if (fileNewLocation.Length > 0)
                            this.fuProfileLogo.SaveAs(fileNewLocation);

                    }

                    LabelProfileMessage.InnerHtml = txtCompanyName.Text + " successfully updated.";
                    LabelProfileMessage.Style.Add("display", "block");
                }
                else
                {
                    LabelProfileMessage.InnerHtml = txtCompanyName.Text + " save failed.";
                    LabelProfileMessage.Style.Add("display", "block");
                }
            }
            this.CallTab(1);
        }
        /// <summary>
        /// Server-side check on the mini website name. The business layer receives both the typed
        /// name and the user id, and its boolean result is the validation result.
        /// </summary>
        protected void cvMiniWebSiteName_ServerValidate(object source, ServerValidateEventArgs args)
        {
            SelectedAcount();
            blAdminCompany = new BLAdminCompany();

            bool isValid = blAdminCompany.ValidateMiniWebSiteName(txtCompanyMiniWebName.Text, pladminUser.Selected_UserId);

            args.IsValid = isValid;

            // Runs during validation, before the submit handler, so this registration is the one
            // that takes effect.
            CallTab(1);
        }
        /// <summary>
        /// Mirrors the photo removal for the company logo: the stored logo reference is cleared,
        /// and the returned folder and file name locate the file under
        /// /Uploads/{randomId}/CompanyLogo.
        /// </summary>
        protected void lnkbtnProfileRemoveLogo_Click(object sender, EventArgs e)
        {
            SelectedAcount();

            string randomId = string.Empty;
            string fileName = string.Empty;

            blAdminCompany = new BLAdminCompany();
            int rowAffected = blAdminCompany.DeleteCompanyLogo(pladminUser.Selected_UserId,
                ref randomId, ref fileName);

            if (rowAffected > 0)
            {
                string path = Server.MapPath("/Uploads/" + randomId + "/CompanyLogo/" + fileName);
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                    imgProfileLogo.ImageUrl = "";
                }

                divProfileImageUpload.Style.Add("display", "block");
                divProfileImagePreview.Style.Add("display", "none");
            }
            else
            {
                divProfileImageUpload.Style.Add("display", "none");
                divProfileImagePreview.Style.Add("display", "block");
            }
            CallTab(1);
        }
        #endregion
        #region Main tab number 3

        /// <summary>
        /// Expects contact types in table 0 and the user's saved contacts in table 1, which fill
        /// the repeater.
        /// </summary>
        private void BindContacts()
        {
            SelectedAcount();

            blAdminContact = new BLAdminContact();

            DataSet ds = blAdminContact.GetContacts(pladminUser.Selected_UserId);

            if (ds.Tables.Count > 0)
            {
                ddlContactTypes.DataSource = ds.Tables[0].DefaultView;
                ddlContactTypes.DataTextField = "ContactTypeName";
                ddlContactTypes.DataValueField = "Id";
                ddlContactTypes.DataBind();
            }

            if (ds.Tables.Count > 1)
            {
                rptUserContacts.DataSource = ds.Tables[1].DefaultView;
                rptUserContacts.DataBind();
            }
        }
        /// <summary>
        /// Handles repeater commands. Only "DeleteContact" is acted on, and only from data rows, so
        /// header and footer commands do nothing.
        /// </summary>
        protected void rptUserContacts_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "DeleteContact":

                    if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
                    {

                        blAdminContact = new BLAdminContact();

                        int contactId = 0;
                        // A non-numeric argument leaves contactId at 0, and 0 is still passed to
                        // DeleteContact.
                        int.TryParse(e.CommandArgument.ToString(), out contactId);
                        blAdminContact.DeleteContact(contactId);

                        // Rebinds so the deleted row disappears from the repeater.
                        this.BindContacts();


                        this.CallTab(3);
                    }

                    break;
            }
        }
        /// <summary>
        /// A country change reloads the states and resets the cities, so a city from the previous
        /// country cannot stay selected.
        /// </summary>
        protected void ddlCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindStates(ddlCountry.SelectedItem.Value);
            this.CallTab(3);
        }
        /// <summary>
        /// Expects contact types, countries, states, cities and then the selected contact in tables
        /// 0 to 4, bound in that order. Each list is filled before its SelectedValue is set from
        /// table 4.
        /// </summary>
        private void BindSelectedContact()
        {
            blAdminContact = new BLAdminContact();

            DataSet ds = blAdminContact.GetContacts(pladminUser.Selected_UserId, pladminUser.Selected_Contact_Id);

            if (ds.Tables.Count > 0)
            {
                ddlContactType.DataSource = ds.Tables[0].DefaultView;
                ddlContactType.DataTextField = "ContactTypeName";
                ddlContactType.DataValueField = "Id";
                ddlContactType.DataBind();
            }

            if (ds.Tables.Count > 1)
            {
                ddlCountry.DataSource = ds.Tables[1].DefaultView;
                ddlCountry.DataTextField = "CountryName";
                ddlCountry.DataValueField = "Id";
                ddlCountry.DataBind();
            }

            if (ds.Tables.Count > 2)
            {
                ddlState.DataSource = ds.Tables[2].DefaultView;
                ddlState.DataTextField = "StateName";
                ddlState.DataValueField = "Id";
                ddlState.DataBind();
            }
            if (ds.Tables.Count > 3)
            {
                ddlCity.DataSource = ds.Tables[3].DefaultView;
                ddlCity.DataTextField = "CityName";
                ddlCity.DataValueField = "Id";
                ddlCity.DataBind();
            }
            if (ds.Tables.Count > 4)
            {
                if (ds.Tables[4].Rows.Count > 0)
                {
                    txtAddress1.Text = ds.Tables[4].Rows[0]["Address1"].ToString();
                    txtAddress2.Text = ds.Tables[4].Rows[0]["Address2"].ToString();
                    ddlCountry.SelectedValue = ds.Tables[4].Rows[0]["Country_Id"].ToString();
                    ddlState.SelectedValue = ds.Tables[4].Rows[0]["State_Id"].ToString();
                    ddlCity.SelectedValue = ds.Tables[4].Rows[0]["City_Id"].ToString();
                    txtZipCode.Text = ds.Tables[4].Rows[0]["ZipCode"].ToString();
                    ddlContactType.SelectedValue = ds.Tables[4].Rows[0]["ContactType_Id"].ToString();
                    txtTelephone.Text = ds.Tables[4].Rows[0]["TelephoneNo"].ToString();
                    txtMobileNo.Text = ds.Tables[4].Rows[0]["MobileNo"].ToString();
                    txtFax.Text = ds.Tables[4].Rows[0]["FaxNo"].ToString();
                    txtWebSite.Text = ds.Tables[4].Rows[0]["WebSite"].ToString();
                }
                else
                {
                    // Without a stored contact row, the dropdowns fall back to these fixed preset
                    // ids.
                    ddlCountry.SelectedValue = "1";
                    ddlState.SelectedValue = "31";
                    ddlCity.SelectedValue = "1";
                }
            }
        }
        /// <summary>
        /// Saves the contact form for the selected user and contact ids. On success the repeater is
        /// rebound from the database.
        /// </summary>
        protected void btnContactSubmit_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                SelectedAcount();

                PLAdminContact pl = new PLAdminContact();
                pl.Address1 = txtAddress1.Text;
                pl.Address2 = txtAddress2.Text;
                // Convert.ToInt32 throws on non-numeric values. Placeholder items such as "-Select
                // City-" carry "0" and convert to 0.
                pl.Country_Id = Convert.ToInt32(ddlCountry.SelectedValue);
                pl.State_Id = Convert.ToInt32(ddlState.SelectedValue);
                pl.City_Id = Convert.ToInt32(ddlCity.SelectedValue);
                pl.ZipCode = txtZipCode.Text;
                pl.ContactType_Id = Convert.ToInt32(ddlContactType.SelectedValue);
                pl.TelephoneNo = txtTelephone.Text;
                pl.MobileNo = txtMobileNo.Text;
                pl.FaxNo = txtFax.Text;
                pl.WebSite = txtWebSite.Text;

                pl.User_Id = pladminUser.Selected_UserId;
                pl.Contact_Id = pladminUser.Selected_Contact_Id;

                blAdminContact = new BLAdminContact();

                int result = blAdminContact.SaveContact(pl);


                if (result > 0)
                {
                    LabelContactMessage.InnerHtml = "Contact successfully updated.";
                    this.BindContacts();
                    LabelContactMessage.Style.Add("display", "block");
                }
                else
                {
                    LabelContactMessage.InnerHtml = "Contact saving failed.";
                    LabelContactMessage.Style.Add("display", "block");
                }
            }

            this.CallTab(3);
        }
        /// <summary>
        /// Rebinds only the state list for the chosen country, then resets the city list to a
        /// single "-Select City-" item with value "0" until a state is picked. An unparsable id is
        /// passed as 0.
        /// </summary>
        private void BindStates(string strCountryId)
        {
            int countryId = 0;
            int.TryParse(strCountryId, out countryId);

            blAdminContact = new BLAdminContact();
            DataSet ds = blAdminContact.GetStates(countryId);
            if (ds.Tables.Count > 0)
            {
                ddlState.DataSource = ds.Tables[0].DefaultView;
                ddlState.DataBind();
            }

            ddlCity.Items.Clear();
            ddlCity.Items.Add(new ListItem("-Select City-", "0"));
        }
        protected void ddlState_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BindCities(ddlState.SelectedItem.Value);
            this.CallTab(3);
        }

        /// <summary>
        /// Rebinds the city list for the chosen state. An unparsable state id is passed as 0.
        /// </summary>
        private void BindCities(string strStateId)
        {
            int stateId = 0;
            int.TryParse(strStateId, out stateId);

            blAdminContact = new BLAdminContact();
            DataSet ds = blAdminContact.GetCities(stateId);

            if (ds.Tables.Count > 0)
            {
                ddlCity.DataSource = ds.Tables[0].DefaultView;
                ddlCity.DataBind();
            }
        }
        #endregion


        /// <summary>
        /// Reads user_Id from the query string into a new pladminUser. A missing or non-numeric
        /// value leaves Selected_UserId at 0, which the page treats as creating a new user. Values
        /// such as "12" give 12.
        /// </summary>
        private void SelectedAcount()
        {
            if (Request.QueryString["user_Id"] != null)
            {
                pladminUser = new PLAdminUser();

                int userId = 0;
                int.TryParse(Request.QueryString["user_Id"].ToString(), out userId);

                pladminUser.Selected_UserId = userId;

            }
            else
            {
                pladminUser = new PLAdminUser();
            }
        }
    }
}
