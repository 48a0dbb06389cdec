/*
 * Saves publisher quizzes and prepares the content authoring pages. CreateQuiz and UpdateQuiz copy
 * a posted QuizModel into a Quizzes entity after a per-user title check, and turn the PublishOn
 * choice into a published date and a status: 1 when the date is today, 2 when it lies ahead.
 * LoadAllQuiz fills the quiz list and its bulk-action dropdown. Each content action first runs
 * UserAuthentication and returns that result when accessAccount has no current user. BuildContent
 * and EditContent reset editor state, UploadContentImages records saved images in
 * Session["UploadContentImages"], and PreviewContent keeps a numbered page list in
 * Session["ContentPreview"] for later paging requests that arrive without a ContentId.
 */
#region Namespace Declaration

#region System Namespaces

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;

#endregion

#region Application Specific Namespaces

using ZalleLor.Models;
using ZalleLor.Repository;

#endregion

#endregion

namespace ZalleLor.Controllers
{
    public partial class PublisherController : Controller
    {
        #region Quiz

        /// <summary>
        /// Create Quiz
        /// </summary>
        /// <param name="model"></param>
        /// <param name="UserId"></param>
        public void CreateQuiz(QuizModel model, int UserId)
        {
            // A new entity is built up front, but it is only filled and inserted when no quiz with
            // the same title exists.
            Quizzes db = new Quizzes();

            // Titles are unique per user: GetQuiz looks up by title and UserId, and any match
            // blocks the insert.
            Quizzes duplicate = QuizRepository.GetQuiz(model.QuizForm.QuizTitle, UserId);

            if (duplicate != null)
            {
                // Sets a flag the caller can use to report the clash; nothing is written to the
                // repository in this branch.
                model.IsQuizTitle = true;
            }
            else
            {
                db.QuizTitle = model.QuizForm.QuizTitle;
                db.PassingScore = model.QuizForm.PassingScore;
                db.QuestionAmount = model.QuizForm.QuestionAmount;
                db.AttemptLimit = model.QuizForm.AttemptLimit;
                db.ExamTimed = model.QuizForm.ExamTimed;

                db.TimeAllowed = model.QuizForm.TimeAllowed;
                db.DisplayAnswers = model.QuizForm.DisplayAnswers;
                db.QuestionOrder = model.QuizForm.QuestionOrder;
                db.Instructions = model.QuizForm.Instructions;
                db.FeedbackPass = model.QuizForm.FeedbackPass;
                db.FeedbackFail = model.QuizForm.FeedbackFail;
                db.PublishedUserId = model.QuizForm.PublishedUserId;
                // A null PublishedDate on the form is copied through unchanged; otherwise the
                // PublishOn text decides the stored date.
                if (model.QuizForm.PublishedDate != null)
                {
                    if (!String.IsNullOrEmpty(model.PublishOn))
                    {
                        // "Today" stores only the date part of now and leaves QuizStatus as
                        // posted.
                        if (model.PublishOn == "Today")
                        {
                            var publishDate = DateTime.Now;
                            db.PublishedDate = publishDate.Date;
                        }
                        else
                        {
                            // Any other value is parsed as a date, and Convert.ToDateTime throws
                            // on text it cannot read. A date before today matches neither branch
                            // below, so PublishedDate and QuizStatus keep the values they already
                            // hold.
                            var pubDate = Convert.ToDateTime(model.PublishOn);
                            // A chosen date equal to today publishes at once: status 1 and the
                            // full current timestamp, not only the date.
                            if (pubDate.Date == DateTime.Now.Date)
                            {
                                model.QuizForm.QuizStatus = 1;
                                model.QuizForm.PublishedDate = System.DateTime.Now;
                                db.PublishedDate = model.QuizForm.PublishedDate;
                            }
                            else if (pubDate.Date > DateTime.Now.Date)
                            {
                                // A future date schedules the quiz. For example, a date one day
                                // ahead is stored as given, with status 2.
                                model.QuizForm.PublishedDate = pubDate;
                                db.PublishedDate = model.QuizForm.PublishedDate;
                                model.QuizForm.QuizStatus = 2;
                            }
                        }
                    }
                    else
                    {
                        // When the form has a date but PublishOn is empty, the publish date is
                        // cleared.
                        db.PublishedDate = null;
                    }
                }
                else
                {
                    db.PublishedDate = model.QuizForm.PublishedDate;
                }

                // QuizStatus is copied after the PublishOn branch, so a status of 1 or 2 set there
                // reaches the entity.
                db.CreatedDate = model.QuizForm.CreatedDate;
                db.QuizStatus = model.QuizForm.QuizStatus;

                // The owner fields come from the logged-in account, not from the posted form.
                db.PublisherUserId = accessAccount.PublisherUserId;
                db.CreatedUserId = accessAccount.CurrentUserId;

                // QuizId is read back only after Save, so the form carries the id the store
                // assigned.
                QuizRepository.InsertQuiz(db);
                QuizRepository.Save();

                model.QuizForm.QuizId = db.QuizId;
            }
        }

