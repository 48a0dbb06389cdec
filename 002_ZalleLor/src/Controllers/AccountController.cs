/*
 * Runs the account pages of an ASP.NET MVC site: registration, sign-in, viewing and editing a
 * profile, changing a password, and the forgot/reset password flow. Each GET action builds a model
 * and returns its view. Most POST actions call a private helper that validates input, adds
 * messages to the pagemessage and pagemessagetype fields, and returns either a redirect or null.
 * On null the action shows the same view again with those messages. Signed-in state is kept in
 * Session["AccessModel"]: sign-in, registration and profile saving write it, and
 * UserAuthentication reads it into accessAccount before a protected action uses it. Password reset
 * checks a timestamp saved on the user row and the Session["ResetPasswordUserId"] entry, and
 * allows a 15-minute window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;

using ZalleLor.Models;
using ZalleLor.Utilities;
using ZalleLor.DAL;
using ZalleLor.Repository;


namespace ZalleLor.Controllers
{
    public class AccountController : Controller
    {
        #region Variable(s)

        /// <summary>
        /// Created anew inside each method that hashes or encrypts, not in the constructor, so it
        /// is null until one of those methods runs.
        /// </summary>
        StringCryptography stringCryptography;
        /// <summary>
        /// Each controller instance gets its own repository over its own new SQLDBContext, so
        /// nothing at this level is shared between instances.
        /// </summary>
        IUsersRepository usersRepository;

        /// <summary>
        /// Null until UserAuthentication runs. After that it holds either the session AccessModel
        /// or an empty AccessModel whose CurrentUserId is 0. Protected actions read CurrentUserId
        /// right after calling UserAuthentication, so that call must come first or the read throws
        /// NullReferenceException.
        /// </summary>
        private AccessModel accessAccount = null;
        /// <summary>
        /// Validators build this up as HTML fragments, each ending in "&lt;br/&gt;". The POST
        /// actions then copy it into the model's ValidationMessage. It starts empty for each
        /// controller instance.
        /// </summary>
        private string pagemessage = string.Empty;
        /// <summary>
        /// Values set in this class are "success", "error" and "saveerror". Helpers that fail
        /// validation set it even when no text was added to pagemessage.
        /// </summary>
        private string pagemessagetype = string.Empty;

        /// <summary>
        /// Static, so it is read from GlobalSettings.UploadFolder once, when the class is first
        /// used. SaveNewLogo builds the logo folder under it.
        /// </summary>
        private static string mainFolder = GlobalSettings.UploadFolder;

        #endregion

        #region Class constructor(s)

        public AccountController()
        {
            // The only place the repository is assigned; every action relies on it being set here.
            this.usersRepository = new UsersRepository(new SQLDBContext());
        }

        #endregion

        #region Page Actions(s)

        /// <summary>
        /// Empty registration form. The email may be prefilled from Session["SignUpEmail"].
        /// </summary>
        public ActionResult Registration()
        {
            ViewBag.Title = "ZalleLor - Registration";

            UserModel model = new UserModel();
            // Reads the session email once and then clears it, so a page refresh shows an empty
            // email.
            DefaultRegistrationDataLoad(model);

            return View(model);
        }

        /// <summary>
        /// Login form. When a "Login" cookie exists, the email is prefilled and RememberMe is
        /// ticked.
        /// </summary>
        public ActionResult SignIn()
        {
            ViewBag.Title = "ZalleLor - Login";

            SignInModel model = new SignInModel();
            GetSignInCookies(ref model);

            return View(model);
        }

        public ActionResult MyProfile()
        {
            // Sets accessAccount and ViewBag header values. It returns a redirect to SignIn only
            // when the session holds no AccessModel, and null otherwise.
            ActionResult pageAuthenticationResult = this.UserAuthentication();

            if (this.accessAccount.CurrentUserId == 0)
            {
                return pageAuthenticationResult;
            }
            else
            {
                UserModel model = new UserModel();
                // Fills model.User and model.RefUser from the database. The stored password hash
                // is moved into EditPassword and cleared from the form.
                UserDataLoad(accessAccount.CurrentUserId, ref model);

                DefaultUserDataLoad(model);
                // GetPageRights also sets the ViewBag permission flags, so it must run before the
                // view renders.
                model.PageRightsList = GetPageRights();

                SetMenuProperties("", "Account Summary", "View Profile");

                // The "edit" POST path sets this to true through EditProfileDataLoad. The GET
                // always starts with false.
                ViewBag.IsEditProfile = false;
                return View(model);
            }
        }

        public ActionResult ChangePassword()
        {
            // Same check as MyProfile: without a session the user is sent to SignIn before any
            // model is built.
            ActionResult pageAuthenticationResult = this.UserAuthentication();

            if (this.accessAccount.CurrentUserId == 0)
            {
                return pageAuthenticationResult;
            }
            else
            {
                ChangePasswordModel model = new ChangePasswordModel();

                SetMenuProperties("", "Account Summary", "Change Password");

                return View(model);
            }
        }

        /// <summary>
        /// No sign-in needed; the form only asks for an email.
        /// </summary>
        public ActionResult ForgotPassword()
        {
            ForgotPasswordModel model = new ForgotPasswordModel();
            return View(model);
        }

        /// <summary>
        /// The token is the encrypted user id created by the ForgotPassword POST. Decrypting it
        /// gives that id back as text.
        /// </summary>
        public ActionResult ResetPassword(string token)
        {
            ForgotPasswordModel model = new ForgotPasswordModel();
            model.UserForm = new Users();
            model.IsForgotSessionExpired = false;

            stringCryptography = new StringCryptography();
            string Tempkey = stringCryptography.Decryptdata(Convert.ToString(token));

            // Convert.ToInt32 throws FormatException if the decrypted text is not a number. A null
            // string gives 0.
            model.UserForm.UserId = Convert.ToInt32(Tempkey);

            // The row's ForgotPassTokenReq is the time the reset email was requested.
            Users _user = this.usersRepository.GetUserByID(model.UserForm.UserId);

            // The link works for 15 minutes after the request. For example, a request made at
            // 10:00 expires once the clock passes 10:15.
            if (Convert.ToDateTime(_user.ForgotPassTokenReq).AddMinutes(15) < DateTime.Now)
            {
                model.IsForgotSessionExpired = true;
                Session["ResetPasswordUserId"] = null;
            }
            else
            {
                // Stores the user id in the session so the POST can check that it resets the same
                // account this link was opened for.
                Session["ResetPasswordUserId"] = model.UserForm.UserId;
            }

            return View(model);
        }

        #endregion

        #region Click Event(s)

        [HttpPost]
        public ActionResult Registration(UserModel model)
        {
            ViewBag.Title = "ZalleLor - Registration";

            // A non-null result is the redirect to Reader/ClassSubscription after a successful
            // insert and automatic sign-in.
            ActionResult _resultRedirect = SaveRegistration(model);

            // On failure, the messages SaveRegistration collected go back to the same view with
            // the posted values.
            if (_resultRedirect != null) return _resultRedirect;
            else
            {
                model.ValidationMessage = pagemessage;
                model.ValidationMessageType = pagemessagetype;
                return View("Registration", model);
            }
        }

        [HttpPost]
        public ActionResult SignIn(SignInModel model)
        {
            ViewBag.Title = "ZalleLor - Login";

            // A non-null result is the redirect to Reader/Dashboard. Null means validation or the
            // credentials check failed.
            ActionResult _resultRedirect = SignInNow(model);
            
            if (_resultRedirect != null) return _resultRedirect;
            else
            {
                model.ValidationMessage = pagemessage;
                model.ValidationMessageType = pagemessagetype;
                return View("SignIn", model);
            }
        }

        [HttpPost]
        public ActionResult MyProfile(UserModel model, FormCollection collection, string btnsave = "")
        {
            ActionResult pageAuthenticationResult = this.UserAuthentication();

            if (this.accessAccount.CurrentUserId == 0)
            {
                return pageAuthenticationResult;
            }
            else
            {
                // ToLower makes "Save" and "save" both match.
                if (btnsave.ToLower() == "save")
                {
                    ViewBag.IsSaveProfile = true;
                    // Reuses pageAuthenticationResult, which is null at this point because
                    // authentication passed. It becomes non-null only when SaveProfile succeeds
                    // and returns its redirect.
                    pageAuthenticationResult = SaveProfile(model);
                }
                else if (btnsave.ToLower() == "edit")
                {
                    // Reloads the stored user into the form and turns on edit mode.
                    EditProfileDataLoad(ref model);
                }

                // Makes sure the view never gets null lists or a null User or RefUser, whichever
                // branch ran.
                DefaultUserDataLoad(model);

                SetMenuProperties("", "Account Summary", "Edit Profile");

                model.ValidationMessage = pagemessage;
                model.ValidationMessageType = pagemessagetype;

                // Null means either no save happened or the save failed, so the form is shown
                // again with the messages.
                if (pageAuthenticationResult == null)
                    return View(model);
                else
                    return pageAuthenticationResult;
            }
        }

        [HttpPost]
        public ActionResult ChangePassword(ChangePasswordModel model)
        {
            ActionResult pageAuthenticationResult = this.UserAuthentication();

            if (this.accessAccount.CurrentUserId == 0)
            {
                return pageAuthenticationResult;
            }
            else
            {
                // model is passed by ref because a successful change replaces it with a blank
                // ChangePasswordModel, which clears the password fields the view shows.
                SaveChangePassword(ref model);

                SetMenuProperties("", "Account Summary", "Change Password");

                model.ValidationMessage = pagemessage;
                model.ValidationMessageType = pagemessagetype;

                return View(model);
            }
        }

        [HttpPost]
        public ActionResult ForgotPassword(ForgotPasswordModel model)
        {
            // Looks up the account by the posted email. Null means no account uses that email.
            model.UserForm = this.usersRepository.GetUserbyEmail(model.Email);

            if (model.UserForm != null)
            {
                // Starts the 15-minute window that both ResetPassword actions check. A second
                // request restarts it for that user.
                model.UserForm.ForgotPassTokenReq = DateTime.Now;

                this.usersRepository.UpdateUser(model.UserForm);
                this.usersRepository.Save();

                this.stringCryptography = new StringCryptography();
                // The token in the link is the encrypted user id; ResetPassword(string token)
                // decrypts it.
                string _key = this.stringCryptography.Encryptdata(Convert.ToString(model.UserForm.UserId));

                string hosturlpath = Request.Url.GetLeftPart(UriPartial.Authority) + "/";

                MailMessage mail = new MailMessage("no-reply@portal.example", model.UserForm.Email);
                mail.Subject = "Password reset request";

                // The body contains the reset link twice: once as a link and once as plain text to
                // copy.
                mail.Body = "<br/> <br/>You have been requested for forgotpassword <br/> <br/> " +
                    "\r\n                \r\n                                    " +
                    "Please <a href='" + hosturlpath + "Account/ResetPassword?token=" + _key + "'>click here</a> to access forgotpassword details.<br/><br/> " +
                    "\r\n                \r\n                                    " +
                    "If any problem to view the link please copy & paste the below url to continue.<br/><br/>\r\n                                    " +
                    hosturlpath + "Account/ResetPassword?token=" + _key + "<br/><br/> ";


                mail.IsBodyHtml = true;
                // With no arguments, SmtpClient takes host and port from the application's mail
                // settings in configuration.
                SmtpClient smtp = new SmtpClient();

                // A send error leaves the action as an exception. IsForgotSuccess is set only
                // after Send returns.
                smtp.Send(mail);
                model.IsForgotSuccess = true;
            }
            else
            {
                // Shown only when the email lookup returned null. No mail is sent and the row is
                // not changed.
                model.ValidationMessage = "No Account Found with that Email";
                model.ValidationMessageType = "error";
            }

            return View(model);
        }

        [HttpPost]
        public ActionResult ResetPassword(ForgotPasswordModel model, string btnsubmit)
        {
            // The user id comes from the posted form, not from the session.
            int _userId = Convert.ToInt32(model.UserForm.UserId);

            object _resetUserId = Session["ResetPasswordUserId"];
            // The session must hold the id stored by the GET for this same user. A missing entry
            // or a different id is treated as an expired link.
            if (_resetUserId == null || Convert.ToInt32(_resetUserId) != _userId)
            {
                model.IsForgotSessionExpired = true;
                return View(model);
            }

            Users _user = this.usersRepository.GetUserByID(_userId);
            // Checks the 15-minute window again, since time has passed since the GET. For a
            // request at 10:00, a POST at 10:16 fails here even if the page was opened at 10:10.
            if (_user == null || Convert.ToDateTime(_user.ForgotPassTokenReq).AddMinutes(15) < DateTime.Now)
            {
                Session["ResetPasswordUserId"] = null;
                model.IsForgotSessionExpired = true;
                return View(model);
            }

            // A length above 5 means at least 6 characters. There is no upper limit here, unlike
            // registration's limit of 10.
            if (model.UserForm.Password.Length > 5)
            {
                if (model.UserForm.Password == model.ConfirmPassword)
                {
                    this.stringCryptography = new StringCryptography();
                    // Saved as the GetMD5HashData hash, the same form that sign-in and
                    // registration use, so GetUserDetail matches it on the next login.
                    _user.Password = stringCryptography.GetMD5HashData(model.UserForm.Password);

                    this.usersRepository.UpdateUser(_user);
                    this.usersRepository.Save();
                    // Clearing the session id means a second submit in this session is reported as
                    // expired.
                    Session["ResetPasswordUserId"] = null;
                    model.IsForgotSuccess = true;
                }
                else
                {
                    model.ValidationMessage = "Password not matched";
                    model.ValidationMessageType = "error";
                }
            }
            else
            {
                model.ValidationMessage = "Password At Least 6 Characters";
                model.ValidationMessageType = "error";
            }

            return View(model);
        }

        #endregion

        #region Mehod(s)

        #region Password methods

        /// <summary>
        /// Validates, hashes both passwords and asks the repository to swap them. It writes the
        /// outcome into the fields and into whichever model ends up in the ref parameter.
        /// </summary>
        private void SaveChangePassword(ref ChangePasswordModel model)
        {
            if (ValidateChangePassword(model))
            {
                this.stringCryptography = new StringCryptography();

                // The user and publisher ids come from the session, not from posted fields, so the
                // form can only change the signed-in account.
                model.CurrentUserId = this.accessAccount.CurrentUserId;
                model.PublisherUserId = this.accessAccount.PublisherUserId;
                // Both passwords are hashed before the repository call so they can be compared
                // with the stored hash. The validator already compared them as plain text.
                model.OldPassword = this.stringCryptography.GetMD5HashData(model.OldPassword);
                model.NewPassword = this.stringCryptography.GetMD5HashData(model.NewPassword);

                // False is reported as a wrong old password; that is the only failure message this
                // method gives.
                if (this.usersRepository.ChangePassword(model))
                {
                    this.pagemessagetype = "success";
                    this.pagemessage = "Password has been changed";

                    // The fresh model replaces the caller's model through ref, so the view shows
                    // empty fields after success.
                    model = new ChangePasswordModel();
                }
                else
                {
                    this.pagemessagetype = "error";
                    this.pagemessage = "Invalid old password.";
                }
            }
            else
            {
                // The validator already added the specific reasons to pagemessage; only the type
                // is set here.
                this.pagemessagetype = "error";
            }

            SetMenuProperties("", "Account Summary", "Change Password");

            // Copied onto either the original model or the fresh one created on success.
            model.ValidationMessage = this.pagemessage;
            model.ValidationMessageType = this.pagemessagetype;
        }

        #endregion

        #region User Profile methods

        /// <summary>
        /// Turns on edit mode and reloads the stored values, so the form shows database values, not
        /// the posted ones.
        /// </summary>
        private void EditProfileDataLoad(ref UserModel model)
        {
            ViewBag.IsEditProfile = true;
            UserDataLoad(accessAccount.CurrentUserId, ref model);
        }

        /// <summary>
        /// Saves the uploaded "ModifyLogo" file and returns its path relative to the logo folder.
        /// It returns an empty string when nothing was uploaded.
        /// </summary>
        private string SaveNewLogo()
        {
            if (Request.Files.Count > 0)
            {
                // An empty file input still appears in Request.Files with ContentLength 0, so this
                // check skips unchanged logos.
                if (Request.Files["ModifyLogo"].ContentLength > 0)
                {
                    string logoFileName;
                    string logoFilePath;

                    string location = mainFolder + "/CompanyLogoFolder";
                    // Makes sure there is a trailing slash, so both the joined subfolders and the
                    // Substring at the end line up.
                    if (!location.EndsWith("/"))
                    {
                        location += "/";
                    }

                    if (!Directory.Exists(location))
                    {
                        Directory.CreateDirectory(location);
                    }

                    // Files go into one subfolder per day, in the form "yyyy/MM/dd/". DateTime.Now
                    // is read three separate times.
                    logoFilePath = location + DateTime.Now.ToString("yyyy") + "/" + DateTime.Now.ToString("MM") + "/" + DateTime.Now.ToString("dd") + "/";
                    if (!Directory.Exists(logoFilePath))
                    {
                        Directory.CreateDirectory(logoFilePath);
                    }

                    string imgextension = Path.GetExtension(Request.Files["ModifyLogo"].FileName);
                    // A GUID file name keeps two uploads on the same day from overwriting each
                    // other. The original extension is kept.
                    logoFileName = Guid.NewGuid().ToString();
                    string fullLogoFilePath = logoFilePath + logoFileName + imgextension;
                    Request.Files["ModifyLogo"].SaveAs(fullLogoFilePath);

                    // Removes the base folder from the path. For example,
                    // "<folder>/CompanyLogoFolder/yyyy/MM/dd/<guid>.png" becomes
                    // "yyyy/MM/dd/<guid>.png", which UserAuthentication later prefixes with
                    // "/CompanyLogos/".
                    return fullLogoFilePath.Substring(location.Length);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns a redirect back to MyProfile after a successful update. It returns null on
        /// validation or update failure, with the messages left in the fields.
        /// </summary>
        private ActionResult SaveProfile(UserModel model)
        {
            if (ValidateProfile(model))
            {
                // Starts from the stored row and overwrites only names, company name, modified
                // fields and, when one was uploaded, the logo. Email and password stay as stored.
                Users _User = this.usersRepository.GetMyProfileInfo(accessAccount.CurrentUserId);

                _User.FirstName = model.User.FirstName;
                _User.LastName = model.User.LastName;
                _User.ModifiedDate = DateTime.Now;
                _User.ModifiedUserId = accessAccount.CurrentUserId;
                _User.CompanyName = model.User.CompanyName;

                // The logo is written to disk only after validation has accepted its type and
                // size.
                string logoPath = SaveNewLogo();
                // An empty path means no new upload, so the existing CompanyLogo is kept.
                if (logoPath.Length > 0) _User.CompanyLogo = logoPath;

                if (this.usersRepository.MyProfileUpdate(_User))
                {
                    this.pagemessage = "Profile has been saved.";
                    this.pagemessagetype = "success";

                    // Reads the user again by email and stored hash so the session AccessModel
                    // shows the updated logo.
                    UserListModel _reloadUser = this.usersRepository.GetUserDetail(_User.Email, _User.Password);

                    if (_reloadUser != null)
                    {
                        AccessModel accessUser = new AccessModel();
                        accessUser.DisplayName = _reloadUser.Email;
                        accessUser.CurrentUserId = _reloadUser.UserId;
                        accessUser.PublisherCompanyLogo = _reloadUser.CompanyLogo;
                        accessUser.PublisherUserId = _reloadUser.UserId;

                        Session["AccessModel"] = accessUser;
                    }

                    // Redirecting after a successful save means a browser refresh reloads the page
                    // instead of posting again.
                    return RedirectToAction("MyProfile", "Account");
                }
                else
                {
                    this.pagemessage = "Profile saving failed. try again later.";
                    this.pagemessagetype = "error";
                }
            }
            else
            {
                this.pagemessagetype = "error";
            }

            return null;
        }

        #endregion

        #region Registration methods

        /// <summary>
        /// Validates the form, fills in server-side defaults, inserts the user and signs them in.
        /// It returns the redirect on success and null otherwise.
        /// </summary>
        private ActionResult SaveRegistration(UserModel model)
        {
            if (ValidateRegistrationForm(model))
            {
                this.stringCryptography = new StringCryptography();

                // Every self-registered account is a StandardUser and starts active, whatever the
                // form posted.
                model.User.UserTypeId = Convert.ToInt32(UserTypes.StandardUser);
                model.User.CreatedDate = System.DateTime.Now;
                model.User.UserStatus = true;
                // Hashed before the insert, so the database never stores the plain text from this
                // path.
                model.User.Password = this.stringCryptography.GetMD5HashData(model.User.Password);

                // False is reported to the user as a duplicate email.
                if (this.usersRepository.RegistrationUserInsert(model))
                {
                    // Must run after the insert, because it finds the new row by email and hash.
                    AutoSignIn(model);

                    // Passes model.User.UserId as the route id, with PublisherUserid fixed to 0.
                    return RedirectToAction("ClassSubscription", "Reader", new { PublisherUserid = 0, id = model.User.UserId });
                }
                else
                {
                    this.pagemessagetype = "saveerror";
                    this.pagemessage = model.User.Email + " already exists.";
                }
            }
            else
            {
                this.pagemessagetype = "saveerror";
            }

            return null;
        }

        /// <summary>
        /// Builds the same session AccessModel as SignInNow for a user who has just registered. The
        /// password is already hashed by SaveRegistration, so it is passed to GetUserDetail without
        /// hashing again.
        /// </summary>
        private void AutoSignIn(UserModel model)
        {
            SignInModel login = new SignInModel();
            login.Email = model.User.Email;
            login.Password = model.User.Password;

            UserListModel _createdUser = this.usersRepository.GetUserDetail(login.Email, login.Password);

            // If the lookup finds nothing, no session is created, but the caller still redirects.
            if (_createdUser != null)
            {
                AccessModel accessUser = new AccessModel();
                accessUser.DisplayName = _createdUser.Email;
                accessUser.CurrentUser_FirstName = _createdUser.FirstName;
                accessUser.CurrentUser_LastName = _createdUser.LastName;
                accessUser.CurrentUserId = _createdUser.UserId;
                accessUser.PublisherCompanyLogo = _createdUser.CompanyLogo;
                accessUser.PublisherUserId = _createdUser.UserId;

                Session["AccessModel"] = accessUser;
            }
        }

        #endregion

        #region Login methods

        /// <summary>
        /// Validates, hashes the password, looks up the user and on a match stores the session and
        /// the remember-me cookie. It returns the dashboard redirect, or null with messages.
        /// </summary>
        private ActionResult SignInNow(SignInModel model)
        {
            if (ValidateSignInForm(model))
            {
                this.stringCryptography = new StringCryptography();

                // Keeps the typed password before the next line replaces Password with its hash.
                model.RememberMePassword = model.Password;
                model.Password = this.stringCryptography.GetMD5HashData(model.Password);
                // A checked HTML checkbox posts "on"; an unchecked one posts nothing, which gives
                // false here.
                model.RememberMe = ((Request.Form["RememberMe"] == "on") ? true : false);

                // Null means no user matches this email and hash, so it is shown as invalid
                // credentials.
                UserListModel _signedInUser = this.usersRepository.GetUserDetail(model.Email, model.Password);

                if (_signedInUser != null)
                {
                    AccessModel accessUser = new AccessModel();
                    accessUser.DisplayName = _signedInUser.Email;
                    accessUser.CurrentUser_FirstName = _signedInUser.FirstName;
                    accessUser.CurrentUser_LastName = _signedInUser.LastName;
                    accessUser.CurrentUserId = _signedInUser.UserId;
                    accessUser.PublisherCompanyLogo = _signedInUser.CompanyLogo;
                    accessUser.PublisherUserId = _signedInUser.UserId;

                    Session["AccessModel"] = accessUser;

                    // Runs only after a successful match, so a failed login never writes the
                    // cookie.
                    SetRememberMe(model);

                    return RedirectToAction("Dashboard", "Reader");
                }
                else
                {
                    this.pagemessage = "User name and Password invalid";
                    // "saveerror" replaces the "error" type that ValidateSignInForm may have set.
                    this.pagemessagetype = "saveerror";
                }
            }
            else
            {
                this.pagemessagetype = "saveerror";
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Reads the user with its reference-user columns and splits them into model.User and
        /// model.RefUser. A null result from GetUserbyId would throw here.
        /// </summary>
        private void UserDataLoad(int Id, ref UserModel model)
        {
            UserListModel _user = this.usersRepository.GetUserbyId(Id);

            model.User = new Users()
            {
                UserId = _user.UserId,
                Email = _user.Email,
                Password = _user.Password,
                FirstName = _user.FirstName,
                LastName = _user.LastName,
                CompanyLogo = _user.CompanyLogo,
                CompanyName = _user.CompanyName
            };

            model.RefUser = new RefUsers()
            {
                ChildUserId = _user.ChildUserId,
                RoleId = _user.RoleId,
                ParentUserId = _user.ParentUserId,
                RefUserId = _user.RefUserId
            };

            // The hash is kept in EditPassword, and the visible password and confirm fields are
            // cleared.
            if (model.User.Password != null)
            {
                model.EditPassword = model.User.Password;
                model.User.Password = string.Empty;
                model.ConfirmPassword = string.Empty;
            }
        }

        /// <summary>
        /// Only replaces members that are null, so data already loaded is kept.
        /// </summary>
        private void DefaultUserDataLoad(UserModel model)
        {
            if (model.UserList == null) model.UserList = new List<UserListModel>();
            if (model.RoleList == null) model.RoleList = new List<Roles>();
            if (model.User == null) model.User = new Users();
            if (model.RefUser == null) model.RefUser = new RefUsers();
        }

        /// <summary>
        /// Always replaces model.User with a new one before the optional email prefill.
        /// </summary>
        private void DefaultRegistrationDataLoad(UserModel model)
        {
            model.User = new Users();

            if (Session["SignUpEmail"] != null)
            {
                model.User.Email = Session["SignUpEmail"].ToString();
                Session["SignUpEmail"] = null;
            }
        }

        #region Login methods

        /// <summary>
        /// Reads the first value in the "Login" cookie, which SetRememberMe writes under the key
        /// "UserName".
        /// </summary>
        private void GetSignInCookies(ref SignInModel model)
        {
            HttpCookie auth = Request.Cookies["Login"];

            if (auth != null)
            {
                this.stringCryptography = new StringCryptography();

                model.RememberMe = true;
                model.Email = auth.Values[0];
            }
        }

        /// <summary>
        /// Runs only when RememberMe is true. An unticked box leaves any existing cookie until it
        /// expires.
        /// </summary>
        private void SetRememberMe(SignInModel model)
        {
            if (model.RememberMe)
            {
                HttpCookie auth = new HttpCookie("Login");

                if (auth != null)
                {
                    // A "Login" cookie dated in the past is added first.
                    auth.Expires = DateTime.Now.AddDays(-1);
                    Response.Cookies.Add(auth);
                }

                // The indexer returns the "Login" cookie just added, so the name and the 20-minute
                // expiry overwrite the past date on that same cookie.
                Response.Cookies["Login"]["UserName"] = model.Email;
                Response.Cookies["Login"].Expires = DateTime.Now.AddMinutes(20);
            }
        }

        #endregion

        #region Access Right

        /// <summary>
        /// Get the complete page rights for the current user/publisher
        /// </summary>
        private PageRightsModel GetPageRights()
        {
            // Gets the permission set for the signed-in user, publisher and role from PageAction.
            // It copies each flag into ViewBag for the view and also returns the set for the
            // model.
            PageAction pageAction = new PageAction();
            PageRightsModel rightsModel = new PageRightsModel();

            // accessAccount must already be set by UserAuthentication.
            rightsModel = pageAction._DoRightsAction(accessAccount.CurrentUserId, accessAccount.PublisherUserId, accessAccount.RoleId);

            //Student
            ViewBag._edit_student = rightsModel._edit_student;
            ViewBag._delete_student = rightsModel._delete_student;
            ViewBag._add_new_student = rightsModel._add_new_student;

            //Admin User
            ViewBag._add_new_adminuser = rightsModel._add_new_adminuser;
            ViewBag._edit_adminuser = rightsModel._edit_adminuser;
            ViewBag._delete_adminuser = rightsModel._delete_adminuser;
            ViewBag._view_user_permission = rightsModel._view_user_permission;

            //Private class
            ViewBag._add_new_private_class = rightsModel._add_new_private_class;
            ViewBag._add_new_public_class = rightsModel._add_new_public_class;
            ViewBag._view_all_private_class = rightsModel._view_all_private_class;
            ViewBag._view_all_public_class = rightsModel._view_all_public_class;

            //Question pool
            ViewBag._add_question = rightsModel._add_question;
            ViewBag._edit_question = rightsModel._edit_question;
            ViewBag._view_question = rightsModel._view_question;
            ViewBag._delete_question = rightsModel._delete_question;

            //Content
            ViewBag._add_new_content = rightsModel._add_new_content;
            ViewBag._build_quiz = rightsModel._build_quiz;
            ViewBag._view_all_content_list = rightsModel._view_all_content_list;
            ViewBag._view_all_quiz = rightsModel._view_all_quiz;

            return rightsModel;
        }

        #endregion

        #region Page access methods

        /// <summary>
        /// Loads Session["AccessModel"] into accessAccount and fills the ViewBag header values. It
        /// returns a SignIn redirect and leaves an empty AccessModel, CurrentUserId 0, when there
        /// is no session. It returns null when a session exists.
        /// </summary>
        private ActionResult UserAuthentication()
        {
            RedirectToRouteResult _redirectLogin = RedirectToAction("SignIn", "Account");

            // Defaults that stay when the account has no AccessCode or there is no session.
            ViewBag.IsAssigned = false;
            ViewBag.ClassId = 0;
            ViewBag.RoleId = 0;

            if (Session["AccessModel"] != null) accessAccount = (AccessModel)Session["AccessModel"];

            if (accessAccount != null)
            {
                ViewBag.DisplayName = accessAccount.DisplayName;
                // Turns the stored relative path into a site URL. For example, "yyyy/MM/dd/a.png"
                // becomes "/CompanyLogos/yyyy/MM/dd/a.png". An empty logo gives "".
                ViewBag.PublisherCompanyLogo = !string.IsNullOrEmpty(accessAccount.PublisherCompanyLogo) ? "/CompanyLogos/" + accessAccount.PublisherCompanyLogo : "";
                ViewBag.CurrentUser_FirstName = accessAccount.CurrentUser_FirstName;
                ViewBag.CurrentUser_LastName = accessAccount.CurrentUser_LastName;
                ViewBag.PublisherUser_FirstName = accessAccount.PublisherUser_FirstName;
                ViewBag.PublisherUser_LastName = accessAccount.PublisherUser_LastName;
                
                // An account with an AccessCode gets IsAssigned and its ClassId. Otherwise only
                // RoleId is exposed; the two cases never both run.
                if (!string.IsNullOrEmpty(accessAccount.AccessCode))
                {
                    ViewBag.IsAssigned = true;
                    ViewBag.ClassId = accessAccount.ClassId;
                }
                else ViewBag.RoleId = accessAccount.RoleId;
            }
            else
            {
                // The empty model gives CurrentUserId 0, which is how callers know to return the
                // redirect.
                accessAccount = new AccessModel();
                return _redirectLogin;
            }

            return null;
        }

        private void SetMenuProperties(string mainmenu_name, string sidemenu_name, string pagenavigation_name)
        {
            // Replaces any title an action set earlier with "ZalleLor - " plus the page name.
            ViewBag.Title = "ZalleLor - " + pagenavigation_name;
            ViewBag.MenuNavigation = mainmenu_name;
            ViewBag.SideMenuNavigation = sidemenu_name;
            ViewBag.PageNavigation = pagenavigation_name;
        }

        #endregion

        #region Validation methods

        /// <summary>
        /// Runs every check instead of stopping at the first failure, so all problems appear
        /// together. Messages are added to pagemessage.
        /// </summary>
        private bool ValidateProfile(UserModel model)
        {
            bool isvalid = true;

            //VALIDATE EMAIL
            if (string.IsNullOrEmpty(model.User.Email))
            {
                this.pagemessage += "* Email is required.<br/>";
                isvalid = false;
            }
            else
            {
                if (!IsValidEmail(model.User.Email))
                {
                    this.pagemessage += "* Email is invalid.<br/>";
                    isvalid = false;
                }
                else if (model.User.Email.Length > 75)
                {
                    this.pagemessage += "* Email must be less than 75 chars.<br/>";
                    isvalid = false;
                }
            }

            //VALIDATE FIRST AND LAST NAME
            if (string.IsNullOrEmpty(model.User.FirstName))
            {
                this.pagemessage += "* First name is required.<br/>";
                isvalid = false;
            }
            else
            {
                // More than 20 characters is rejected, so exactly 20 passes.
                if (model.User.FirstName.Length > 20)
                {
                    this.pagemessage += "* First name can be less than 20 chars.<br/>";
                    isvalid = false;
                }
            }

            if (string.IsNullOrEmpty(model.User.LastName))
            {
                this.pagemessage += "* Last name is required.<br/>";
                isvalid = false;
            }
            else
            {
                if (model.User.LastName.Length > 20)
                {
                    this.pagemessage += "* Last name can be less than 20 chars.<br/>";
                    isvalid = false;
                }
            }

            //VALIDATE PUBLISHER LOGO
            if (Request.Files["ModifyLogo"].ContentLength > 0) //CHECK PUBLISHER LOGO, ONLY PROCESS IF ANY CHANGES IN IT OTHERWISE SKIP
            {
                string[] allowedFileTypes = { "image/png", "image/x-png" };

                // Both the MIME type and the ".png" extension (any letter case) must match; either
                // one failing rejects the file.
                if (!allowedFileTypes.Contains(Request.Files["ModifyLogo"].ContentType) || Path.GetExtension(Request.Files["ModifyLogo"].FileName).ToLowerInvariant() != ".png")
                {
                    this.pagemessage += "* Company logo must be in png format.<br/>";
                    isvalid = false;
                }
                else
                {
                    // Dimensions are checked only for files above 10240 bytes. For example, an 8
                    // KB 300x100 PNG passes, while a 12 KB one is decoded and rejected.
                    if (Request.Files["ModifyLogo"].ContentLength > 10240)
                    {
                        // FromStream with image data validation on throws ArgumentException if the
                        // stream is not a valid image.
                        Image CompanyPic = System.Drawing.Image.FromStream(Request.Files["ModifyLogo"].InputStream, true, true);

                        // 120x41 is the largest accepted size; 121x41 or 120x42 fails.
                        if (CompanyPic.Width > 120 || CompanyPic.Height > 41)
                        {
                            this.pagemessage += "* Maximum dimension of company logo could be 120x41.<br/>";
                            isvalid = false;
                        }
                    }
                }
            }

            return isvalid;
        }

        /// <summary>
        /// Only checks that both fields are present. Credentials are checked later by the
        /// repository.
        /// </summary>
        private bool ValidateSignInForm(SignInModel model)
        {
            bool success = true;

            if (string.IsNullOrEmpty(model.Email))
            {
                this.pagemessage += "* User name is required<br/>";
                success = false;
            }

            if (string.IsNullOrEmpty(model.Password))
            {
                this.pagemessage += "* Password is required<br/>";
                success = false;
            }

            // Callers that get false from here replace the type with "saveerror".
            if (!success) this.pagemessagetype = "error";

            return success;
        }

        /// <summary>
        /// Checks email, password length and confirmation, and names, adding every failure to
        /// pagemessage. Confirmation is read from the raw form, not the model.
        /// </summary>
        private bool ValidateRegistrationForm(UserModel model)
        {
            bool success = true;

            //VALIDATE EMAIL
            if (string.IsNullOrEmpty(model.User.Email))
            {
                this.pagemessage += "* Email is required.<br/>";
                success = false;
            }
            else
            {
                if (!IsValidEmail(model.User.Email))
                {
                    this.pagemessage += "* Email is invalid.<br/>";
                    success = false;
                }
                else if (model.User.Email.Length > 75)
                {
                    this.pagemessage += "* Email must be less than 75 chars.<br/>";
                    success = false;
                }
            }

            //VALIDATE PASSWORD & CONFIRM PASSWORD
            if (string.IsNullOrEmpty(model.User.Password))
            {
                this.pagemessage += "* Password is required.<br/>";
                success = false;
            }
            else
            {
                // Accepts 6 to 10 characters inclusive. For example, 5 or 11 characters fail, and
                // the confirmation is then not compared.
                if (model.User.Password.Length > 10 || model.User.Password.Length < 6)
                {
                    this.pagemessage += "* Password must be between 6 - 10 chars.<br/>";
                    success = false;
                }
                else
                {
                    string confirmPassword = string.Empty;

                    // An empty or missing confirmation becomes "", which never equals the
                    // non-empty password checked above, so the match fails.
                    if (string.IsNullOrEmpty(Request.Form["ConfirmPassword"]))
                    {
                        confirmPassword = "";
                    }
                    else
                    {
                        confirmPassword = Request.Form["ConfirmPassword"].ToString();
                        // model.ConfirmPassword is filled only when the form sent a value, so the
                        // view can show it again.
                        model.ConfirmPassword = confirmPassword;
                    }

                    if (!IsPasswordMatch(model.User.Password, confirmPassword))
                    {
                        this.pagemessage += "* Password doesn't match.<br/>";
                        success = false;
                    }
                }
            }

            //VALIDATE FIRST AND LAST NAME
            if (string.IsNullOrEmpty(model.User.FirstName))
            {
                this.pagemessage += "* First name is required.<br/>";
                success = false;
            }
            else
            {
                if (model.User.FirstName.Length > 20)
                {
                    this.pagemessage += "* First name can be less than 20 chars.<br/>";
                    success = false;
                }
            }

            if (string.IsNullOrEmpty(model.User.LastName))
            {
                this.pagemessage += "* Last name is required.<br/>";
                success = false;
            }
            else
            {
                if (model.User.LastName.Length > 20)
                {
                    this.pagemessage += "* Last name can be less than 20 chars.<br/>";
                    success = false;
                }
            }

            return success;
        }

        /// <summary>
        /// Checks presence, that the new and retyped passwords match, and that old and new differ.
        /// There is no length rule on the new password here.
        /// </summary>
        private bool ValidateChangePassword(ChangePasswordModel model)
        {
            bool isvalid = true;

            if (string.IsNullOrEmpty(model.OldPassword))
            {
                this.pagemessage += "* Old password is required.<br/>";
                isvalid = false;
            }

            if (string.IsNullOrEmpty(model.NewPassword))
            {
                this.pagemessage += "* New password is required.<br/>";
                isvalid = false;
            }

            if (string.IsNullOrEmpty(model.ReTypePassword))
            {
                this.pagemessage += "* Re-type password is required.<br/>";
                isvalid = false;
            }

            // Compared only when both are present, so a missing field gives only its "required"
            // message.
            if (!string.IsNullOrEmpty(model.NewPassword) && !string.IsNullOrEmpty(model.ReTypePassword))
            {
                if (model.NewPassword != model.ReTypePassword)
                {
                    this.pagemessage += "* New password and Retype New password doesn't match.<br/>";
                    isvalid = false;
                }
            }

            // Compared as plain text before SaveChangePassword hashes either value.
            if (!string.IsNullOrEmpty(model.NewPassword) && !string.IsNullOrEmpty(model.OldPassword))
                if (model.NewPassword == model.OldPassword)
                {
                    this.pagemessage += "* New password & Old password might not be same.<br/>";
                    isvalid = false;
                }

            return isvalid;
        }

        public static bool IsValidEmail(string email)
        {
            Regex rex = new Regex(@"^[-!#$%&'*+/0-9=?A-Z^_a-z{|}~](\.?[-!#$%&'*+/0-9=?A-Z^_a-z{|}~])*@[a-zA-Z](-?[a-zA-Z0-9])*(\.[a-zA-Z](-?[a-zA-Z0-9])*)+$");
            return rex.IsMatch(email);
        }

        public static bool IsNumeric(string number)
        {
            // One or more ASCII digits only; "", "-1" and "1.5" all fail.
            Regex rex = new Regex("^[0-9]+$");
            return rex.IsMatch(number);
        }

        /// <summary>
        /// Plain string equality, so the match is case-sensitive and ordinal.
        /// </summary>
        private bool IsPasswordMatch(string firstPassword, string secondPassword)
        {
            return firstPassword == secondPassword;
        }

        #endregion

        #endregion
    }
}
