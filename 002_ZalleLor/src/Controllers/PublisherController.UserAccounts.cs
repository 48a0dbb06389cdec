/*
 * Handles the form work behind a publisher's user management: validating and saving new or edited
 * users, checking an email before linking an existing account, linking that account with a role,
 * emailing the added user, and bulk removal. Every helper reports back through the shared
 * pagemessage and pagemessagetype fields and through flags on UserModel (AddUser, AddNewUser) that
 * decide which form the view shows next. Validation failures are appended with "<br/>" so several
 * can show at once, while outcome messages overwrite whatever was there. A typical add runs one of
 * the email-search helpers first, then AddExistingUser or UserSaveAction, then SendmailtoUser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ZalleLor.Models;
using ZalleLor.Repository;
using System.IO;
using System.Text.RegularExpressions;
using System.Net.Mail;
using ZalleLor.Utilities;

namespace ZalleLor.Controllers
{
    public partial class PublisherController : Controller
    {
        /// <summary>
        /// Returns false and adds a message when no "radio" field was posted, which means no user
        /// was picked.
        /// </summary>
        private bool ValidateApplyChangesData()
        {
            bool isvalid = true;

            if (Request.Form["radio"] == null)
            {
                pagemessage += "* Please select user<br/>";
                isvalid = false;
            }
            return isvalid;
        }

        /// <summary>
        /// Runs every rule rather than stopping at the first failure, appending one line to
        /// pagemessage per failure, so the user sees all problems together. Email is required, must
        /// pass IsValidEmail and may be at most 75 characters. First and last names are required
        /// with at most 20 characters each, and a role must be chosen.
        /// </summary>
        private bool ValidateUserForm(UserModel model)
        {
            bool isvalid = true;

            if (string.IsNullOrEmpty(model.User.Email))
            {
                pagemessage += "* Email is required.<br/>";
                isvalid = false;
            }
            else
            {
                if (!IsValidEmail(model.User.Email))
                {
                    pagemessage += "* Email is invalid.<br/>";
                    isvalid = false;
                }
                else
                {
                    if (model.User.Email.Length > 75)
                    {
                        pagemessage += "* Email must be less than 75 chars.<br/>";
                        isvalid = false;
                    }
                }
            }

            string confirmPassword;

            // A UserId of 0 marks a new user. A new user must give a password of 6 to 10
            // characters that matches the posted ConfirmPassword.
            if (model.User.UserId == 0)
            {
                if (string.IsNullOrEmpty(model.User.Password))
                {
                    pagemessage += "* Password is required.<br/>";
                    isvalid = false;
                }
                else
                {
                    if (model.User.Password.Length > 10 || model.User.Password.Length < 6)
                    {
                        pagemessage += "* Password must be between 6 - 10 chars.<br/>";
                        isvalid = false;
                    }
                    else
                    {
                        // The posted confirmation is copied onto the model only when it is
                        // non-empty, so a redisplayed form can show it again.
                        confirmPassword = string.Empty;
                        if (string.IsNullOrEmpty(Request.Form["ConfirmPassword"]))
                            confirmPassword = "";
                        else
                        {
                            confirmPassword = Request.Form["ConfirmPassword"].ToString();
                            model.ConfirmPassword = confirmPassword;
                        }
                        if (!IsPasswordMatch(model.User.Password, confirmPassword))
                        {
                            pagemessage += "* Password doesn't match.<br/>";
                            isvalid = false;
                        }
                    }
                }
            }
            else
            {
                // For an edit, the password field starts empty (see UserEditDataLoad), so the
                // length and match rules apply only when a new password was typed.
                if (model.User.Password != null)
                {
                    if (model.User.Password.Length > 10 || model.User.Password.Length < 6)
                    {
                        pagemessage += "* Password must be between 6 - 10 chars.<br/>";
                        isvalid = false;
                    }
                    else
                    {
                        confirmPassword = string.Empty;
                        if (string.IsNullOrEmpty(Request.Form["ConfirmPassword"]))
                            confirmPassword = "";
                        else
                        {
                            confirmPassword = Request.Form["ConfirmPassword"].ToString();
                            model.ConfirmPassword = confirmPassword;
                        }
                        if (!IsPasswordMatch(model.User.Password, confirmPassword))
                        {
                            pagemessage += "* Password doesn't match.<br/>";
                            isvalid = false;
                        }

                    }

                }
                else
                {
                    // When Password is null but ConfirmPassword was filled in, the length rule is
                    // applied to ConfirmPassword, and it is then compared with Password through
                    // IsPasswordMatch.
                    if (!string.IsNullOrEmpty(Request.Form["ConfirmPassword"]))
                    {
                        if (Request.Form["ConfirmPassword"].Length > 10 || Request.Form["ConfirmPassword"].Length < 6)
                        {
                            pagemessage += "* Password must be between 6 - 10 chars.<br/>";
                            isvalid = false;
                        }
                        else
                        {
                            confirmPassword = string.Empty;
                            if (string.IsNullOrEmpty(Request.Form["ConfirmPassword"]))
                                confirmPassword = "";
                            else
                            {
                                confirmPassword = Request.Form["ConfirmPassword"].ToString();
                                model.ConfirmPassword = confirmPassword;
                            }
                            if (!IsPasswordMatch(model.User.Password, confirmPassword))
                            {
                                pagemessage += "* Password doesn't match.<br/>";
                                isvalid = false;
                            }
                        }
                    }
                }
            }

            if (string.IsNullOrEmpty(model.User.FirstName))
            {
                pagemessage += "* First Name is required.<br/>";
                isvalid = false;
            }
            else
            {
                if (model.User.FirstName.Length > 20)
                {
                    pagemessage += "* First Name can be less than 20 chars.<br/>";
                    isvalid = false;
                }
            }

            if (string.IsNullOrEmpty(model.User.LastName))
            {
                pagemessage += "* Last Name is required.<br/>";
                isvalid = false;
            }
            else
            {
                if (model.User.LastName.Length > 20)
                {
                    pagemessage += "* Last Name can be less than 20 chars.<br/>";
                    isvalid = false;
                }
            }

            // A RoleId of 0 means no role was picked in the form.
            if (model.RefUser.RoleId == 0)
            {
                pagemessage += "* Please select Role.<br/>";
                isvalid = false;
            }

            return isvalid;
        }
        /// <summary>
        /// Loads the user as seen by the given current user and role, and splits it into the Users
        /// and RefUsers parts of the model. The stored password moves into EditPassword and the
        /// form fields are blanked. The edit form then shows an empty password, and UserSaveAction
        /// can restore the stored value when nothing new is typed.
        /// </summary>
        private void UserEditDataLoad(int Id, int cid, int rid, ref UserModel model)
        {
            UserListModel userlistmodel = usersRepository.GetUsersbyIdandcurrentuserid(Id, cid, rid);
            model.User = new Users { UserId = userlistmodel.UserId, Email = userlistmodel.Email, Password = userlistmodel.Password, FirstName = userlistmodel.FirstName, LastName = userlistmodel.LastName, CompanyLogo = userlistmodel.CompanyLogo, CompanyName = userlistmodel.CompanyName };
            model.RefUser = new RefUsers { ChildUserId = userlistmodel.ChildUserId, RoleId = userlistmodel.RoleId, ParentUserId = userlistmodel.ParentUserId, RefUserId = userlistmodel.RefUserId };
            if (model.User.Password != null)
            {
                model.EditPassword = model.User.Password;
                model.User.Password = string.Empty;
                model.ConfirmPassword = string.Empty;
            }
        }

        /// <summary>
        /// Validates first and does nothing else but flag the form when validation fails. A new
        /// user gets the publisher as parent, a password passed through GetMD5HashData and creation
        /// stamps before InsertUser. An edit rehashes a typed password or falls back to
        /// EditPassword before UpdateUser. A false result from either repository call is reported
        /// as the email already existing.
        /// </summary>
        private void UserSaveAction(UserModel model)
        {
            bool isInserted = false;
            RefUsers refusers = new RefUsers();
            Users users = new Users();

            if (ValidateUserForm(model))
            {
                stringCryptography = new StringCryptography();
                // Every user saved here is marked as a standard, active user, whatever role was
                // chosen.
                model.User.UserTypeId = Convert.ToInt32(UserTypes.StandardUser);
                model.User.UserStatus = true;
                if (model.User.UserId == 0)
                {
                    model.RefUser.ParentUserId = accessAccount.PublisherUserId;
                    model.User.Password = stringCryptography.GetMD5HashData(model.User.Password);
                    model.User.CreatedDate = DateTime.Now;
                    model.User.CreatedUserId = accessAccount.CurrentUserId;
                    isInserted = usersRepository.InsertUser(model);
                    if (isInserted)
                    {

                        pagemessage = model.User.Email + " created successfully.";
                        // ModelState.Clear makes the view render from the model instead of the
                        // posted values, so the form comes back cleared.
                        ModelState.Clear();
                        pagemessagetype = "savesuccess";
                    }
                    else
                    {
                        pagemessagetype = "saveerror";
                        pagemessage = model.User.Email + " already exists.";
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(model.User.Password))
                        model.User.Password = stringCryptography.GetMD5HashData(model.User.Password);
                    else
                        model.User.Password = model.EditPassword;

                    model.User.ModifiedDate = DateTime.Now;
                    model.User.ModifiedUserId = accessAccount.CurrentUserId;
                    isInserted = usersRepository.UpdateUser(model);
                    if (isInserted)
                    {
                        ModelState.Clear();
                        pagemessage = model.User.Email + " updated successfully.";
                        // The message is built before the model is reset, because the reset drops
                        // the email it quotes.
                        model.RefUser = new RefUsers();
                        model.User = new Users();
                        pagemessagetype = "savesuccess";
                    }
                    else
                    {
                        pagemessagetype = "saveerror";
                        pagemessage = model.User.Email + " already exists.";
                    }
                }
            }
            else
            {
                // AddNewUser keeps the new-user form open so the listed errors can be corrected.
                pagemessagetype = "saveerror";
                model.AddNewUser = true;
            }
        }

        /// <summary>
        /// Searches the publisher's users for the posted "searchuser" text within the current
        /// roleId and reports the number of hits. When the field is empty nothing happens and the
        /// messages are left unchanged.
        /// </summary>
        private void UserSearchAction(UserModel model)
        {
            if (!string.IsNullOrEmpty(Request.Form["searchuser"]))
            {
                string keyword = Request.Form["searchuser"].ToString();
                if (keyword.Length > 0)
                {
                    model.UserList = usersRepository.GetUsersSearchResults(accessAccount.PublisherUserId, keyword, roleId);
                    pagemessagetype = "info";
                    pagemessage = "Search Result(s) Found (" + model.UserList.Count() + ")";
                }
                else
                {
                    pagemessagetype = "info";
                    pagemessage = "No Search text entered.";
                }
            }
        }

        /// <summary>
        /// Decides the next step when an admin-side user is added by email. After the required and
        /// length checks, an email already linked to this publisher ends with an "Already added"
        /// message naming its role, and the signed-in user's own email is refused. Otherwise
        /// SearchEmail chooses AddUser, which links an existing account, or AddNewUser, which
        /// creates a new one. An email that then fails IsValidEmail clears the message, reports it
        /// as invalid and turns AddNewUser off.
        /// </summary>
        private void UserSearchActionToaddAdmin(UserModel model)
        {
            bool isvalid = true;

            if (string.IsNullOrEmpty(model.User.Email))
            {
                pagemessagetype = "saveerror";
                pagemessage += "* Email is required.<br/>";
                isvalid = false;
            }
            else
            {
                if (model.User.Email.Length > 75)
                {
                    pagemessagetype = "saveerror";
                    pagemessage += "* Email must be less than 75 chars.<br/>";
                    isvalid = false;
                }
                else
                {
                    model.UserListonemail = usersRepository.GetUserListonEmailAdmin(accessAccount.PublisherUserId, model);
                    if (model.UserListonemail != null)
                    {
                        pagemessagetype = "saveerror";
                        pagemessage = "Already added this user as  " + model.UserListonemail.RoleName;
                    }
                    else
                    {
                        if (accessAccount.DisplayName == model.User.Email)
                        {
                            pagemessagetype = "saveerror";
                            pagemessage = "Sorry you cannot add yourself in user role";
                        }
                        else
                        {
                            isvalid = usersRepository.SearchEmail(model);
                            if (isvalid)
                            {
                                pagemessagetype = "";
                                pagemessage = "";
                                model.AddUser = true;
                            }
                            else
                            {
                                pagemessagetype = "";
                                pagemessage = " ";
                                model.AddNewUser = true;
                            }
                            if (!IsValidEmail(model.User.Email))
                            {
                                // pagemessage is nulled first so that the += below leaves only the
                                // invalid-email line.
                                pagemessage = null;
                                pagemessagetype = "saveerror";
                                pagemessage += "* Email is invalid.<br/>";
                                isvalid = false;
                                model.AddNewUser = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same steps as UserSearchActionToaddAdmin. The already-linked check uses
        /// GetUserListonEmailStudent instead, so it looks at this publisher's students.
        /// </summary>
        private void UserSearchActionToaddStudent(UserModel model)
        {
            bool isvalid = true;

            if (string.IsNullOrEmpty(model.User.Email))
            {
                pagemessagetype = "saveerror";
                pagemessage += "* Email is required.<br/>";
                isvalid = false;
            }
            else
            {
                if (model.User.Email.Length > 75)
                {
                    pagemessagetype = "saveerror";
                    pagemessage += "* Email must be less than 75 chars.<br/>";
                    isvalid = false;
                }
                else
                {
                    model.UserListonemail = usersRepository.GetUserListonEmailStudent(accessAccount.PublisherUserId, model);
                    if (model.UserListonemail != null)
                    {
                        pagemessagetype = "saveerror";
                        pagemessage = "Already added this user as  " + model.UserListonemail.RoleName;
                    }
                    else
                    {
                        if (accessAccount.DisplayName == model.User.Email)
                        {
                            pagemessagetype = "saveerror";
                            pagemessage = "Sorry you cannot add yourself in user role";
                        }
                        else
                        {
                            isvalid = usersRepository.SearchEmail(model);
                            if (isvalid)
                            {
                                pagemessagetype = "";
                                pagemessage = "";
                                model.AddUser = true;
                            }
                            else
                            {
                                pagemessagetype = "";
                                pagemessage = " ";
                                model.AddNewUser = true;
                            }
                            if (!IsValidEmail(model.User.Email))
                            {
                                pagemessage = null;
                                pagemessagetype = "saveerror";
                                pagemessage += "* Email is invalid.<br/>";
                                isvalid = false;
                                model.AddNewUser = false;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Links an existing account to the publisher under the chosen role through InsertRefUser.
        /// When no role was picked, AddUser stays true so the role picker is shown again.
        /// </summary>
        private void AddExistingUser(UserModel model)
        {
            bool isadded = false;
            if (model.RefUser.RoleId == 0)
            {
                pagemessagetype = "saveerror";
                pagemessage += "* Please select role.<br/>";
                isadded = false;
                model.AddUser = true;
            }
            else
            {
                model.RefUser.ParentUserId = accessAccount.PublisherUserId;
                model.User.CreatedDate = DateTime.Now;
                isadded = usersRepository.InsertRefUser(model);
                if (isadded)
                {
                    ModelState.Clear();
                    pagemessage = model.User.Email + " created successfully.";
                    pagemessagetype = "savesuccess";
                }
                else
                {
                    pagemessagetype = "saveerror";
                    pagemessage = model.User.Email + " could not be added.";
                }
            }
        }

        /// <summary>
        /// Copies the form email into RequestMail and enables mailing only when that is non-empty.
        /// The mail goes out only when SearchEmail reports the email. For a "send_request" where a
        /// password was given, the confirmed password is also kept on model.userpassword.
        /// </summary>
        private void SendmailtoUser(UserModel model, string storeType)
        {
            bool isvalid = true;
            if (model.User.Email != null)
                model.RequestMail = model.User.Email;
            model.IsRequestMailEnabled = !string.IsNullOrEmpty(model.RequestMail);
            isvalid = usersRepository.SearchEmail(model);
            if (model.User.Password != null)
            {
                if (storeType == "send_request" && !string.IsNullOrEmpty(model.RequestMail))
                {
                    model.userpassword = model.ConfirmPassword;
                }
            }
            if (isvalid)
            {
                SendMailtoregUser(model, storeType);

            }
        }

        /// <summary>
        /// Builds and sends the HTML notice, but only when mailing is enabled and storeType is
        /// "send_request". A RoleId of 3 uses the student lookup and any other role uses the admin
        /// lookup. The record found supplies the role name and the receiver's first name. Username
        /// and password lines appear in the body only when model.User.Password is set.
        /// </summary>
        private void SendMailtoregUser(UserModel model, string storeType)
        {
            string mailbody = null;
            string emailMessage = null;
            if (model.IsRequestMailEnabled && storeType == "send_request")
            {
                // Requests served from localhost use a fixed base for image links. All others use
                // the request's host name followed by a slash, with no scheme.
                string server_base_url = Request.Url.Host.Contains("localhost") ? "http://portal.example/" : Request.Url.Host + "/";


                string host_port = Request.Url.GetLeftPart(UriPartial.Authority) + "/";

                if (model.RefUser.RoleId == 3)
                {
                    model.UserListonemail = usersRepository.GetUserListonEmailStudent(accessAccount.PublisherUserId, model);
                    if (model.User.Password == null)
                    {
                        mailbody = "<br/> <br/>You have been added as  " + model.UserListonemail.RoleName + "&nbsp;by&nbsp;" + accessAccount.DisplayName + "<br/><br/>\r\n                       Please <a href='" + host_port + "Account/SignIn'>click here</a>  to Sign in;\r\n                         \r\n                                    If any problem to view the link please copy & paste the below url to continue.<br/> \r\n                                    " + host_port + "Account/SignIn<br/><br/> ";
                    }
                    else
                    {
                        mailbody = "<br/> <br/>You have been added as  " + model.UserListonemail.RoleName + "&nbsp;by&nbsp;" + accessAccount.DisplayName + "<br/><br/>Your Username : " + model.RequestMail + " <br/><br/> Your Password : " + model.ConfirmPassword + " <br/><br/>\r\n                       Please <a href='" + host_port + "Account/SignIn'>click here</a> to Sign in;\r\n                         \r\n                                    If any problem to view the link please copy & paste the below url to continue.<br/> \r\n                                    " + host_port + "Account/SignIn<br/><br/> ";
                    }
                }
                else
                {
                    model.UserListonemail = usersRepository.GetUserListonEmailAdmin(accessAccount.PublisherUserId, model);
                    if (model.User.Password == null)
                    {
                        mailbody = "<br/> <br/>You have been added as  " + model.UserListonemail.RoleName + "&nbsp;by&nbsp;" + accessAccount.DisplayName + "<br/><br/>\r\n                       Please <a href='" + host_port + "Account/SignIn'>click here</a> to Sign in;\r\n                         \r\n                                    If any problem to view the link please copy & paste the below url to continue.<br/> \r\n                                    " + host_port + "Account/SignIn<br/><br/> ";
                    }
                    else
                    {
                        mailbody = "<br/> <br/>You have been added as  " + model.UserListonemail.RoleName + "&nbsp;by&nbsp;" + accessAccount.DisplayName + "<br/><br/>Your Username : " + model.RequestMail + " <br/><br/> Your Password : " + model.ConfirmPassword + " <br/><br/>\r\n                       Please <a href='" + host_port + "Account/SignIn'>click here</a> to Sign in;\r\n                         \r\n                                    If any problem to view the link please copy & paste the below url to continue.<br/> \r\n                                    " + host_port + "Account/SignIn<br/><br/> ";

                    }
                }

                // The template's placeholders @TodayDate, @Receiver, @BodyContent and
                // @ClassImageLocation are replaced one after another in the text read from disk.
                string body_path = Server.MapPath("/Content/newsletter-template/Useraddress.htm");
                string readbodyContents = System.IO.File.ReadAllText(body_path);
                string formatdata = Regex.Replace(readbodyContents, "@TodayDate", DateTime.Now.ToString("MMMM dd, yyyy"));
                formatdata = Regex.Replace(formatdata, "@Receiver", model.UserListonemail.FirstName);
                // In a Regex.Replace replacement string "$" starts a substitution, so every "$" in
                // the body is doubled to "$$" to come out literally.
                formatdata = Regex.Replace(formatdata, "@BodyContent", mailbody.Replace("$", "$$"));
                formatdata = Regex.Replace(formatdata, "@ClassImageLocation", server_base_url + "Content");
                // The sender address is built from the publisher's DisplayName, so DisplayName has
                // to be a valid email address here.
                MailAddress fromAddress = new MailAddress(accessAccount.DisplayName, "PF University");
                MailAddress toAddress = new MailAddress(model.RequestMail);
                string fromDisplayName = accessAccount.DisplayName + " has sent request from ZalleLor";
                string subject = fromDisplayName;
                string body = formatdata;

                // An SmtpClient built without arguments takes its host, port and credentials from
                // the application's mailSettings configuration.
                SmtpClient smtp = new SmtpClient();
                MailMessage message = new MailMessage(fromAddress, toAddress)
                {
                    Subject = subject,
                    Body = body,
                    IsBodyHtml = true,
                };
                // The using block disposes the message whether or not sending succeeds. A send
                // failure puts the full exception text into the page message with type "error".
                using (message)
                {
                    try
                    {
                        smtp.Send(message);
                        pagemessage = "Request has been sent to " + model.RequestMail;
                    }
                    catch (Exception ex)
                    {
                        pagemessage = ex.ToString();
                        pagemessagetype = "error";
                    }
                }

            }
        }

        /// <summary>
        /// Applies the action chosen in "select" to every user id posted in the "chk" fields. Only
        /// "remove" is handled. Each id goes to DeleteUser under the publisher, and the results are
        /// collected. Any single false reports a partial failure, otherwise success is reported.
        /// Nothing happens unless both fields were posted.
        /// </summary>
        private void UserBulkAction(FormCollection collection)
        {
            if (Request.Form["chk"] != null && Request.Form["select"] != null)
            {
                int count = collection.GetValues("chk").Count();
                string action = collection.GetValues("select")[0].ToLower();
                switch (action)
                {
                    case "remove":
                        List<bool> isRemoved = new List<bool>();
                        int userid = accessAccount.PublisherUserId;
                        for (int i = 0; i < count; i++)
                        {
                            // int.Parse throws on a non-numeric id, which ends the loop with any
                            // earlier deletions already done.
                            int id = int.Parse(collection.GetValues("chk")[i].ToString());
                            // A null IsAdmin counts as not admin. In that case deletes use roleId
                            // 3, and the field keeps that value for the rest of the request.
                            if (IsAdmin == null || !(bool)IsAdmin)
                            {
                                roleId = 3;
                            }
                            bool isdeleted = usersRepository.DeleteUser(id, userid, roleId);
                            isRemoved.Add(isdeleted);
                        }
                        if (isRemoved.Contains(false))
                        {
                            pagemessagetype = "error";
                            pagemessage = "Some user(s) can't delete. It may have refer in Content(s) or Class(s)";
                        }
                        else
                        {
                            pagemessagetype = "success";
                            pagemessage = "User(s) removed successfully.";
                        }
                        break;

                    // Any other action text only produces a warning, and no user is changed.
                    default:
                        pagemessagetype = "warning";
                        pagemessage = "No Action Selected";
                        break;
                }
            }
        }

    }
}