        /// <summary>
        /// Update Quiz
        /// </summary>
        /// <param name="model"></param>
        /// <param name="UserId"></param>
        /// <param name="QuizId"></param>
        public void UpdateQuiz(QuizModel model, int UserId, int QuizId)
        {
            // Two lookups: one for any quiz of this user with the posted title, and one for the
            // stored quiz being edited.
            Quizzes duplicate = QuizRepository.GetQuiz(model.QuizForm.QuizTitle, UserId);
            Quizzes db = QuizRepository.GetQuizbyId(QuizId);

            // A title match counts as a clash only when the title is changing. For example,
            // renaming "A" to "B" when the user already has "B" sets IsQuizTitle and saves
            // nothing, while saving "A" unchanged passes.
            if ((duplicate != null) && (db.QuizTitle != model.QuizForm.QuizTitle))
            {
                model.IsQuizTitle = true;
            }
            else
            {
                db.QuizTitle = model.QuizForm.QuizTitle;
                db.PassingScore = model.QuizForm.PassingScore;
                db.QuestionAmount = model.QuizForm.QuestionAmount;
                db.AttemptLimit = model.QuizForm.AttemptLimit;
                db.ExamTimed = model.QuizForm.ExamTimed;

                db.TimeAllowed = model.QuizForm.TimeAllowed;
                db.DisplayAnswers = model.QuizForm.DisplayAnswers;
                db.QuestionOrder = model.QuizForm.QuestionOrder;
                db.Instructions = model.QuizForm.Instructions;
                db.FeedbackPass = model.QuizForm.FeedbackPass;
                db.FeedbackFail = model.QuizForm.FeedbackFail;
                db.PublishedUserId = model.QuizForm.PublishedUserId;
                // Unlike CreateQuiz, the modifying user comes from the form, and the created user
                // and date are left untouched.
                db.ModifiedUserId = model.QuizForm.ModifiedUserId;
                if (model.QuizForm.PublishedDate != null)
                {
                    if (!String.IsNullOrEmpty(model.PublishOn))
                    {
                        if (model.PublishOn == "Today")
                        {
                            var publishDate = DateTime.Now;
                            db.PublishedDate = publishDate.Date;
                        }
                        else
                        {
                            var pubDate = Convert.ToDateTime(model.PublishOn);
                            if (pubDate.Date == DateTime.Now.Date)
                            {
                                model.QuizForm.QuizStatus = 1;
                                model.QuizForm.PublishedDate = System.DateTime.Now;
                                db.PublishedDate = model.QuizForm.PublishedDate;
                            }
                            else if (pubDate.Date > DateTime.Now.Date)
                            {
                                model.QuizForm.PublishedDate = pubDate;
                                db.PublishedDate = model.QuizForm.PublishedDate;
                                model.QuizForm.QuizStatus = 2;
                            }
                            else
                            {
                                // For a date before today, the stored publish date is overwritten
                                // with the form's date only when the posted status is 1; otherwise
                                // the stored date stays.
                                if (model.QuizForm.QuizStatus == 1)
                                {
                                    db.PublishedDate = model.QuizForm.PublishedDate;
                                }
                            }
                        }
                    }
                    else
                    {
                        // An empty PublishOn keeps the form's date here instead of clearing it as
                        // CreateQuiz does.
                        db.PublishedDate = model.QuizForm.PublishedDate;
                    }
                }
                else
                {
                    db.PublishedDate = model.QuizForm.PublishedDate;
                }
                db.ModifiedDate = model.QuizForm.ModifiedDate;
                // Copied after the PublishOn branch so a status set there is what gets saved.
                db.QuizStatus = model.QuizForm.QuizStatus;

                // PublisherUserId is reset from the current account on every update.
                db.PublisherUserId = accessAccount.PublisherUserId;

                // UpdateQuiz followed by Save persists the edited entity; no key needs reading
                // back.
                QuizRepository.UpdateQuiz(db);
                QuizRepository.Save();
            }
        }

