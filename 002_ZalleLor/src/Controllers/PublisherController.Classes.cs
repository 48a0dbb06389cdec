/*
 * Serves the publisher's class pages: building, viewing and previewing a single class, listing all
 * classes with bulk delete, and paging a student's quiz results. Each action checks login first
 * and returns early when there is no current user. Helpers such as BuildClassSave and
 * AllClassBulkActionApply report through the shared pagemessage and pagemessagetype fields, which
 * the POST actions copy into the model after all helpers have run, so that copy must come last.
 * The class preview travels through Session["BuildClassPreview"] and is read back by PreviewClass.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ZalleLor.Models;
using ZalleLor.Repository;

namespace ZalleLor.Controllers
{
    public partial class PublisherController : Controller
    {
        /// <summary>
        /// Fills the model with one quiz report's results and puts the student's name and the class
        /// details in ViewBag. PopulatePagingData receives the full result count before the list is
        /// cut to six rows for the requested page.
        /// </summary>
        public void LoadSubcriberQuizResult(int QuizReportId, int StudentId, int ClassId, int page, UserModel model)
        {
            model.StudentQuizResult = ContentRepository.StudentQuizResult(QuizReportId);
            UserListModel student = usersRepository.GetUserbyId(StudentId);
            ViewBag.StudentName = student.FirstName + " " + student.LastName;
            ViewBag.StudentId = student.UserId;
            Classes Class = ContentRepository.GetClassbyId(ClassId);
            ViewBag.ClassId = Class.ClassId;
            ViewBag.ClassName = Class.ClassName;
            ViewBag.QuizReportId = QuizReportId;
            PopulatePagingData(model.StudentQuizResult.Count(), "Publisher", "Subscribers", page);
            // ViewBag.Parameter holds the extra query-string pairs that name the same report,
            // student and class.
            ViewBag.Parameter = "&QuizReportId=" + QuizReportId + "&StudentId=" + StudentId + "&ClassId=" + ClassId;
			// Pages hold six results. QuestionOrder is the 1-based number of the first result
			// shown: page 3 skips 12 and shows results 13 to 18 with QuestionOrder 13. For page 1
			// or less the first six are shown and QuestionOrder is set to page itself.
			if (page <= 1) { model.StudentQuizResult = model.StudentQuizResult.Take(6).ToList(); model.QuestionOrder = page; }
			else { model.QuestionOrder = 6 * (page - 1) + 1; model.StudentQuizResult = model.StudentQuizResult.Skip(6 * (page - 1)).Take(6).ToList(); }
        }
        #region "My Class"
        /// <summary>
        /// An id of 0, the default, is passed to BuildClassDataLoad when no class is given.
        /// </summary>
        public ActionResult BuildClass(int id = 0)
        {
            loginActionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0) return loginActionResult;
            BuildClassModel model = new BuildClassModel();
            BuildClassDataLoad(ref model, id);
            SetMenuProperties("Build", "Class Tools", "Build Class");
            return View(model);
        }

        public ActionResult ViewClass(int id = 0)
        {
            loginActionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0) return loginActionResult;
            BuildClassModel model = new BuildClassModel();
            BuildClassDataLoad(ref model, id);
            // Page rights are loaded here only if BuildClassDataLoad left them unset.
            if (model.PageRights == null) { model.PageRights = GetPageRights(); }
            // The menu title is the loaded class's name rather than a fixed label.
            SetMenuProperties("Build", "Class Tools", model.ClassModel.ClassName);
            return View(model);
        }

        public ActionResult PreviewClass()
        {
            loginActionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0) return loginActionResult;
            BuildClassModel model = new BuildClassModel();
            if (Session["BuildClassPreview"] != null)
            {
                model = (BuildClassModel)Session["BuildClassPreview"];
                // Contents are fetched only when Assigned_ContentList is non-null, and they are
                // fetched by the ids in PreviewContentIdList.
                if (model.Assigned_ContentList != null)
                    model.ContentsViewModel = classRepository.GetContentList(model.PreviewContentIdList);
            }
            else
            {
                // Without a stored preview there is nothing to show, so the user is sent to the
                // Class controller's PageExpired page.
                return RedirectToAction("PageExpired", "Class");
            }
            if (model.PageRights == null) { model.PageRights = GetPageRights(); }
            SetMenuProperties("Build", "Class Tools", "Preview Class");
            return View(model);
        }
        public ActionResult AllClass()
        {
            loginActionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0) return loginActionResult;

            //If current user is subscriber then redirect to build class page
            if (!String.IsNullOrEmpty(accessAccount.AccessCode)) 
            {
                return RedirectToAction("BuildClass", "Publisher"); 
            }

            AllClassModel model = new AllClassModel();
            model.PageRights = GetPageRights();
            // A ToDate query value switches to the date overview. FromDate is read only together
            // with ToDate, and a lone ToDate of "AllClasses" leaves both dates null, so no date
            // filter is applied.
            if (Request.QueryString["ToDate"] != null)
            {
                string FromDate = null, ToDate = null;
                if (Request.QueryString["FromDate"] != null) { FromDate = Request.QueryString["FromDate"].ToString(); ToDate = Request.QueryString["ToDate"].ToString(); }
                else if (Request.QueryString["ToDate"] != "AllClasses") { ToDate = Request.QueryString["ToDate"].ToString(); }
                if (Request.QueryString["search"] != null) { model.SearchBoxValue = Request.QueryString["search"].ToString(); }
                LoadOverViewClass(model, FromDate, ToDate);
                return View(model);
            }
            else {
                if (Request.QueryString["search"] != null)
                {
                    model.SearchBoxValue = Request.QueryString["search"].ToString();
                    ViewBag.Parameter = "&search=" + model.SearchBoxValue;
                }
                BindAllClassList(ref model);
                SetMenuProperties("Build", "Class Tools", "All Class");
                return View(model);
            }
        }

        [HttpPost]
        public ActionResult BuildClass(BuildClassModel model, FormCollection collection, string btnSubmit = "")
        {
            //Check for login
            loginActionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0) return loginActionResult;
            //Retrieves contents values from form collection
            GetPropertyCollection(ref model, collection);
            // classId stays 0 for preview and for any unrecognised button, so the page is reloaded
            // as a new class in those cases.
            int classId = 0;
            if (btnSubmit == "preview")
            {
                BuildClassPreview(model);
            }
            else if (btnSubmit == "save_draft")
            {
                classId = BuildClassSave(model, "save_draft");
            }
            else if (btnSubmit == "publish")
            {
                classId = BuildClassSave(model, "publish");
            }
            else if (btnSubmit == "send_request")
            {
                classId = BuildClassSave(model, "send_request");
            }      
            BuildClassDataLoad(ref model, classId);
            SetMenuProperties("Build", "Class Tools", "Build Class");
            model.ValidationMessage = pagemessage;
            model.ValidationMessageType = pagemessagetype;
            return View(model);
        }

        /// <summary>
        /// The bulk action runs before the list is reloaded, so the rendered list and counts
        /// already reflect any deletions.
        /// </summary>
        [HttpPost]
        public ActionResult AllClass(FormCollection formCollection, AllClassModel model, string btnSubmit = "")
        {
            //Check for login
            loginActionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0) return loginActionResult;
            model.PageRights = GetPageRights();
            if (btnSubmit == "apply")
            {
                AllClassBulkActionApply(ref model, formCollection);
            }
            if (!String.IsNullOrEmpty(model.ToDate)) {
                // "AllClasses" is turned into a null ToDate so the overview is loaded without an
                // end date.
                if (model.ToDate == "AllClasses") { model.ToDate = null; }
                LoadOverViewClass(model, model.FromDate, model.ToDate);
                model.ValidationMessage = pagemessage;
                model.ValidationMessageType = pagemessagetype;
                return View(model);
            }
            else
            {
                BindAllClassList(ref model);
                SetMenuProperties("Build", "Class Tools", "All Class");
                model.ValidationMessage = pagemessage;
                model.ValidationMessageType = pagemessagetype;
                return View(model);
            }
        }
        private SelectList BindAllClassBulkActionList(AllClassModel model)
        {
            List<SelectListItem> bulkitems = new List<SelectListItem>();
            bulkitems.Add(new SelectListItem { Text = "Bulk Action", Value = "Bulk Action" });
            // The first entry is the placeholder choice. Delete is offered only when the user may
            // delete private or public classes.
            if (model.PageRights._delete_private_class || model.PageRights._delete_public_class) { bulkitems.Add(new SelectListItem { Text = "Delete", Value = "Delete" }); }
            var list = new SelectList(bulkitems.ToList(), "Text", "Value");
            return list;
        }

        private void BindAllClassList(ref AllClassModel model) 
        {
            string SearchBoxValue = string.Empty;
            int CurrentPage = 1;            
            
            // A page value that does not parse leaves CurrentPage at 0, because TryParse writes 0
            // on failure.
            if (Request.QueryString["page"] != null) { int.TryParse(Request.QueryString["page"].ToString(), out CurrentPage); }

            if (!String.IsNullOrEmpty(model.SearchBoxValue)) 
            {
                SearchBoxValue = model.SearchBoxValue;
                ViewBag.Parameter = "&search=" + model.SearchBoxValue;
            }

            model.BulkActionList = BindAllClassBulkActionList(model);

            // The whole visible list for this publisher, search text and rights is loaded. The
            // status counts below are all taken from that one list.
            model.CurrentPageList = classRepository.GetAllClassList(accessAccount.PublisherUserId, SearchBoxValue, model.PageRights);
            model.AllClassCount = model.CurrentPageList.Count;
            model.AllDraftCount = model.CurrentPageList.Where(x => x.ClassStatus == Convert.ToInt32(ClassStatus.Draft)).ToList().Count;
            model.AllPublishedCount = model.CurrentPageList.Where(x => x.ClassStatus == Convert.ToInt32(ClassStatus.Published)).ToList().Count;
            model.AllYetToPublishCount = model.CurrentPageList.Where(x => x.ClassStatus == Convert.ToInt32(ClassStatus.YetToPublish)).ToList().Count;
        }

        private void AllClassBulkActionApply(ref AllClassModel model, FormCollection formCollection) 
        {
            // The chosen action is compared in lower case, so "Delete" from the dropdown matches
            // the "delete" case.
            string ActionCommand = (formCollection.GetValues("Bulk Action") != null) ? formCollection.GetValues("Bulk Action")[0].ToString().ToLower() : string.Empty;
            int TotalCheckedCount = (formCollection.GetValues("class_checkbox") != null) ? formCollection.GetValues("class_checkbox").Count() : 0;
            switch (ActionCommand) 
            {
                case "delete":
                    // Delete rights are checked again on the server, so posting "Delete" without
                    // them deletes nothing and only sets a warning.
                    if (model.PageRights == null || !(model.PageRights._delete_private_class || model.PageRights._delete_public_class))
                    { pagemessage = "You do not have permission to delete classes."; pagemessagetype = "warning"; break; }
                    // Only classes in the list the user is allowed to see may be deleted. A
                    // checked id outside that list, or one that fails to parse and becomes 0, is
                    // skipped.
                    var allowedClassIds = classRepository.GetAllClassList(accessAccount.PublisherUserId, string.Empty, model.PageRights).Select(x => x.ClassId).ToList();
                    for (int i = 0; i < TotalCheckedCount; i++)
                    {
                        int ClassId = 0;
                        int.TryParse(formCollection.GetValues("class_checkbox")[i].ToString(), out ClassId);
                        if (!allowedClassIds.Contains(ClassId)) continue;
                        classRepository.DeleteClass(ClassId);
                        pagemessage = "Changes has been made"; pagemessagetype = "success";
                    }
                    break;
                default:
                    pagemessage = "Action not selected."; pagemessagetype = "warning"; 
                    break;
            }
            // With no box checked this message replaces whatever the switch set. For example,
            // choosing Delete with nothing checked shows "No Class selected".
            if (TotalCheckedCount == 0)
            { pagemessage = "No Class selected"; pagemessagetype = "warning"; }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Sets the ViewBag paging values. Unless ViewBag.ContentPreview is set, pages hold six
        /// rows and the count is rounded up, so 13 rows give 13 / 6 = 2.17 and then 3 pages. In
        /// preview mode each row is its own page, and paging is enabled only when there is more
        /// than one page.
        /// </summary>
        private void PopulatePagingData(int totalRows, string controllerName, string actionName, int? page = 1)
        {
            int pageCount = 0;
            if (ViewBag.ContentPreview == null)
            {
                double pagesize = 6;
                double result = (double)((decimal)totalRows / (decimal)pagesize);
                pageCount = Convert.ToInt32(Math.Ceiling(result));
            }
            else
            {
                pageCount = totalRows;
            }
            ViewBag.CurrentPage = page;
            ViewBag.PageCount = pageCount;
            ViewBag.PagingNavigation = ("/" + controllerName + "/" + actionName);
            ViewBag.EnablePaging = pageCount > 1;
        }
        #endregion
    }
}
