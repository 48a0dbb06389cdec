/*
 * Implements the publisher's class-building and question-list work. The class helpers validate a
 * posted BuildClassModel, set its status, audit fields and access credentials, save it through
 * classRepository, and can mail an access link to a requested user. Other helpers rebuild the
 * class's content and student lists from the form, load them for display, and filter the class
 * overview. The question actions check the login, run a bulk action or a save, reload the model
 * and render the shared ViewQuestions view. The helpers report through the pagemessage and
 * pagemessagetype controller fields, which each action copies into its model just before
 * rendering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Data;
using ZalleLor.Models;
using ZalleLor.Repository;
using ZalleLor.Utilities;
using ZalleLor;
using System.Xml.Xsl;
using System.IO;
using System.Xml.XPath;

namespace ZalleLor.Controllers
{
    public partial class PublisherController : Controller
    {
        #region ActivityClass

        /// <summary>
        /// Returns the repository's save result, which is above zero on success, or 0 when
        /// validation fails. storeType is "publish", "save_draft" or "send_request". With any other
        /// value, the status bound from the form is kept.
        /// </summary>
        private int BuildClassSave(BuildClassModel model, string storeType)
        {
            // Validation appends its messages to pagemessage, so a failed save only needs to set
            // the message type below.
            if (ValidateSaveClass(model, storeType))
            {
                model.ClassModel.PublisherUserId = accessAccount.PublisherUserId;
                int result; //success returns>0

                // Publishing with a date up to and including today makes the class Published. A
                // later date makes it YetToPublish. If the form field is absent, the date is null
                // and counts as now, so the class is Published.
                if (storeType == "publish")
                {
                    model.ClassModel.PublishedUserId = accessAccount.CurrentUserId;
                    model.ClassModel.PublishedDate = ConvertDatePickerValueToDate(Request.Form["ClassModel.PublishedDate"]);

                    if ((model.ClassModel.PublishedDate ?? DateTime.Now).Date <= DateTime.Now.Date)
                        model.ClassModel.ClassStatus = Convert.ToInt32(ClassStatus.Published);
                    else
                        model.ClassModel.ClassStatus = Convert.ToInt32(ClassStatus.YetToPublish);
                }
                else if (storeType == "save_draft")
                {
                    // A draft has no publisher or publish date, so values bound from the form are
                    // cleared.
                    model.ClassModel.ClassStatus = Convert.ToInt32(ClassStatus.Draft);
                    model.ClassModel.PublishedUserId = null;
                    model.ClassModel.PublishedDate = null;
                }

                // A ClassId of 0 marks a new class, which gets created fields. An existing class
                // gets modified fields instead.
                if (model.ClassModel.ClassId == 0)
                {
                    model.ClassModel.CreatedDate = DateTime.Now;
                    model.ClassModel.CreatedUserId = accessAccount.CurrentUserId;
                }
                else
                {
                    model.ClassModel.ModifiedDate = DateTime.Now;
                    model.ClassModel.ModifiedUserId = accessAccount.CurrentUserId;
                }

                // A request creates a 25-character access code and an 8-character password, both
                // later placed in the mail. It also records the requested user's id, zeroes that
                // user's attempt count and keeps the class in Draft.
                if (storeType == "send_request" && !string.IsNullOrEmpty(model.RequestMail))
                {
                    stringCryptography = new Utilities.StringCryptography();
                    model.ClassModel.AccessCode = stringCryptography.GeneratePassword(25);
                    stringCryptography = new Utilities.StringCryptography();
                    model.ClassModel.AccessCodePwd = stringCryptography.GeneratePassword(8);

                    model.ClassModel.AssignedUserId = classRepository.GetUserIdByMail(model.RequestMail);
                    model.ClassModel.AssignedUserAttempts = 0;
                    model.ClassModel.AssignedUserRequestDate = DateTime.Now;
                    model.ClassModel.ClassStatus = Convert.ToInt32(ClassStatus.Draft);
                }

                result = classRepository.SaveClass(model);

                // The mail is sent only after the save has succeeded, so the access code it
                // carries already exists in storage.
                if (result>0)
                {
                    pagemessage = model.ClassModel.ClassName + " saved successfully.";
                    pagemessagetype = "success";

                    //Send mail to the requested user if requested
                    SendMailIfRequested(model, storeType);
                    // Clearing ModelState makes the view render the saved model values instead of
                    // the posted form values that MVC helpers would otherwise prefer.
                    ModelState.Clear();
                }

                return result;
            }
            else
            {
                pagemessagetype = "error";
                return 0;
            }
        }

        /// <summary>
        /// Sends only when a request mail is enabled on the model and the action is "send_request".
        /// A send failure is reported through pagemessage and does not undo the saved class.
        /// </summary>
        private void SendMailIfRequested(BuildClassModel model, string storeType)
        {
            if (model.IsRequestMailEnabled && storeType == "send_request")
            {
                // This host-based value is used only for the image location placeholder. The page
                // links use baseUrl.
                string host_link = Request.Url.Host.Contains("localhost") ? "http://portal.example/" : Request.Url.Host + "/";
                // The mail links are built on the scheme, host and port of the request.
                string baseUrl = Request.Url.GetLeftPart(UriPartial.Authority) + "/";

                // The body shows the access link twice, as a clickable anchor and as plain text,
                // along with the access password.
                string messageBody = "<br/> <br/>You have been requested to compose contents for " + accessAccount.DisplayName + "<br/> <br/> \r\n                \r\n                                    Please <a href='" + baseUrl + "Access/?accessRequest=" + model.ClassModel.AccessCode + "'>click here</a> to access the requested class details.<br/>" + "Access Password : " + model.ClassModel.AccessCodePwd + "<br/> \r\n                \r\n                                    If any problem to view the link please copy & paste the below url to continue.<br/> \r\n                                    " + baseUrl + "Access/?accessRequest=" + model.ClassModel.AccessCode + "<br/><br/> ";

                string MailTemplatePath = Server.MapPath("/Content/newsletter-template/classsendrequest.htm");
                string MailBody = System.IO.File.ReadAllText(MailTemplatePath);
                // Each placeholder in the HTML template is replaced in turn. The tokens contain no
                // regex metacharacters, so each one matches literally.
                string replacedHtml = System.Text.RegularExpressions.Regex.Replace(MailBody, "@TodayDate", DateTime.Now.ToString("MMMM dd, yyyy"));
                replacedHtml = System.Text.RegularExpressions.Regex.Replace(replacedHtml, "@Receiver", model.RequestMail);
                replacedHtml = System.Text.RegularExpressions.Regex.Replace(replacedHtml, "@BuildClassHostLink", baseUrl + "BuilClass");
                replacedHtml = System.Text.RegularExpressions.Regex.Replace(replacedHtml, "@BuildContentHostLink", baseUrl + "BuildContent");
                replacedHtml = System.Text.RegularExpressions.Regex.Replace(replacedHtml, "@BuildQuizHostLink", baseUrl + "BuildQuiz");
                replacedHtml = System.Text.RegularExpressions.Regex.Replace(replacedHtml, "@ContactUsHostLink", baseUrl + "ContactUs");
                replacedHtml = System.Text.RegularExpressions.Regex.Replace(replacedHtml, "@BodyContent", messageBody);
                replacedHtml = System.Text.RegularExpressions.Regex.Replace(replacedHtml, "@ClassImageLocation", host_link + "Content");

                System.Net.Mail.MailAddress Sender = new System.Net.Mail.MailAddress(accessAccount.DisplayName, "PF University");
                System.Net.Mail.MailAddress Receiver = new System.Net.Mail.MailAddress(model.RequestMail);

                string subject = accessAccount.DisplayName + " has sent request from ZalleLor";
                string body = replacedHtml;

                // The parameterless SmtpClient takes its host and credentials from the
                // application's mail settings.
                System.Net.Mail.SmtpClient MailClient = new System.Net.Mail.SmtpClient();
                System.Net.Mail.MailMessage ReleaseMail = new System.Net.Mail.MailMessage(Sender, Receiver) { Subject = subject, Body = body, IsBodyHtml = true };
                try
                {
                    MailClient.Send(ReleaseMail);
                    pagemessage = "Request has been sent to " + model.RequestMail;
                }
                catch (Exception e)
                {
                    pagemessage = e.ToString();
                    pagemessagetype = "error";
                }
                finally
                {
                    // The message is disposed whether or not the send succeeded.
                    ReleaseMail.Dispose();
                }
            }
        }

        /// <summary>
        /// Validates with an empty storeType, so the request-mail checks are skipped for a preview.
        /// The model is kept in the session under "BuildClassPreview" and IsPreview is flagged for
        /// the view.
        /// </summary>
        private void BuildClassPreview(BuildClassModel model)
        {
            if (ValidateSaveClass(model, ""))
            {
                ViewBag.IsPreview = (bool)true;
                Session["BuildClassPreview"] = null;
                Session["BuildClassPreview"] = model;
            }
            else
            {
                pagemessagetype = "error";
            }
        }

        /// <summary>
        /// Fills the display lists of the model. ClassModel is read from storage only when the
        /// model arrives without one, and in that case RequestMail is taken from the assigned user.
        /// </summary>
        private void BuildClassDataLoad(ref BuildClassModel model, int classId)
        {
            if (model.ClassModel == null)
            {
                model.ClassModel = classRepository.GetMyClass(classId);

                // A null AssignedUserId is looked up as 0, and RequestMail is set only when a user
                // is found.
                var req_user = usersRepository.GetUserbyId(model.ClassModel.AssignedUserId ?? 0);
                if (req_user != null)
                    model.RequestMail = req_user.Email;
            }

            // In preview, assigned contents come from the ids posted on the form, read by
            // GetPropertyCollection. Otherwise they come from the saved class.
            if (ViewBag.IsPreview ?? false)
            {
                model.Assigned_ContentList = classRepository.GetContentList(model.PreviewContentIdList);
            }
            else
            {
                model.Assigned_ContentList = classRepository.GetAssignedContents(classId);
            }
            model.Assigned_ContentList_Count = model.Assigned_ContentList.Count();

            model.Assigned_StudentList = classRepository.GetAssignedStudents(classId);
            model.Assigned_StudentList_Count = model.Assigned_StudentList.Count();

            if (model.Assigned_ContentList != null)
            {
                // Available items are all of the publisher's items minus the assigned ones. Except
                // compares them with the equality that Contents and Users define.
                model.Available_ContentList = classRepository.GetMyContents(accessAccount.PublisherUserId).Except(model.Assigned_ContentList).ToList();
            }

            if (model.Assigned_StudentList != null)
            {
                model.Available_StudentList = classRepository.GetMyStudents(accessAccount.PublisherUserId).Except(model.Assigned_StudentList).ToList();
            }

            if (model.Removed_StudentList == null)
            {
                model.Removed_StudentList = new List<Users>();
            }

            if (model.PageRights == null) { model.PageRights = GetPageRights(); }

            // A new class with no type defaults to false when the user may add private classes,
            // and to true otherwise. An existing class with no type is left null.
            if (model.ClassModel.ClassType == null)
            {
                if (model.ClassModel.ClassId == 0)
                {
                    if (model.PageRights._add_new_private_class) model.ClassModel.ClassType = false; else model.ClassModel.ClassType = true;
                }
            }

            if (model.ClassModel.IsProfitable == null)
            {
                model.ClassModel.IsProfitable = false;
            }

            // The mail option is shown as enabled whenever a request address is present.
            model.IsRequestMailEnabled = !string.IsNullOrEmpty(model.RequestMail);

        }

        /// <summary>
        /// Rebuilds the four lists from form fields that repeat under the same name, one value per
        /// entry. Each item carries only its id. A non-numeric value makes int.Parse throw.
        /// </summary>
        private void GetPropertyCollection(ref BuildClassModel model, FormCollection collection)
        {
            model.Available_ContentList = new List<Contents>();
            model.Assigned_ContentList = new List<Contents>();
            model.Available_StudentList = new List<Users>();
            model.Assigned_StudentList = new List<Users>();
            // Assigned content ids are also copied here so that a preview can load those contents
            // in BuildClassDataLoad.
            model.PreviewContentIdList = new List<int>();

            // A missing field gives a count of 0 and an empty list.
            int Available_ContentListCount = collection.GetValues("Available_ContentList.ContentId") != null ? collection.GetValues("Available_ContentList.ContentId").Count() : 0;
            int Assigned_ContentListCount = collection.GetValues("Assigned_ContentList.ContentId") != null ? collection.GetValues("Assigned_ContentList.ContentId").Count() : 0;
            int Available_StudentListCount = collection.GetValues("Available_StudentList.UserId") != null ? collection.GetValues("Available_StudentList.UserId").Count() : 0;
            int Assigned_StudentListCount = collection.GetValues("Assigned_StudentList.UserId") != null ? collection.GetValues("Assigned_StudentList.UserId").Count() : 0;

            for (int i = 0; i < Available_ContentListCount; i++)
            {
                model.Available_ContentList.Add(new Contents { ContentId = int.Parse(collection.GetValues("Available_ContentList.ContentId")[i].ToString()) });
            }
            for (int i = 0; i < Assigned_ContentListCount; i++)
            {
                model.Assigned_ContentList.Add(new Contents { ContentId = int.Parse(collection.GetValues("Assigned_ContentList.ContentId")[i].ToString()) });
                model.PreviewContentIdList.Add(int.Parse(collection.GetValues("Assigned_ContentList.ContentId")[i].ToString()));
            }
            for (int i = 0; i < Available_StudentListCount; i++)
            {
                model.Available_StudentList.Add(new Users { UserId = int.Parse(collection.GetValues("Available_StudentList.UserId")[i].ToString()) });
            }
            for (int i = 0; i < Assigned_StudentListCount; i++)
            {
                model.Assigned_StudentList.Add(new Users { UserId = int.Parse(collection.GetValues("Assigned_StudentList.UserId")[i].ToString()) });
            }
        }

        /// <summary>
        /// Commas become spaces before parsing, and the literal "today" maps to today's date. On a
        /// failed parse, TryParse leaves DateTime.MinValue, which is returned and then counts as a
        /// past date when publishing. A null input returns null.
        /// </summary>
        private DateTime? ConvertDatePickerValueToDate(string published_date)
        {
            published_date = published_date == null ? null : published_date.Replace(',', ' ').Trim();
            if (published_date != null)
            {
                DateTime pubDt = new DateTime();
                if (published_date.ToLower() == "today") pubDt = DateTime.Now.Date; else DateTime.TryParse(published_date, out pubDt);
                return pubDt;
            }
            return null;
        }

        /// <summary>
        /// Runs every check instead of stopping at the first failure, so several messages can build
        /// up in pagemessage. Returns true only when none of the checks fails.
        /// </summary>
        private bool ValidateSaveClass(BuildClassModel model, string storeType)
        {
            bool result = true;

            if (string.IsNullOrEmpty(model.ClassModel.ClassName))
            {
                pagemessage += "* Class name is required.<br/>";
                result = false;
            }
            if (!string.IsNullOrEmpty(model.ClassModel.ClassDescription))
            {
                // Descriptions are limited to 500 characters; an empty description passes.
                if (model.ClassModel.ClassDescription.Length > 500)
                {
                    pagemessage += "* Class description characters can be 500<br/>";
                    result = false;
                }
            }
            if (model.ClassModel.IsProfitable ?? false)
            {
                // A profitable class needs a non-zero amount, and a null amount counts as 0.
                if ((model.ClassModel.ProfitAmount ?? 0) == 0)
                {
                    pagemessage += "* Please enter profit amount.<br/>";
                    result = false;
                }
            }
            // The address is checked in order: present, well formed, and then accepted by the
            // repository for this user and publisher. The repository is queried only when the
            // first two checks pass.
            if (storeType == "send_request")
            {
                if (string.IsNullOrEmpty(model.RequestMail))
                {
                    pagemessage += "* Please enter requesting email.<br/>";
                    result = false;
                }
                else if (!IsValidEmail(model.RequestMail))
                {
                    pagemessage += "* Please enter valid email.<br/>";
                    result = false;
                }
                else
                {
                    bool userId = classRepository.CheckValidUser(model.RequestMail, accessAccount.CurrentUserId, accessAccount.PublisherUserId);
                    if (!userId)
                    {
                        pagemessage += "* Send request mail address (" + model.RequestMail + ") is not valid one.<br/>";
                        result = false;
                    }
                }

            }

            return result;
        }

        /// <summary>
        /// Loads the publisher's classes for the date range, filters them by rights and search
        /// text, counts them by status and builds the query suffix for paging links.
        /// </summary>
        private void LoadOverViewClass(AllClassModel model, string FromDate, string ToDate)
        {
            string searchquery = string.Empty;
            int pageNumber = 1;
            if (!string.IsNullOrEmpty(model.SearchBoxValue))
            {
                searchquery = model.SearchBoxValue.Trim();          
            }
            else
            {
                // An empty search only raises a warning. The classes still load, unfiltered by
                // text.
                pagemessage = "No search text given";
                pagemessagetype = "warning";
            }

            model.OverViewClass = ContentRepository.GetOverviewClasses(accessAccount.PublisherUserId, FromDate, ToDate);

            // With public rights only, classes whose ClassType is true are kept. With private
            // rights only, classes whose ClassType is false are kept. In both cases a null type is
            // dropped. With both rights or neither, no type filter applies.
            if (model.PageRights._view_all_public_class && !model.PageRights._view_all_private_class)
            {
                model.OverViewClass = model.OverViewClass.Where(PublicClass => (PublicClass.ClassType ?? false) && PublicClass.ClassType != null).ToList();                
            }
            else if (!model.PageRights._view_all_public_class && model.PageRights._view_all_private_class)
            {
                model.OverViewClass = model.OverViewClass.Where(PublicClass => !(PublicClass.ClassType ?? false) && PublicClass.ClassType != null).ToList();
            }
            
            if(searchquery.Length > 0)
            {
                // The search is case-insensitive and matches the class name, category name or
                // description, and a null description counts as empty.
                model.OverViewClass = model.OverViewClass.Where(SearchTextSearch => SearchTextSearch.ClassName.ToLower().Contains(searchquery.ToLower()) ||
                    SearchTextSearch.CategoryName.ToLower().Contains(searchquery.ToLower()) ||
                    (SearchTextSearch.ClassDescription ?? string.Empty).ToLower().Contains(searchquery.ToLower())).ToList();                
            }

            // The status counts are taken after filtering, so they describe only the listed
            // classes.
            model.AllClassCount = model.OverViewClass.Count;
            model.AllDraftCount = (model.OverViewClass.Where(x => x.ClassStatus == Convert.ToInt32(ClassStatus.Draft)).ToList()).Count;
            model.AllPublishedCount = (model.OverViewClass.Where(x => x.ClassStatus == Convert.ToInt32(ClassStatus.Published)).ToList()).Count;
            model.AllYetToPublishCount = (model.OverViewClass.Where(x => x.ClassStatus == Convert.ToInt32(ClassStatus.YetToPublish)).ToList()).Count;

            if (Request.QueryString["page"] != null)
            {
                int.TryParse(Request.QueryString["page"].ToString(), out pageNumber);
            }
            
            // Example: FromDate "a", no ToDate and search "x" give "&FromDate=a&search=x". With no
            // dates at all, ToDate is set to "AllClasses".
            if (!string.IsNullOrEmpty(FromDate) || !string.IsNullOrEmpty(ToDate))
            {
                ViewBag.Parameter = (!string.IsNullOrEmpty(FromDate) ? "&FromDate=" + FromDate : "") + (!string.IsNullOrEmpty(ToDate) ? "&ToDate=" + ToDate : "") + (!string.IsNullOrEmpty(model.SearchBoxValue) ? "&search=" + model.SearchBoxValue : "");
                model.FromDate = FromDate;
                model.ToDate = ToDate;
            }
            else
            {
                ViewBag.Parameter = "&ToDate=AllClasses" + (!string.IsNullOrEmpty(model.SearchBoxValue) ? "&search=" + model.SearchBoxValue : "");
                model.ToDate = "AllClasses";
            }

            SetMenuProperties("Dashboard", string.Empty, string.Empty);

            ViewBag.Title = "ZalleLor - AllClass";
        }
        
        #endregion

        #region ViewQuestions

        /// <summary>
        /// Same as the GET of ViewQuestions apart from the menu label. It renders the ViewQuestions
        /// view with the given quiz preselected.
        /// </summary>
        public ActionResult AddQuestion(int Id = 0)
        {
            // UserAuthentication sets accessAccount. A CurrentUserId of 0 means no login, so the
            // result it prepared is returned instead.
            loginActionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0)
                return loginActionResult;

            ViewQuestionModel model = new ViewQuestionModel();

            model.PageRights = GetPageRights();
            model.SelectedQuizId = Id;

            // Passing 0 loads the list with no question selected for editing.
            ViewQuestionDataLoad(ref model, 0);

            model.ValidationMessage = pagemessage;
            model.ValidationMessageType = pagemessagetype;

            SetMenuProperties("Build", "Quiz Tools", "Add Question");
            return View("ViewQuestions", model);
        }

        public ActionResult ViewQuestions(int Id = 0)
        {
            loginActionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0)
                return loginActionResult;

            ViewQuestionModel model = new ViewQuestionModel();

            model.PageRights = GetPageRights();
            model.SelectedQuizId = Id;

            ViewQuestionDataLoad(ref model, 0);

            model.ValidationMessage = pagemessage;
            model.ValidationMessageType = pagemessagetype;

            SetMenuProperties("Build", "Quiz Tools", "All Questions");
            return View(model);
        }

        /// <summary>
        /// "apply" must match exactly, while the save button is compared case-insensitively. The
        /// list is reloaded after either one so the view shows the current state.
        /// </summary>
        [HttpPost]
        public ActionResult ViewQuestions(ViewQuestionModel model, FormCollection formCollection, string btnSubmit = "")
        {
            loginActionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0)
                return loginActionResult;

            model.PageRights = GetPageRights();

            if (btnSubmit == "apply")
            {
                QuestionListBulkActionApply(ref model, formCollection);
            }
            else if (btnSubmit.ToLower() == "savequestion")
            {
                SaveQuestion(ref model, formCollection);                
            }

            ViewQuestionDataLoad(ref model, 0);
            

            model.ValidationMessage = pagemessage;
            model.ValidationMessageType = pagemessagetype;

            SetMenuProperties("Build", "Quiz Tools", "All Questions");
            return View(model);
        }

        /// <summary>
        /// Loads the question with the given id into the shared view for editing.
        /// </summary>
        public ActionResult Question(int id = 0)
        {
            loginActionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0)
                return loginActionResult;

            ViewQuestionModel model = new ViewQuestionModel();
            model.PageRights = GetPageRights();

            ViewQuestionDataLoad(ref model, id);

            model.ValidationMessage = pagemessage;
            model.ValidationMessageType = pagemessagetype;

            SetMenuProperties("Build", "Quiz Tools", "Edit Questions");
            return View("ViewQuestions", model);
        }

        [HttpPost]
        public ActionResult Question(ViewQuestionModel model, FormCollection formCollection, string btnSubmit = "")
        {
            loginActionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0)
                return loginActionResult;

            model.PageRights = GetPageRights();

            if (btnSubmit == "apply")
            {
                QuestionListBulkActionApply(ref model, formCollection);
            }
            else if (btnSubmit.ToLower() == "savequestion")
            {
                // A successful save redirects to the list, so a browser refresh does not post the
                // save again. On failure the form is shown again with its messages.
                if(SaveQuestion(ref model, formCollection))
                    return RedirectToAction("ViewQuestions", "Publisher");           
            }

            ViewQuestionDataLoad(ref model, 0);

            model.ValidationMessage = pagemessage;
            model.ValidationMessageType = pagemessagetype;


            // The menu shows "All Questions" after a successful bulk action, and "Edit Questions"
            // otherwise.
            if (model.ValidationMessageType == "success")
            { 
                SetMenuProperties("Build", "Quiz Tools", "All Questions"); 
            }
            else
            {
                SetMenuProperties("Build", "Quiz Tools", "Edit Questions");
            }
            return View("ViewQuestions", model);
        }

        #endregion
    }
}