        /// <summary>
        /// LoadAllQuiz
        /// </summary>
        /// <param name="model"></param>
        private void LoadAllQuiz(ref QuizListModel model)
        {
            // Rights are loaded first because they decide which bulk actions the dropdown offers.
            model.PageRights = GetPageRights();
            // Quizzes are sorted by QuizId descending, so higher ids appear first.
            model.TotalQuizList = QuizRepository.GetAllQuiz(accessAccount.PublisherUserId).OrderByDescending(m => m.QuizId).ToList();

            List<SelectListItem> ddlActions = new List<SelectListItem>();

            // Delete is offered only with the _delete_quiz right. Without it the list stays empty
            // but is still stored, so ViewData["ddlActions"] is always set.
            if (model.PageRights._delete_quiz)
            {
                ddlActions.Add(new SelectListItem()
                {
                    Text = "Delete",
                    Value = "Delete"
                });
            }

            ViewData["ddlActions"] = ddlActions;
        }

        #endregion

        #region Content

        #region Build Content

        /// <summary>
        /// Serves a blank content editor; model and collection are bound from the request.
        /// </summary>
        [HttpGet]
        public ActionResult BuildContent(ContentModel model, FormCollection collection)
        {
            var action = UserAuthentication();

            // accessAccount is read after UserAuthentication runs, and a current user id of 0
            // returns that call's result unchanged.
            if (accessAccount.CurrentUserId == 0) return action;

            SetMenuProperties("Build", "Content Tools", "Build Content");

            // Validation flags are reset so a new editor opens without leftover title or category
            // errors.
            model.IsContentTitle = false;
            model.IsCategory = false;
            model.IsCatgEdit = false;

            // Drops draft data and image tracking left from an earlier edit so the new content
            // starts empty.
            if (Session["ContentModel"] != null || Session["UploadContentImages"] != null)
            {
                Session["ContentModel"] = null;
                Session["UploadContentImages"] = null;
            }

            if (TempData["TempModel"] != null)
            {
                // A model parked in TempData replaces the bound one, and its flags, including
                // IsCatgEdit, override the resets above.
                model = TempData["TempModel"] as ContentModel;
            }

            // A fresh Categories form is created only when a category is not being edited.
            if (!model.IsCatgEdit)
            {
                model.Form = new Categories();
                SetupCategoriesModel(model);
            }

            model.StatusName = "New";
            model.PublishOn = "Today";

            if (ViewBag.IsPageDiscard == null)
            {
                // IsPageDiscard is defaulted to false only when nothing has set it yet.
                ViewBag.IsPageDiscard = false;
            }
            // Quiz and class lists are loaded last, onto the final model.
            LoadQuizzes(collection, model);
            LoadClasses(model, collection);
            model.PageRights = GetPageRights();
            return View(model);
        }


