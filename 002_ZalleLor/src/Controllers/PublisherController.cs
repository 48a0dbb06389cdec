/*
 * Serves the publisher's people-management pages: administrators, students (readers), subscribers,
 * student progress reports, and per-user rights. Every action first calls UserAuthentication and
 * then reads accessAccount. A CurrentUserId of 0 returns that call's result, and a non-empty
 * AccessCode sends the user to BuildClass on the Admin, Student and UserPermissions pages. GET
 * actions build a fresh model and pick a loader from which query ids are non-zero. POST actions
 * branch on the lower-cased btnSubmit value and then refill the model through the Default*DataLoad
 * helpers. Helpers report outcomes through the pagemessage and pagemessagetype fields, which the
 * POST actions copy into the model before rendering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using ZalleLor.Models;
using ZalleLor.Repository;
using ZalleLor.Utilities;

namespace ZalleLor.Controllers
{
    public partial class PublisherController : Controller
    {
        public const int PageSize = 6;

        /// <summary>
        /// Declared alongside the repositories but never assigned in the constructor below.
        /// </summary>
        private StringCryptography stringCryptography;
        private IUsersRepository usersRepository;
        private IQuizRepository QuizRepository;
        private IQuestionRepository questionRepository;
        /// <summary>
        /// Each repository below is built over its own new SQLDBContext instance, so each Save call
        /// is made on the repository whose changes it should commit.
        /// </summary>
        private IContentRepository ContentRepository;
        private IClassRepository classRepository;

        /// <summary>
        /// Set to true only by the Admin POST action's "apply" branch, just before UserBulkAction
        /// runs; the Student action's "apply" leaves it null.
        /// </summary>
        private bool? IsAdmin = null;
        private int roleId = 0;
        /// <summary>
        /// Read by every action straight after UserAuthentication, so that call is expected to have
        /// filled it before CurrentUserId, AccessCode, PublisherUserId or RoleId are touched.
        /// </summary>
        private AccessModel accessAccount = null;
        private ActionResult loginActionResult = null;
        /// <summary>
        /// Outcome text and kind ("success" or "error") written by helpers such as
        /// SaveUserPermission, then copied into ValidationMessage and ValidationMessageType by the
        /// POST actions. MVC builds a new controller per request, so these start empty each time.
        /// </summary>
        private string pagemessage = string.Empty;
        private string pagemessagetype = string.Empty;
        private string findName = "";

        public PublisherController()
        {
            this.usersRepository = new DAL.UsersRepository(new DAL.SQLDBContext());
            this.classRepository = new DAL.ClassRepository(new DAL.SQLDBContext());
            this.QuizRepository = new DAL.QuizRepository(new DAL.SQLDBContext());
            this.questionRepository = new DAL.QuestionRepository(new DAL.SQLDBContext());
            this.ContentRepository = new DAL.ContentRepository(new DAL.SQLDBContext());
        }

        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Edit mode opens only when both Id and rid are positive. For example, Id=12 with rid=0
        /// shows the plain administrator list, unlike Student, which needs only Id.
        /// </summary>
        public ActionResult Admin(int Id = 0, int rid = 0)
        {
            ActionResult loginActionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0)
                return loginActionResult;
            else if (!string.IsNullOrEmpty(accessAccount.AccessCode))
            {
                return RedirectToAction("BuildClass", "Publisher");
            }
            else
            {
                UserModel model = new UserModel();
                if (Id > 0 && rid > 0)
                {
                    // Fills the passed model with the user chosen by Id and rid, scoped to the
                    // publisher's account, before the list defaults are added.
                    UserEditDataLoad(Id, accessAccount.PublisherUserId, rid, ref model);
                    model.AddNewUser = true;
                    model.Display = true;
                }
                // Runs after the edit load because DefaultUserDataLoad fills only members that are
                // still null. Anything UserEditDataLoad set, such as User or RefUser, is kept.
                DefaultUserDataLoad(model, "Administrator");
                model.PageRightsList = GetPageRights();
                SetMenuProperties("People", "", "Admin");
                return View(model);
            }
        }

        /// <summary>
        /// The page parameter is accepted but not used in this method; the edit panel opens
        /// whenever Id is positive, whatever rid is.
        /// </summary>
        public ActionResult Student(int Id = 0, int rid = 0, int? page = 1)
        {
            ActionResult loginActionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0)
                return loginActionResult;
            else if (!string.IsNullOrEmpty(accessAccount.AccessCode))
            {
                return RedirectToAction("BuildClass", "Publisher");
            }
            else
            {
                UserModel model = new UserModel();
                model.PageRightsList = GetPageRights();
                if (Id > 0)
                {
                    UserEditDataLoad(Id, accessAccount.PublisherUserId, rid, ref model);
                    model.AddNewUser = true;
                    model.Display = true;
                }
                DefaultUserDataLoad(model, "Reader");
                SetMenuProperties("People", "", "Student");
                return View(model);
            }
        }

        public ActionResult UserPermissions()
        {
            ActionResult loginActionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0)
                return loginActionResult;
            else if (!string.IsNullOrEmpty(accessAccount.AccessCode))
            {
                return RedirectToAction("BuildClass", "Publisher");
            }
            else
            {
                UserPermissionsModel model = new UserPermissionsModel();
                model.PageRightsList = GetPageRights();
                DefaultUserPermissionDataLoad(model);
                return View(model);
            }
        }

        /// <summary>
        /// Picks one loader in priority order. A non-zero QuizReportId wins. Otherwise a StudentId
        /// with no ContentId lists that student's content. Otherwise a ContentId lists students for
        /// it, with ClassId passed along. For example, StudentId=5 and ContentId=9 loads students
        /// by content 9. All ids zero renders an empty model.
        /// </summary>
        public ActionResult StudentOverview(int? page = 1, int ContentId = 0, int ClassId = 0, int StudentId = 0, int QuizReportId = 0)
        {
            ActionResult loginActionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0)
                return loginActionResult;
            else
            {
                UserModel model = new UserModel();
                model.PageRightsList = GetPageRights();
                if (QuizReportId != 0)
                {
                    LoadStudentQuizReport(model, QuizReportId, ClassId, ContentId);
                }
                else if (StudentId != 0 && ContentId == 0)
                {
                    LoadContentbyStudent(model, StudentId);
                }
                else if (ContentId != 0)
                {
                    LoadStudentbyContent(model, ContentId, ClassId);
                }
                return View(model);
            }
        }

        /// <summary>
        /// Branch order: a non-zero QuizReportId shows a quiz result. A StudentId alone lists that
        /// subscriber's classes, and StudentId with ClassId shows content results. Any other case,
        /// including a ClassId without a StudentId, falls back to the publisher's full subscriber
        /// list. page.Value is passed to the loaders.
        /// </summary>
        public ActionResult Subscribers(int StudentId = 0, int ClassId = 0, int QuizReportId = 0, int? page = 1, int RequestedId = 0)
        {
            ActionResult loginActionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0)
                return loginActionResult;
            else
            {
                UserModel model = new UserModel();
                SetMenuProperties("People", "", "Subscribers");
                model.PageRightsList = GetPageRights();
                if (QuizReportId != 0)
                {
                    LoadSubcriberQuizResult(QuizReportId, StudentId, ClassId, page.Value, model);
                }
                else if (StudentId != 0 && ClassId == 0)
                {
                    LoadSubsriberClasses(StudentId, page.Value, model);
                }
                else if (ClassId != 0 && StudentId != 0)
                {
                    LoadSubscribedContentResult(StudentId, ClassId, page.Value, model);
                }
                else
                {
                    model.SubscribtionList = usersRepository.SubscribersList(accessAccount.PublisherUserId);
                }
                return View(model);
            }
        }

        [HttpPost]
        public ActionResult Admin(UserModel model, FormCollection collection, string btnSubmit = "")
        {
            ActionResult loginActionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0)
                return loginActionResult;
            else
            {
                // btnSubmit is lower-cased before comparing, so "Save" and "SAVE" both match. A
                // value that matches no branch just reloads the page data and renders.
                if (btnSubmit.ToLower() == "apply")
                {
                    IsAdmin = true;
                    UserBulkAction(collection);
                }
                else if (btnSubmit.ToLower() == "search")
                {
                    UserSearchAction(model);
                }
                else if (btnSubmit.ToLower() == "searchusertoadd")
                {
                    UserSearchActionToaddAdmin(model);
                }
                else if (btnSubmit.ToLower() == "save")
                {
                    UserSaveAction(model);
                    // Runs after UserSaveAction with the same model, using the "send_request" mail
                    // kind; the same pairing follows AddExistingUser below.
                    SendmailtoUser(model, "send_request");
                }
                else if (btnSubmit.ToLower() == "saveaddeduser")
                {
                    AddExistingUser(model);
                    SendmailtoUser(model, "send_request");
                }
                // Runs after the chosen action so lists left null by the posted model are reloaded
                // for the view, now including any user just saved or removed.
                DefaultUserDataLoad(model, "Administrator");
                model.PageRightsList = GetPageRights();
                SetMenuProperties("People", "", "Admin");
                model.ValidationMessage = pagemessage;
                model.ValidationMessageType = pagemessagetype;
                return View("Admin", model);
            }
        }

        [HttpPost]
        public ActionResult Student(UserModel model, FormCollection collection, string btnSubmit = "")
        {
            ActionResult loginActionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0)
                return loginActionResult;
            else
            {
                if (btnSubmit.ToLower() == "apply")
                {
                    UserBulkAction(collection);
                }
                else if (btnSubmit.ToLower() == "search")
                {
                    UserSearchAction(model);
                }
                else if (btnSubmit.ToLower() == "searchusertoadd")
                {
                    UserSearchActionToaddStudent(model);
                }
                else if (btnSubmit.ToLower() == "save")
                {
                    UserSaveAction(model);
                    SendmailtoUser(model, "send_request");
                }
                else if (btnSubmit.ToLower() == "saveaddeduser")
                {
                    AddExistingUser(model);
                    SendmailtoUser(model, "send_request");
                }
                DefaultUserDataLoad(model, "Reader");
                model.PageRightsList = GetPageRights();
                SetMenuProperties("People", "", "Student");
                model.ValidationMessage = pagemessage;
                model.ValidationMessageType = pagemessagetype;
                return View("Student", model);
            }
        }

        [HttpPost]
        public ActionResult UserPermissions(UserPermissionsModel model, FormCollection collection, string btnSubmit = "")
        {
            ActionResult loginActionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0)
                return loginActionResult;
            else
            {
                // Any non-empty button value saves rights. Otherwise a posted RoleId filters users
                // by role, and failing that a selected "radio" user loads that user's rights. The
                // RoleId test calls ToString on the form value, so the form is expected to always
                // post a RoleId field.
                if (!string.IsNullOrEmpty(btnSubmit))
                {
                    SaveUserPermission(model, collection, btnSubmit);
                }
                else if (!string.IsNullOrEmpty(Request.Form["RoleId"].ToString()))
                {
                    LoadSelectedRoleUsers(model);
                }
                else if (Request.Form["radio"] != null)
                {
                    LoadSelectedUserPermission(model);
                }
                // Called after the branch so only lists that branch did not set are filled. For
                // example, the UsersList from LoadSelectedRoleUsers survives.
                DefaultUserPermissionDataLoad(model);
                model.PageRightsList = GetPageRights();
                model.ValidationMessage = pagemessage;
                model.ValidationMessageType = pagemessagetype;
                return View(model);
            }
        }

        [HttpPost]
        public ActionResult Subscribers(int SubscriptionId = 0, int StudentId = 0, int? page = 1)
        {
            ActionResult loginActionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0)
                return loginActionResult;
            else
            {
                UserModel model = new UserModel();
                SetMenuProperties("People", "", "Subscribers");
                model.PageRightsList = GetPageRights();
                model.SubcribedClasses = new List<SubcribedClasses>();
                // The subscription is deleted only when IsOwnSubscription accepts the id, and Save
                // is called on the same QuizRepository that recorded the delete.
                if (SubscriptionId != 0 && IsOwnSubscription(SubscriptionId))
                {
                    QuizRepository.DeleteClassSubId(SubscriptionId);
                    QuizRepository.Save();
                    model.ValidationMessageType = "success";
                    model.ValidationMessage = "Class unsubscribed successfully";
                }
                // Runs after any unsubscribe, so the reloaded class list no longer shows the
                // removed subscription.
                if (StudentId != 0)
                {
                    LoadSubsriberClasses(StudentId, page.Value, model);
                }
                return View(model);
            }
        }

        #region functions

        private void DefaultUserPermissionDataLoad(UserPermissionsModel model)
        {
            // Each member is filled only when null, so data loaded earlier in the same request is
            // never overwritten. Users and roles come from the "Administrator" group.
            if (model.RoleList == null) model.RoleList = usersRepository.GetUserRoles("Administrator");
            if (model.UsersList == null) model.UsersList = usersRepository.GetUserList(accessAccount.PublisherUserId, "Administrator");
            // Runs only when PageRightsList is still null. The GET UserPermissions action assigns
            // PageRightsList before calling this method, so that path skips the ViewBag flags set
            // in GetUserPermissionsPageRights.
            if (model.PageRightsList == null) GetUserPermissionsPageRights(model);
            if (model.ModuleList == null) model.ModuleList = usersRepository.GetModules();
            // Rights are materialised and then ordered by ModuleName so the view can group them by
            // module.
            if (model.RightList == null) model.RightList = usersRepository.GetRights().ToList().OrderBy(m => m.ModuleName);
            // With no "radio" value posted, this leaves an empty rights list. With a positive id
            // it loads that user's rights.
            if (model.AssignedRightSelectList == null) LoadSelectedUserPermission(model);
            if (model.UserRightsSelectList == null) model.UserRightsSelectList = new List<RefUsers>();
            SetMenuProperties("People", "", "Users & Permissions");
        }

        private void DefaultUserDataLoad(UserModel model, string userGroup)
        {
            // userGroup picks the list: "Administrator" from Admin and "Reader" from Student, both
            // scoped to the publisher's account.
            if (model.UserList == null) model.UserList = usersRepository.GetUserList(accessAccount.PublisherUserId, userGroup);
            if (model.RoleList == null) model.RoleList = usersRepository.GetUserRoles(userGroup);
            if (model.User == null) model.User = new Users();
            if (model.RefUser == null) model.RefUser = new RefUsers();
        }

        /// <summary>
        /// get page rights of the user
        /// </summary>
        private void GetUserPermissionsPageRights(UserPermissionsModel model)
        {
            PageAction pageaction = new PageAction();
            // Rights are computed from the current user, the publisher account and the role held
            // in accessAccount. Each flag below is copied to ViewBag so the view can show or hide
            // the matching controls.
            model.PageRightsList = pageaction._DoRightsAction(accessAccount.CurrentUserId, accessAccount.PublisherUserId, accessAccount.RoleId);

            ViewBag._add_new_private_class = model.PageRightsList._add_new_private_class;
            ViewBag._add_new_public_class = model.PageRightsList._add_new_public_class;
            ViewBag._add_new_content = model.PageRightsList._add_new_content;
            ViewBag._view_all_content_list = model.PageRightsList._view_all_content_list;
            ViewBag._edit_student = model.PageRightsList._edit_student;
            ViewBag._delete_student = model.PageRightsList._delete_student;
            ViewBag._add_new_student = model.PageRightsList._add_new_student;

            ViewBag._add_new_adminuser = model.PageRightsList._add_new_adminuser;
            ViewBag._edit_adminuser = model.PageRightsList._edit_adminuser;
            ViewBag._delete_adminuser = model.PageRightsList._delete_adminuser;

            ViewBag._view_user_permission = model.PageRightsList._view_user_permission;
        }

        private void LoadSelectedRoleUsers(UserPermissionsModel model)
        {
            // Replaces any existing UsersList with users of the posted RoleId in the publisher's
            // account, ordered by Email.
            model.UsersList = usersRepository.GetUsersbyRole(accessAccount.PublisherUserId, model.RoleId).ToList().OrderBy(m => m.Email);
        }

        private void LoadSelectedUserPermission(UserPermissionsModel model)
        {
            int refuserid = 0;
            if (Request.Form["radio"] != null)
            {
                // The radio value is parsed with int.Parse, so it must be an integer string. A
                // value of zero or less leaves AssignedRightSelectList as it was.
                refuserid = int.Parse(Request.Form["radio"].ToString());
                if (refuserid > 0)
                {
                    model.AssignedRightSelectList = usersRepository.GetUserRights(refuserid);
                }
            }
            else
            {
                model.AssignedRightSelectList = new List<Rights>();
            }
        }

        private void SaveUserPermission(UserPermissionsModel model, FormCollection collection, string btnSubmit)
        {
            // When validation fails, only the message type is set to "error", and pagemessage
            // keeps its current value.
            if (ValidateApplyChangesData())
            {
                int refuserid = 0;
                pagemessagetype = string.Empty;
                pagemessage = string.Empty;
                List<int> userrights = new List<int>();
                // TryParse leaves refuserid at 0 if "radio" is not numeric, but ToString here
                // expects the field to be present.
                int.TryParse(Request.Form["radio"].ToString(), out refuserid);
                if (Request.Form["chk"] != null)
                {
                    // Checked boxes sharing the name "chk" arrive as one comma-joined string. For
                    // example, boxes 3 and 7 give "3,7", so count is 2 and the loop reads
                    // GetValues("chk")[0] and [1], adding 3 and 7. With no box checked, the list
                    // stays empty and is still saved.
                    int count = Request.Form["chk"].Split(',').Count();
                    for (int i = 0; i < count; i++)
                    {
                        userrights.Add(int.Parse(collection.GetValues("chk")[i].ToString()));
                    }
                }
                // Save is called only when SaveUserRights reports success. On failure nothing is
                // committed and an error message is set instead.
                if (usersRepository.SaveUserRights(refuserid, accessAccount.PublisherUserId, userrights))
                {
                    usersRepository.Save();
                    pagemessagetype = @"success";
                    pagemessage = "You have successfully assigned rights.";
                }
                else
                {
                    pagemessagetype = @"error";
                    pagemessage = "permission saving failed.";
                }
            }
            else { pagemessagetype = @"error"; }
        }

        #endregion functions
    }
}
