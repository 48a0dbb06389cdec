/*
 * Builds the publisher dashboard and handles the quiz build, edit, preview, list and delete
 * screens. Each quiz action first calls UserAuthentication and returns its result when
 * accessAccount.CurrentUserId is 0. The posted BuildQuiz and EditQuiz run ValidateQuizInputs, turn
 * the radio values into booleans, save through CreateQuiz or UpdateQuiz, and choose a view by
 * btnsubmit (SaveDraft, Publish or Preview). LoadDefaultData restores the radio choices on warning
 * and error re-renders. State crosses requests in two places: TempData["EditQuizModel"] carries
 * the success message from a new quiz to the EditQuiz page it redirects to, and
 * Session["QuizModel"] holds the model that PreviewQuiz renders.
 */
namespace ZalleLor.Controllers
{
    #region Required Namespaces
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using ZalleLor.Models;
    using ZalleLor.Repository;
    #endregion

    public partial class PublisherController : Controller
    {
        #region Load Data
        /// <summary>
        /// Fills the dashboard for accessAccount.PublisherUserId. DashboardOverview must return at
        /// least one row, because the class filter below dereferences it. The class list is
        /// narrowed only when exactly one of the public and private view rights is held: public
        /// only keeps ClassType true, private only keeps ClassType false, and both or neither leave
        /// the list as loaded.
        /// </summary>
        public void LoadData(PublisherDashBoardModel model, string FromDate, string ToDate)
        {
            model.PageRights = GetPageRights();
            model.DashboardOverview = QuizRepository.DashboardOverview(accessAccount.PublisherUserId, FromDate, ToDate).FirstOrDefault();

            if (model.PageRights._view_all_public_class && !model.PageRights._view_all_private_class)
            {
                model.DashboardOverview.TotalClasses = model.DashboardOverview.TotalClasses.Where(PublicClass => PublicClass.ClassType == true && PublicClass.ClassType != null).ToList();
            }
            else if (!model.PageRights._view_all_public_class && model.PageRights._view_all_private_class)
            {
                model.DashboardOverview.TotalClasses = model.DashboardOverview.TotalClasses.Where(PublicClass => PublicClass.ClassType == false && PublicClass.ClassType != null).ToList();
            }


            // RoleId 0 loads the approval, role and assigned-class panels. Any other role only
            // sets IsRoleId and leaves those panels unloaded.
            if (accessAccount.RoleId == 0)
            {
                model.DashboardApproval = QuizRepository.DashboardApprval(accessAccount.PublisherUserId);
                model.DashboardMyRole = usersRepository.DashboardRoles(accessAccount.PublisherUserId);
                model.DashboardPostContent = classRepository.DashboardGetAssignedClasses(accessAccount.PublisherUserId);

            }
            else { model.IsRoleId = true; }

            model.ListQuiz = QuizRepository.GetQuizList(accessAccount.PublisherUserId).ToList();
            //default first quizID value    
            QuizListModel model1 = model.ListQuiz.FirstOrDefault();
            // Without a chosen QuizId, the first quiz in the list is used for the per-quiz
            // overview; with no quizzes, QuizId stays 0.
            if(model.QuizId==0)
            {
                if (model1 != null) { model.QuizId = model1.QuizId; }
            }

            // The overview above received FromDate and ToDate as passed. Only the three lists
            // below get the pair with a missing end filled in.
            CheckDatebyValue(ref FromDate, ref ToDate);
            model.ListNewStudent = usersRepository.GetNewStudent(accessAccount.PublisherUserId,FromDate,ToDate).ToList();
            model.ListStudentExamOverview = usersRepository.GetStudentExamOverView(accessAccount.PublisherUserId, FromDate, ToDate).ToList();
            model.ListStudentExamOverviewByQuiz = usersRepository.GetStudentExamOverviewByQuiz(accessAccount.PublisherUserId, model.QuizId, FromDate, ToDate).ToList();
        }
        /// <summary>
        /// Copies whichever date is present into the missing one. For example, an empty FromDate
        /// with ToDate set makes both equal to ToDate. When both are empty or both are set, they
        /// are left unchanged.
        /// </summary>
        private void CheckDatebyValue(ref string FromDate, ref string ToDate)
        {
            if (String.IsNullOrEmpty(FromDate) && !String.IsNullOrEmpty(ToDate))
            {
                FromDate = ToDate;
            }
            else if (!String.IsNullOrEmpty(FromDate) && String.IsNullOrEmpty(ToDate))
            {
                ToDate = FromDate;
            }
        }
        #endregion
        #region Build Quiz
        /// <summary>
        /// Quiz Builder data page
        /// </summary>
        /// <returns></returns>
        public ActionResult BuildQuiz()
        {

            ActionResult actionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0) { return actionResult; }
            