        [HttpGet]
        public ActionResult EditContent(int ContentId, ContentModel model, FormCollection collection)
        {
            var action = UserAuthentication();

            if (accessAccount.CurrentUserId == 0) return action;

            SetMenuProperties("Build", "Content Tools", "Edit Content");

            model.IsContentTitle = false;
            model.IsCategory = false;
            model.IsCatgEdit = false;
            model.IsPageEdit = false;

            // Title and pages are read only for a nonzero id. Page descriptions are appended in
            // repository order into one PageDesc string.
            if (ContentId != 0)
            {
                String title = ContentRepository.GetContentTitle(ContentId);
                model.ContentTitle = title;

                var pages = ContentRepository.GetContentPages(ContentId);

                if (pages != null)
                {
                    foreach (var cp in pages)
                    {
                        model.PageDesc = model.PageDesc + cp.PageDescription;
                    }
                }
            }


            model.IsPageEdit = true;
            model.IsCatgDefault = true;
            // A second lookup supplies status, publish date and quiz. A missing record returns 404
            // even though title and pages were already read.
            var content = ContentRepository.GetContentListById(ContentId).FirstOrDefault();

            if (content == null) return HttpNotFound();

            // Converted to a string so that a null date fails the IsNullOrEmpty checks below and
            // skips date parsing.
            var PublishDate = Convert.ToString(content.PublishedDate);

            // Status 2 with a future date shows that date as MM/dd/yyyy. A scheduled date that has
            // already passed leaves PublishOn as bound.
            if (content.ContentStatus == 2 && content.ContentStatus != null)
            {
                if (!string.IsNullOrEmpty(PublishDate))
                {
                    var pubDate = Convert.ToDateTime(PublishDate);
                    if (pubDate.Date > DateTime.Now.Date)
                    {
                        var strDate = string.Format("{0:MM/dd/yyyy}", pubDate);
                        model.PublishOn = strDate;
                    }
                }
            }

            // Status 1 with a date of today or earlier shows the date and marks the content as
            // published.
            if (content.ContentStatus == 1 && content.ContentStatus != null)
            {
                if (!string.IsNullOrEmpty(PublishDate))
                {
                    var pubDate = Convert.ToDateTime(PublishDate);
                    if (pubDate.Date <= DateTime.Now.Date)
                    {
                        var strDate = string.Format("{0:MM/dd/yyyy}", pubDate);
                        model.PublishOn = strDate;
                        model.IsPublished = true;
                    }
                }
            }
            // Status 0 shows "Today", the same default that BuildContent uses.
            if (content.ContentStatus == 0 && content.ContentStatus != null)
            {
                model.PublishOn = "Today";
            }

            // Called after PublishOn and the flags are settled for this ContentId.
            EditContentLoadData(model, collection, ContentId);

            ViewBag.IsPageDiscard = false;

            if (TempData["ContentModel"] != null)
            {
                // Only the message and its type are taken from the model in TempData; the rest of
                // it is ignored.
                var temp = TempData["ContentModel"] as ContentModel;
                model.Message = temp.Message;
                model.MessageType = temp.MessageType;
            }
            // QuizId is copied only when it is set and nonzero; otherwise the bound value stays.
            if (content.QuizId != null)
            {
                if (content.QuizId != 0)
                {
                    model.QuizId = (int)content.QuizId;
                }
            }
            // Image tracking from earlier uploads is dropped when the editor opens.
            if (Session["UploadContentImages"] != null)
            {
                Session["UploadContentImages"] = null;
            }
            LoadQuizzes(collection, model);
            LoadClasses(model, collection);
            return View(model);
        }

        /// <summary>
        /// UploadContentImages
        /// </summary>
        /// <param name="upload"></param>
        /// <param name="CKEditorFuncNum"></param>
        /// <param name="CKEditor"></param>
        /// <param name="langCode"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult UploadContentImages(HttpPostedFileBase upload, string CKEditorFuncNum, string CKEditor, string langCode)
        {
            var action = UserAuthentication();

            if (accessAccount.CurrentUserId == 0) return action;

            ContentModel.UploadImages images = new ContentModel.UploadImages();
            string returningPath = null;
            string TheMessage = null;
            // The original file name is kept only in the session list. On disk the file is named
            // by a new GUID with no extension.
            string FileName = upload.FileName;
            string TheAnswer = null;

            Guid g;
            g = Guid.NewGuid();

            // savePath is the site-relative URL for the same file that MapPath locates on disk.
            var savePath = "Content/ContentImages/" + g;

            var path = Server.MapPath("~/Content/ContentImages");


            // The file is written before the check; FileInfo then confirms it exists before it is
            // recorded.
            upload.SaveAs(path + "/" + g);

            path = path + "/" + g;
            FileInfo File = new FileInfo(path);
            if (File.Exists)
            {
                images.FileName = new List<string>();
                images.FolderName = new List<string>();

                if (Session["UploadContentImages"] != null)
                {
                    // The session lists replace the fresh ones just created, so every image
                    // uploaded during one edit accumulates. FileName and FolderName stay
                    // index-aligned: entry i of each describes the same upload.
                    images = (ContentModel.UploadImages)Session["UploadContentImages"];

                    images.FileName.Add(FileName);
                    images.FolderName.Add(g.ToString());

                    Session["UploadContentImages"] = images;
                }
                else
                {
                    images.FileName.Add(FileName);
                    images.FolderName.Add(g.ToString());

                    Session["UploadContentImages"] = images;
                }

                // The message is passed to the editor callback below.
                TheMessage = "Image was saved correctly";
            }
            else
            {
                TheMessage = "Image not saved correctly";
            }

            // Built from the request's scheme, host and port plus savePath. It is returned even
            // when the existence check failed.
            returningPath = Request.Url.GetLeftPart(UriPartial.Authority) + "/" + savePath;

            // Returns the upload callback expected by CKEditor: a script calling
            // window.parent.CKEDITOR.tools.callFunction with the function number, the image URL
            // and the message. JavaScriptStringEncode with quotes emits each value as a JavaScript
            // string literal.
            TheAnswer = "<html><body>" +
                   "   <script>window.parent.CKEDITOR.tools.callFunction(" + HttpUtility.JavaScriptStringEncode(CKEditorFuncNum, true) + ", " + HttpUtility.JavaScriptStringEncode(returningPath, true) + ", " + HttpUtility.JavaScriptStringEncode(TheMessage, true) + ");</script>" +
                   "</body></html>";

            return Content(TheAnswer);

        }