            SetMenuProperties("Build", "Quiz Tools", "Build Quiz");
            // Defaults for a new quiz: untimed, answers hidden, QuestionOrder true (which the POST
            // maps from "Random"), status "New" and publish "Today".
            QuizModel model = new QuizModel();
            model.QuizForm = new Quizzes();
            model.IsQuizTitle = false;
            model.QuizForm.ExamTimed = false;
            model.QuizForm.DisplayAnswers = false;
            model.QuizForm.QuestionOrder = true;
            model.StatusName = "New";
            model.PublishOn = "Today";
            model.PageRights = GetPageRights();
            return View(model);

        }

        public ActionResult EditQuiz(int QuizId)
        {
            ActionResult actionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0) { return actionResult; }
            SetMenuProperties("Build", "Quiz Tools", "Edit Quiz");
            QuizModel model = new QuizModel();
            model.QuizForm = new Quizzes();
            model.IsQuizTitle = false;
            // If no quiz has this id, the form stays empty, yet the questions for QuizId are still
            // loaded below.
            Quizzes modelquiz = QuizRepository.GetQuizbyId(QuizId);
            if (modelquiz != null)
            {
                model.QuizForm.QuizId = modelquiz.QuizId;
                model.QuizForm.QuizTitle = modelquiz.QuizTitle;
                model.QuizForm.PassingScore = modelquiz.PassingScore;
                model.QuizForm.QuestionAmount = modelquiz.QuestionAmount;
                model.QuizForm.AttemptLimit = modelquiz.AttemptLimit;
                model.QuizForm.ExamTimed = modelquiz.ExamTimed;
                model.QuizForm.TimeAllowed = modelquiz.TimeAllowed;
                model.QuizForm.DisplayAnswers = modelquiz.DisplayAnswers;
                model.QuizForm.QuestionOrder = modelquiz.QuestionOrder;
                model.QuizForm.Instructions = modelquiz.Instructions;
                model.QuizForm.FeedbackPass = modelquiz.FeedbackPass;
                model.QuizForm.FeedbackFail = modelquiz.FeedbackFail;
                if (modelquiz.QuizStatus == (int)Enums.Status.Draft)
                {
                    model.StatusName = "Draft";
                }
                else if (modelquiz.QuizStatus == (int)Enums.Status.Published)
                {
                    model.StatusName = "Published";
                }
                else if (modelquiz.QuizStatus == (int)Enums.Status.YettoPublish)
                {
                    model.StatusName = "Yet to Publish";
                }
                // PublishOn is filled only in three cases. A Yet to Publish quiz with a future
                // date shows that date. A Published quiz dated today or earlier shows its date and
                // sets IsPublished. A Draft shows "Today". Other combinations leave PublishOn
                // unset.
                if (modelquiz.QuizStatus == (int)Enums.Status.YettoPublish)
                {
                    if (modelquiz.PublishedDate != null)
                    {
                        DateTime PublishDate = Convert.ToDateTime(modelquiz.PublishedDate);
                        if (PublishDate.Date > DateTime.Now.Date)
                        {
                            string Publishdate = String.Format("{0:MM/dd/yyyy}", PublishDate);
                            model.PublishOn = Publishdate;
                        }
                    }
                }
                if (modelquiz.QuizStatus == (int)Enums.Status.Published)
                {
                    if (modelquiz.PublishedDate != null)
                    {
                        DateTime PublishDate = Convert.ToDateTime(modelquiz.PublishedDate);
                        if (PublishDate.Date <= DateTime.Now.Date)
                        {
                            string Publishdate = String.Format("{0:MM/dd/yyyy}", PublishDate);
                            model.PublishOn = Publishdate;
                            model.IsPublished = true;
                        }
                    }
                }
                if (modelquiz.QuizStatus == (int)Enums.Status.Draft)
                {
                    model.PublishOn = "Today";
                }
            }
            model.QuestionsList = QuizRepository.GetQuestions(QuizId);
            model.PageRights = GetPageRights();
            // Set by the POST BuildQuiz when a saved quiz redirects here; only its message and
            // message type are carried over.
            if(TempData["EditQuizModel"]!=null)
            {
                QuizModel duplicatemodel = (TempData["EditQuizModel"] as QuizModel);
                model.ValidationMessage = duplicatemodel.ValidationMessage;
                model.ValidationMessageType = duplicatemodel.ValidationMessageType;
            }
            return View(model);
        }
        /// <summary>
        /// Preview Quiz
        /// </summary>
        /// <returns></returns>
        public ActionResult PreviewQuiz()
        {

            ActionResult actionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0) { return actionResult; }
            SetMenuProperties("Build", "Quiz Tools", "Preview Quiz");
            QuizModel model = new QuizModel();
            // Session["QuizModel"] is filled by the Preview button of BuildQuiz or EditQuiz.
            // Without it, the user is sent to Class/PageExpired.
            if (Session["QuizModel"] != null)
            {
                model = (QuizModel)Session["QuizModel"];
            }
            else
            {
                return RedirectToAction("PageExpired", "Class");
            }

            return View(model);

        }


        /// <summary>
        /// Get all Quizzess data
        /// </summary>
        /// <returns></returns>
        public ActionResult AllQuizzes(int? page=1)
        {

            ActionResult actionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0) { return actionResult; }
            SetMenuProperties("Build", "Quiz Tools", "All Quizzes");
            QuizListModel model = new QuizListModel();
            LoadAllQuiz(ref model);
            return View(model);
        }
        /// <summary>
        /// Save the details of quiz
        /// </summary>
        /// <param name="model"></param>
        /// <param name="collection"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult BuildQuiz(QuizModel model, string btnsubmit, string output_text, FormCollection collection)
        {
            // output_text arrives as a parameter but is overwritten by ValidateQuizInputs. The
            // form must post RadioExamTimed, DisplayAnswers and QuestionOrder. These are read
            // through GetValues(...).FirstOrDefault() and Request.Form[...].ToString(), and both
            // throw when a field is missing.
            ActionResult actionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0) { return actionResult; }
            SetMenuProperties("Build", "Quiz Tools", "Build Quiz");
            if (ValidateQuizInputs(out output_text, model, collection))
            {
                if (btnsubmit == "SaveDraft")
                {
                    #region Save Draft
                    model.QuizForm.QuizStatus = (int)Enums.Status.Draft;
                    model.QuizForm.CreatedDate = DateTime.Now;
                    model.QuizForm.PublishedDate = null;
                    // Radio mapping used by all four save paths: only "Yes" sets ExamTimed and
                    // DisplayAnswers, and only "Random" sets QuestionOrder. Any other value gives
                    // false.
                    if (Request.Form["RadioExamTimed"].ToString() == "Yes")
                        model.QuizForm.ExamTimed = (bool)true;
                    else
                        model.QuizForm.ExamTimed = (bool)false;

                    if (Request.Form["DisplayAnswers"].ToString() == "Yes")
                        model.QuizForm.DisplayAnswers = (bool)true;
                    else
                        model.QuizForm.DisplayAnswers = (bool)false;

                    if (Request.Form["QuestionOrder"].ToString() == "Random")
                        model.QuizForm.QuestionOrder = (bool)true;
                    else
                        model.QuizForm.QuestionOrder = (bool)false;

                    // CreateQuiz reports a duplicate title through model.IsQuizTitle. The flag is
                    // reset before the form is shown again with a warning.
                    CreateQuiz(model, accessAccount.PublisherUserId);
                    if (model.IsQuizTitle == true)
                    {
                        model.ValidationMessageType = "warning";
                        model.ValidationMessage = "Quiz title already exists";
                        model.IsQuizTitle = false;
                        model.PageRights = GetPageRights();
                        LoadDefaultData(model,collection);
                        model.StatusName = "New";
                        return View("BuildQuiz", model);
                    }
                    else
                    {
                        model.ValidationMessageType = "success";
                        model.ValidationMessage = "Quiz saved in draft";
                        model.PageRights = GetPageRights();
                        // With the edit right, the model goes into TempData and the browser is
                        // redirected to EditQuiz for the new QuizForm.QuizId, so the message
                        // survives the redirect. Without that right, the form is emptied and
                        // ModelState cleared, so the helpers render blank fields rather than the
                        // posted values.
                        if (model.PageRights._edit_quiz)
                        {
                            TempData["EditQuizModel"] = model;
                            return RedirectToAction("EditQuiz", new { @QuizId = model.QuizForm.QuizId });
                        }
                        if (!model.PageRights._edit_quiz){
                            model.QuizForm = new Quizzes();
                            ModelState.Clear();
                            LoadDefaultData(model, collection);
                            model.StatusName = "New";
                            return View("BuildQuiz", model);
                        }

                    }
                    #endregion
                }
                if (btnsubmit == "Publish")
                {
                    #region Publish
                    // Publishing sets the date to the current time and the publishing user to the
                    // current user, whatever PublishOn says.
                    model.QuizForm.QuizStatus = (int)Enums.Status.Published;
                    model.QuizForm.PublishedUserId = accessAccount.CurrentUserId;
                    model.QuizForm.CreatedDate = DateTime.Now;
                    model.QuizForm.PublishedDate = DateTime.Now;
                    if (Request.Form["RadioExamTimed"].ToString() == "Yes")
                        model.QuizForm.ExamTimed = (bool)true;
                    else
                        model.QuizForm.ExamTimed = (bool)false;

                    if (Request.Form["DisplayAnswers"].ToString() == "Yes")
                        model.QuizForm.DisplayAnswers = (bool)true;
                    else
                        model.QuizForm.DisplayAnswers = (bool)false;

                    if (Request.Form["QuestionOrder"].ToString() == "Random")
                        model.QuizForm.QuestionOrder = (bool)true;
                    else
                        model.QuizForm.QuestionOrder = (bool)false;

                    CreateQuiz(model, accessAccount.PublisherUserId);
                    if (model.IsQuizTitle == true)
                    {
                        model.ValidationMessageType = "warning";
                        model.ValidationMessage = "Quiz title already exists";
                        model.IsQuizTitle = false;
                        model.PageRights = GetPageRights();
                        LoadDefaultData(model, collection);
                        model.StatusName = "New";
                        return View("BuildQuiz", model);
                    }
                    else
                    {
                        model.ValidationMessageType = "success";
                        model.ValidationMessage = "Quiz publish successfully";
                        model.PageRights = GetPageRights();
                        if (model.PageRights._edit_quiz)
                        {
                            TempData["EditQuizModel"] = model;
                            return RedirectToAction("EditQuiz", new { @QuizId = model.QuizForm.QuizId });
                        }
                        if (!model.PageRights._edit_quiz)
                        {
                            model.QuizForm = new Quizzes();
                            ModelState.Clear();
                            LoadDefaultData(model, collection);
                            model.StatusName = "New";
                            return View("BuildQuiz", model);
                        }
                       
                    }
                    #endregion
                }
                // Preview saves nothing. The model is parked in Session for PreviewQuiz,
                // ViewBag.IsQuizPreview is set, and control falls through to re-render BuildQuiz.
                if (btnsubmit == "Preview")
                {
                    #region Preview
                    Session["QuizModel"] = null;
                    Session["QuizModel"] = model;
                    ViewBag.IsQuizPreview = "yes";
                    #endregion
                }
            }
            else
            {
                model.ValidationMessage = output_text;
                model.ValidationMessageType = "error";
            }
            // Reached for Preview, for failed validation and for any other btnsubmit value.
            LoadDefaultData(model, collection);
            model.StatusName = "New";
            model.PageRights = GetPageRights();
            return View("BuildQuiz", model);
        }
        [HttpPost]
        public ActionResult EditQuiz(int QuizId, QuizModel model, string btnsubmit, string output_text, FormCollection collection)
        {
            // Same flow as the POST BuildQuiz, but it saves through UpdateQuiz for QuizId. After
            // authentication it returns the EditQuiz view on every path instead of redirecting.
            ActionResult actionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0) { return actionResult; }
            SetMenuProperties("Build", "Quiz Tools", "Edit Quiz");
            if (ValidateQuizInputs(out output_text, model, collection))
            {
                if (btnsubmit == "SaveDraft")
                {
                    #region Save Draft
                    model.QuizForm.QuizStatus = (int)Enums.Status.Draft;
                    model.QuizForm.ModifiedDate = DateTime.Now;
                    model.QuizForm.ModifiedUserId = accessAccount.CurrentUserId;
                    // Saving as a draft clears any published date.
                    model.QuizForm.PublishedDate = null;
                    if (Request.Form["RadioExamTimed"].ToString() == "Yes")
                        model.QuizForm.ExamTimed = (bool)true;
                    else
                        model.QuizForm.ExamTimed = (bool)false;

                    if (Request.Form["DisplayAnswers"].ToString() == "Yes")
                        model.QuizForm.DisplayAnswers = (bool)true;
                    else
                        model.QuizForm.DisplayAnswers = (bool)false;

                    if (Request.Form["QuestionOrder"].ToString() == "Random")
                        model.QuizForm.QuestionOrder = (bool)true;
                    else
                        model.QuizForm.QuestionOrder = (bool)false;
                    UpdateQuiz(model, accessAccount.PublisherUserId, QuizId);

                    if (model.IsQuizTitle == true)
                    {
                        model.ValidationMessageType = "warning";
                        model.ValidationMessage = "Quiz title already exists";
                        model.IsQuizTitle = false;
                        model.PageRights = GetPageRights();
                        LoadDefaultData(model, collection);
                        // QuestionsList is reloaded for QuizId before each EditQuiz view is
                        // returned.
                        model.QuestionsList = QuizRepository.GetQuestions(QuizId);
                        return View("EditQuiz", model);
                    }
                    else
                    {
                        model.ValidationMessageType = "success";
                        model.ValidationMessage = "Quiz saved in draft";
                        model.PageRights = GetPageRights();
                        if (model.QuizForm.QuizStatus == (int)Enums.Status.Draft)
                        {
                            model.StatusName = "Draft";
                            // As in the GET EditQuiz, a draft shows "Today" as its publish choice.
                            model.PublishOn = "Today";
                        }
                        model.QuestionsList = QuizRepository.GetQuestions(QuizId);
                        return View("EditQuiz", model);
                    }
                    #endregion
                }
                if (btnsubmit == "Publish")
                {
                    #region Publish
                    model.QuizForm.QuizStatus = (int)Enums.Status.Published;
                    model.QuizForm.ModifiedDate = DateTime.Now;
                    model.QuizForm.PublishedDate = DateTime.Now;
                    model.QuizForm.ModifiedUserId = accessAccount.CurrentUserId;
                    model.QuizForm.PublishedUserId = accessAccount.CurrentUserId;
                    if (Request.Form["RadioExamTimed"].ToString() == "Yes")
                        model.QuizForm.ExamTimed = (bool)true;
                    else
                        model.QuizForm.ExamTimed = (bool)false;

                    if (Request.Form["DisplayAnswers"].ToString() == "Yes")
                        model.QuizForm.DisplayAnswers = (bool)true;
                    else
                        model.QuizForm.DisplayAnswers = (bool)false;

                    if (Request.Form["QuestionOrder"].ToString() == "Random")
                        model.QuizForm.QuestionOrder = (bool)true;
                    else
                        model.QuizForm.QuestionOrder = (bool)false;
                    UpdateQuiz(model, accessAccount.PublisherUserId, QuizId);

                    if (model.IsQuizTitle == true)
                    {
                        model.ValidationMessageType = "warning";
                        model.ValidationMessage = "Quiz title already exists";
                        model.PageRights = GetPageRights();
                        model.IsQuizTitle = false;
                        LoadDefaultData(model, collection);
                        model.QuestionsList = QuizRepository.GetQuestions(QuizId);
                        return View("EditQuiz", model);
                    }
                    else
                    {
                        model.ValidationMessageType = "success";
                        model.ValidationMessage = "Quiz Publish successfully";
                        model.PageRights = GetPageRights();
                        if (model.QuizForm.QuizStatus == (int)Enums.Status.Published)
                        {
                            model.StatusName = "Published";
                            model.IsPublished = true;
                            // PublishOn is shown as MM/dd/yyyy. It is the current date when
                            // "Today" was chosen, and otherwise QuizForm.PublishedDate.
                            if (model.PublishOn == "Today")
                            {
                                string publishon = String.Format("{0:MM/dd/yyyy}", DateTime.Now);
                                model.PublishOn = publishon;
                            }
                            else
                            {
                                string publishon = String.Format("{0:MM/dd/yyyy}", model.QuizForm.PublishedDate);
                                model.PublishOn = publishon;
                            }
                        }
                        else
                        {
                            model.StatusName = "Yet to Publish";
                        }
                        model.QuestionsList = QuizRepository.GetQuestions(QuizId);
                        return View("EditQuiz", model);
                    }
                    #endregion
                }
                if (btnsubmit == "Preview")
                {
                    #region Preview
                    Session["QuizModel"] = null;
                    Session["QuizModel"] = model;
                    ViewBag.IsQuizPreview = "yes";
                    #endregion
                }
            }
            else
            {
                model.ValidationMessage = output_text;
                model.ValidationMessageType = "error";
            }
            // On the fall-through paths, the status label comes from the stored quiz, so a preview
            // or a failed save shows the saved status rather than the submitted one. An unknown
            // quiz leaves StatusName as posted.
            Quizzes modelquiz = QuizRepository.GetQuizbyId(QuizId);
            if (modelquiz != null && modelquiz.QuizStatus == (int)Enums.Status.Draft)
            {
                model.StatusName = "Draft";
            }
            else if (modelquiz != null && modelquiz.QuizStatus == (int)Enums.Status.Published)
            {
                model.StatusName = "Published";
            }
            else if (modelquiz != null && modelquiz.QuizStatus == (int)Enums.Status.YettoPublish)
            {
                model.StatusName = "Yet to Publish";
            }
            model.PageRights = GetPageRights();
            LoadDefaultData(model, collection);
            model.QuestionsList = QuizRepository.GetQuestions(QuizId);
            return View("EditQuiz", model);
        }
        /// <summary>
        /// all quiz delete action
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="btnSubmit"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult AllQuizzes(FormCollection collection, string btnSubmit)
        {
            // Deletes the checked quizzes, but only when btnSubmit is "Apply" and the chosen
            // action is "Delete".
            ActionResult actionResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0) 
                return actionResult; 
            SetMenuProperties("Build", "Quiz Tools", "All Quizzes");
            QuizListModel model = new QuizListModel();
            if (btnSubmit == "Apply")
            {
                if (Request.Form["Actions"] == "Delete")
                {
                    if (collection.GetValues("chk") != null)
                    {
                        #region in use check
                        // The checked boxes post as one comma-joined chk value, so the split count
                        // matches the number of GetValues("chk") entries that the loop indexes.
                        int count = Request.Form["chk"].Split(',').Count();
                        List<bool> RetVal = new List<bool>();
                        for (int i = 0; i < count; i++)
                        {
                            int QuizId = Convert.ToInt32(collection.GetValues("chk")[i]);
                            // Quizzes that fail IsOwnQuiz are skipped silently.
                            if (!IsOwnQuiz(QuizId))
                                continue;
                            //To check whether the filed have the Content added or not
                            List<Contents> listContent = ContentRepository.ContentbyQuizId(QuizId);
                            // A quiz used by any content stops the loop. Quizzes earlier in the
                            // selection are already deleted and saved, later ones are not tried,
                            // and only the warning is shown.
                            if (listContent.Count == 0)
                            {
                                bool val1 = QuizRepository.DeleteQuiz(QuizId);
                                RetVal.Add(val1);
                                QuizRepository.Save();

                            }
                            else
                            {
                                model.ValidationMessageType = "warning";
                                model.ValidationMessage = "Cannot delete this Quiz because its added in content";
                                LoadAllQuiz(ref model);
                                return View("AllQuizzes", model);
                            }
                        }
                        #endregion

                        // The success message needs at least one DeleteQuiz call that returned
                        // true. Otherwise, and also when btnSubmit is not "Apply", the view
                        // receives a new QuizListModel that LoadAllQuiz has not filled.
                        if (RetVal.Contains(true))
                        {
                            model.ValidationMessageType = "success";
                            model.ValidationMessage = "Quiz(s) deleted successfully.";
                            LoadAllQuiz(ref model);
                            return View("AllQuizzes", model);
                        }
                    }
                    else
                    {
                        model.ValidationMessageType = "warning";
                        model.ValidationMessage = "Please select checkbox";
                        LoadAllQuiz(ref model);
                        return View("AllQuizzes", model);
                    }
                }
                else
                {
                    model.ValidationMessageType = "warning";
                    model.ValidationMessage = "No action selected";
                    LoadAllQuiz(ref model);
                    return View("AllQuizzes", model);
                }
            }

            return View("AllQuizzes", model);
        }
        /// <summary>
        /// Collects every problem rather than stopping at the first, each as a "* ... is required."
        /// line followed by &lt;br/&gt;, and returns false if any was found. Zero and null both
        /// count as missing for the numeric fields. For example, an empty title with PassingScore 0
        /// gives two lines and false. TimeAllowed is checked only when RadioExamTimed is "Yes".
        /// </summary>
        public bool ValidateQuizInputs(out string output_text, QuizModel model, FormCollection collection)
        {
            bool is_status;
            is_status = true;
            output_text = "";
            if (String.IsNullOrEmpty(model.QuizForm.QuizTitle))
            {
                output_text += "* Quiz title is required.<br/>";
                is_status = false;
            }
            if (model.QuizForm.PassingScore == 0 || model.QuizForm.PassingScore == null)
            {
                output_text += "* Passing Score is required.<br/>";
                is_status = false;
            }
            if (model.QuizForm.QuestionAmount == 0 || model.QuizForm.QuestionAmount == null)
            {
                output_text += "* Question Amount is required.<br/>";
                is_status = false;
            }
            if (model.QuizForm.AttemptLimit == 0 || model.QuizForm.AttemptLimit == null)
            {
                output_text += "* Attempt Limit is required.<br/>";
                is_status = false;
            }
            string ExamTimed = collection.GetValues("RadioExamTimed").FirstOrDefault();
            if (ExamTimed == "Yes")
            {
                if (model.QuizForm.TimeAllowed == 0 || model.QuizForm.TimeAllowed == null)
                {
                    output_text += "* Time Allowed is required.<br/>";
                    is_status = false;
                }
            }
            if (String.IsNullOrEmpty(model.QuizForm.Instructions))
            {
                output_text += "* Instructions is required.<br/>";
                is_status = false;
            }
            if (String.IsNullOrEmpty(model.QuizForm.FeedbackPass))
            {
                output_text += "* Feedback/Pass is required.<br/>";
                is_status = false;
            }
            if (String.IsNullOrEmpty(model.QuizForm.FeedbackFail))
            {
                output_text += "* Feedback/Fail is required.<br/>";
                is_status = false;
            }
            return is_status;
        }
        /// <summary>
        /// Re-applies the posted radio choices to QuizForm so that a redisplayed form keeps them.
        /// Only "Yes"/"No" and "Random"/"Static" are recognised. Any other value leaves the field
        /// as it was, unlike the save paths, which turn any other value into false.
        /// </summary>
        private void LoadDefaultData(QuizModel model,FormCollection collection)
        {
            string ExamTimed = collection.GetValues("RadioExamTimed").FirstOrDefault();
            if (ExamTimed == "Yes")
            { model.QuizForm.ExamTimed = true; }
            else if (ExamTimed == "No")
            { model.QuizForm.ExamTimed = false; }
            string DisplayAnswers = collection.GetValues("DisplayAnswers").FirstOrDefault();
            if (DisplayAnswers == "Yes")
            { model.QuizForm.DisplayAnswers = true; }
            else if (DisplayAnswers == "No")
            { model.QuizForm.DisplayAnswers = false; }
            string QuestionOrder = collection.GetValues("QuestionOrder").FirstOrDefault();
            if (QuestionOrder == "Random")
            { model.QuizForm.QuestionOrder = true; }
            else if (QuestionOrder == "Static")
            { model.QuizForm.QuestionOrder = false; }

        }
        #endregion
    }
}