        #endregion

        #region Content List Preview

        /// <summary>
        /// PreviewContent
        /// </summary>
        /// <param name="ContentId"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        [HttpGet]
        public ActionResult PreviewContent(int ContentId = 0, int? page = 1)
        {
            // Same authentication gate as the other content actions.
            var action = UserAuthentication();

            if (accessAccount.CurrentUserId == 0) return action;


            ContentModel prevModel = new ContentModel();

            // With a ContentId, pages are loaded and cached. Without one, as on later paging
            // requests, the model cached in the session is reused.
            if (ContentId != 0)
            {
                SetMenuProperties("Build", "Content Tools", "All Content");
                prevModel.IsContentListPreview = true;
                var content = ContentRepository.GetContentListById(ContentId).FirstOrDefault();
                prevModel.ContentId = content.ContentId;
                prevModel.ContentTitle = content.ContentTitle;

                var pages = ContentRepository.GetContentPages(content.ContentId).ToList();

                prevModel.ContentPagingList = new List<ContentPages>();

                if (pages.Count > 0)
                {
                    // Pages are renumbered from 1 by position so ContentPageId matches the page
                    // query value. For example, three pages get ids 1, 2 and 3, and page=2 selects
                    // the second stored page.
                    for (int i = 1; i <= pages.Count(); i++)
                    {
                        ContentPages paging = new ContentPages();
                        paging.ContentPageId = i;
                        paging.PageDescription = pages[i - 1].PageDescription;
                        paging.ContentId = pages[i - 1].ContentId;
                        prevModel.ContentPagingList.Add(paging);
                    }

                    // Both branches leave the new model in the session; the cache is written only
                    // when the content has pages.
                    if (Session["ContentPreview"] != null)
                    {
                        Session["ContentPreview"] = null;
                        Session["ContentPreview"] = prevModel;
                    }
                    else
                    {
                        Session["ContentPreview"] = prevModel;
                    }
                }

                // Extra query text naming this ContentId, stored in ViewBag.Parameter.
                ViewBag.Parameter = "&ContentId=" + ContentId;
            }
            else
            {
                SetMenuProperties("Build", "Content Tools", "");
                if (Session["ContentPreview"] != null)
                {
                    prevModel = (ContentModel)Session["ContentPreview"];
                }
            }
            if (prevModel.ContentPagingList != null)
            {
                if (prevModel.ContentPagingList.Count > 0)
                {
                    List<ContentPages> pageResult = new List<ContentPages>();

                    ViewBag.ContentPreview = true;

                    // Paging is set up from the page count and the Publisher/PreviewContent route.
                    PopulatePagingData(prevModel.ContentPagingList.Count, "Publisher", "PreviewContent", page);

                    // A page value below 1 leaves pageResult empty.
                    if (page >= 1)
                    {
                        pageResult = prevModel.ContentPagingList.FindAll(m => m.ContentPageId == page);
                    }

                    // PageDesc becomes the description of the page whose ContentPageId equals the
                    // requested page.
                    prevModel.PageDesc = pageResult.FirstOrDefault().PageDescription;
                }
            }

            prevModel.PageRights = GetPageRights();

            // The navigation label is the content title, and it is null when no model was loaded
            // or cached.
            ViewBag.ContentNameNavigation = prevModel.ContentTitle;

            return View(prevModel);
        }

        #endregion

        #endregion
    }
}
