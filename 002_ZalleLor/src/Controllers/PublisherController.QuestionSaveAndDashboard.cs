/*
 * Handles the publisher's question editor and dashboard. It turns a posted question form into a
 * question with answers and images, then validates and saves it. It also applies bulk delete or
 * status changes to checked questions and fills the view model for the question page. SaveQuestion
 * drives the save path: it calls InitializeAnswers to read the per-type answer fields and any
 * uploaded image, then ValidateQuestion, then the repository. Results are reported through the
 * shared pagemessage and pagemessagetype fields, to which ValidateQuestion appends one line per
 * problem. The two Dashboard actions check the user, apply Accept or Decline to a class
 * subscription, and reload the dashboard data for an optional date range.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using ZalleLor.Models;
using ZalleLor.Repository;
using System.Drawing;

namespace ZalleLor.Controllers
{
    public partial class PublisherController : Controller
    {
        /// <summary>
        /// Builds, validates and stores the question held in model, returning true only when the
        /// repository reports that the save succeeded. On success the question, answer, image and
        /// match lists are replaced with empty ones so the same form can take the next question. On
        /// any failure the model keeps what was posted so the user can correct it.
        /// </summary>
        private bool SaveQuestion(ref ViewQuestionModel model, FormCollection formCollection)
        {
            // The selected quiz is copied into the question before validation, so the quiz check
            // in ValidateQuestion tests the user's current selection.
            model.QuestionModel.Question.QuizId = model.SelectedQuizId;

            // Answers in various formats are retrieved from the form to formCollection and inserted into the model by InitializeAnswers method.
            InitializeAnswers(ref model, formCollection);

            // To validate all form inputs.
            if (ValidateQuestion(model))
            {
                // If mathing type question is made, Matching A and Matching B questions from the model are stored in answer list and will be inserted to the database.
                if (model.QuestionModel.Question.QuestTypeId == (int)QuestionListType.Matching)
                {
                    // For matching questions AnswerList is rebuilt from the A and B columns. This
                    // drops the "Answer" group entries that InitializeAnswers read from
                    // MatchedAnswer_Value; those entries only served to give each B entry its
                    // OrderBy.
                    model.QuestionModel.AnswerList = new List<QuestionAnswers>();
                    model.QuestionModel.AnswerList.AddRange(model.QuestionModel.MatchAList);
                    model.QuestionModel.AnswerList.AddRange(model.QuestionModel.MatchBList);
                }

                // Question is saved into database, and verified.
                if (questionRepository.SaveQuestion(model, accessAccount.CurrentUserId))
                {

                    // If question has been saved, the form will be ready for other questions.
                    ModelState.Clear();
                    // ModelState has just been cleared, so the view renders these empty objects
                    // instead of the posted values.
                    model.QuestionModel.Question = new Questions();
                    model.QuestionModel.AnswerList = new List<QuestionAnswers>();
                    model.QuestionModel.ImageList = new List<QuestionImages>();
                    model.QuestionModel.MatchAList = new List<QuestionAnswers>();
                    model.QuestionModel.MatchBList = new List<QuestionAnswers>();

                    pagemessage = "Question has been saved.";
                    pagemessagetype = "success";

                    return true;
                }
                else
                {
                    pagemessage = "Question failed to save.";
                    pagemessagetype = "error";
                }
            }
            else
            {
                // pagemessage already carries the lines ValidateQuestion appended, so only the
                // message type is set here.
                pagemessagetype = "error";
            }

            return false;
        }

        // Reads the answers and images of the question from the form into the model.
        private void InitializeAnswers(ref ViewQuestionModel model, FormCollection formCollection)
        {
            // Assigning new List for every answer that form controller receives.
            // These answers are in different format such as Multiple Choice, True or False and other are strings that will be specially called.
            model.QuestionModel.AnswerList = new List<QuestionAnswers>();
            // ImageList is reset too, so the only images kept on the model are the ids posted back
            // in the form plus a new upload.
            model.QuestionModel.ImageList = new List<QuestionImages>();

            // Only the branch for the posted question type reads answers, and fields for other
            // types are ignored. An unknown or zero type leaves AnswerList empty.
            if (model.QuestionModel.Question.QuestTypeId == (int)QuestionListType.MultipleChoice)
            {
                if (formCollection.GetValues("multiple_Item.AnswerValue") != null)
                {
                    int itemCount = formCollection.GetValues("multiple_Item.AnswerValue").Count();

                    // Only the first posted correct-answer value counts, and it holds the option
                    // text, not an index.
                    string CorrectAnswer = string.Empty;

                    if (formCollection.GetValues("multiple_Item.CorrectAnswer") != null)
                    {
                        if (formCollection.GetValues("multiple_Item.CorrectAnswer").Count() > 0)
                        {
                            CorrectAnswer = formCollection.GetValues("multiple_Item.CorrectAnswer")[0].ToString();
                        }
                    }

                    // The index i reads the same position in the AnswerValue and AnswerId arrays,
                    // so skipping a blank box keeps ids aligned with their texts. An option is
                    // correct when its text equals the chosen value: with options "Red" and "Blue"
                    // and "Blue" selected, only the second entry is flagged. Options with equal
                    // texts would all be flagged.
                    for (int i = 0; i < itemCount; i++)
                    {
                        // A blank option box is no option.
                        if (string.IsNullOrWhiteSpace(formCollection.GetValues("multiple_Item.AnswerValue")[i])) { continue; }
                        model.QuestionModel.AnswerList.Add(new QuestionAnswers()
                        {
                            AnswerId = Convert.ToInt32(formCollection.GetValues("multiple_Item.AnswerId")[i].ToString()),
                            AnswerValue = formCollection.GetValues("multiple_Item.AnswerValue")[i].ToString(),
                            CorrectAnswer = (CorrectAnswer == formCollection.GetValues("multiple_Item.AnswerValue")[i].ToString()) ? true : false
                        });
                    }
                }
            }
            else if (model.QuestionModel.Question.QuestTypeId == (int)QuestionListType.FillInTheBlank)
            {
                if (formCollection.GetValues("fillintheblank") != null)
                {
                    // Every filled-in blank is stored as a correct answer, in posted order and
                    // with no id.
                    int itemCount = formCollection.GetValues("fillintheblank").Count();

                    for (int i = 0; i < itemCount; i++)
                    {
                        model.QuestionModel.AnswerList.Add(new QuestionAnswers()
                        {
                            AnswerValue = formCollection.GetValues("fillintheblank")[i].ToString(),
                            CorrectAnswer = true
                        });
                    }
                }
            }
            else if (model.QuestionModel.Question.QuestTypeId == (int)QuestionListType.TrueorFalse)
            {
                if (formCollection.GetValues("trueoffalse_radio") != null)
                {
                    // Each posted radio value becomes a correct answer; a single radio group posts
                    // at most one value.
                    int itemCount = formCollection.GetValues("trueoffalse_radio").Count();

                    for (int i = 0; i < itemCount; i++)
                    {
                        model.QuestionModel.AnswerList.Add(new QuestionAnswers()
                        {
                            AnswerValue = formCollection.GetValues("trueoffalse_radio")[i].ToString(),
                            CorrectAnswer = true
                        });
                    }
                }
            }
            else if (model.QuestionModel.Question.QuestTypeId == (int)QuestionListType.Matching)
            {
                // All three lists start empty, so a form with no match fields yields zero-length A
                // and B columns, which pass the equal-count check in ValidateQuestion.
                model.QuestionModel.MatchAList = new List<QuestionAnswers>();
                model.QuestionModel.MatchBList = new List<QuestionAnswers>();
                model.QuestionModel.AnswerList = new List<QuestionAnswers>();
                // findValue keeps the matched-answer texts in posted order; the B loop below looks
                // each B text up in it.
                List<string> findValue = new List<string>();
                if (formCollection.GetValues("MatchedAnswer_Value") != null)
                {
                    model.QuestionModel.AnswerList = new List<QuestionAnswers>();
                    int itemCount = formCollection.GetValues("MatchedAnswer_Value").Count();

                    for (int i = 0; i < itemCount; i++)
                    {
                        findValue.Add(formCollection.GetValues("MatchedAnswer_Value")[i].ToString());
                        // OrderBy is the 1-based position written as text: "1", "2" and so on.
                        model.QuestionModel.AnswerList.Add(new QuestionAnswers()
                        {
                            AnswerId = Convert.ToInt32(formCollection.GetValues("MatchedAnswer_valueId")[i].ToString()),
                            AnswerValue = formCollection.GetValues("MatchedAnswer_Value")[i].ToString(),
                            OrderBy = (i + 1).ToString(),
                            AnswerGroup = "Answer"
                        });
                    }
                }

                if (formCollection.GetValues("matchthefollowing_A_value") != null)
                {
                    int itemCount = formCollection.GetValues("matchthefollowing_A_value").Count();

                    for (int i = 0; i < itemCount; i++)
                    {
                        // A entries are numbered by position the same way, so the first A item has
                        // OrderBy "1".
                        model.QuestionModel.MatchAList.Add(new QuestionAnswers()
                        {
                            AnswerId = Convert.ToInt32(formCollection.GetValues("matchthefollowing_A_valueId")[i].ToString()),
                            AnswerValue = formCollection.GetValues("matchthefollowing_A_value")[i].ToString(),
                            OrderBy = (i + 1).ToString(),
                            AnswerGroup = "GroupA"
                        });
                    }
                }

                if (formCollection.GetValues("matchthefollowing_B_value") != null)
                {
                    int itemCount = formCollection.GetValues("matchthefollowing_B_value").Count();

                    for (int i = 0; i < itemCount; i++)
                    {
                        // findName must be set before the FindIndex call below, because isName
                        // compares against this field rather than against a captured value.
                        findName = formCollection.GetValues("matchthefollowing_B_value")[i].ToString();
                        // A B entry's OrderBy is one past the index of its text among the matched
                        // answers. With matched answers "Paris" and "Rome", a B value "Rome" gets
                        // index 1 and OrderBy "2", pairing it with the second A item. A text that
                        // is not found gives index -1 and OrderBy "0".
                        model.QuestionModel.MatchBList.Add(new QuestionAnswers()
                        {
                            AnswerId = Convert.ToInt32(formCollection.GetValues("matchthefollowing_B_valueId")[i].ToString()),
                            AnswerValue = formCollection.GetValues("matchthefollowing_B_value")[i].ToString(),
                            OrderBy = (findValue.FindIndex(x => isName(x)) + 1).ToString(),
                            CorrectAnswer = true,
                            AnswerGroup = "GroupB"
                        });
                    }
                }
            }

            // Each posted ImageValue is the id of an image already attached to the question; it is
            // added back so the save keeps that image.
            if (formCollection.GetValues("ImageValue") != null)
            {
                int itemCount = formCollection.GetValues("ImageValue").Count();

                for (int i = 0; i < itemCount; i++)
                {
                    model.QuestionModel.ImageList.Add(new QuestionImages()
                    {
                        ImageId = Convert.ToInt32(formCollection.GetValues("ImageValue")[i].ToString()),
                        QuestionId = model.QuestionModel.Question.QuestionId
                    });
                }
            }

            // ValidateImage repeats the upload checks of ValidateQuestion without messages.
            // Because this runs before ValidateQuestion, an acceptable upload is written to disk
            // here even if other fields later fail validation.
            if (ValidateImage())
            {
                // Here, model is read from form containing question images.
                if (Request.Files.Count > 0)
                {
                    // Request.Files.Count only says that some file field was posted; the
                    // zero-length test skips an empty "questionimages" input.
                    if (Request.Files["questionimages"].ContentLength > 0)
                    {
                        string FolderPathROOT = mainFolder + "/QuestionImageFolder"; // Folder to store question images.

                        if (!FolderPathROOT.EndsWith("/")) { FolderPathROOT += "/"; }

                        if (!System.IO.Directory.Exists(FolderPathROOT))
                        {
                            System.IO.Directory.CreateDirectory(FolderPathROOT);
                        }

                        // Uploads go into year/month/day subfolders under the root folder, each
                        // created on first use.
                        string FolderPath = FolderPathROOT + DateTime.Now.ToString("yyyy") + "/" + DateTime.Now.ToString("MM") + "/" + DateTime.Now.ToString("dd") + "/";

                        if (!System.IO.Directory.Exists(FolderPath))
                        {
                            System.IO.Directory.CreateDirectory(FolderPath);
                        }

                        string type = System.IO.Path.GetExtension(Request.Files["questionimages"].FileName); // Get the file extension.
                        string fileName = Request.Files["questionimages"].FileName; // Get the file name.
                        // The stored file takes a fresh GUID plus the original extension, so two
                        // uploads with the same name do not collide. The original name is kept
                        // only in ImageName.
                        string name = Guid.NewGuid().ToString() + type;
                        string FullPath = FolderPath + name;
                        Request.Files["questionimages"].SaveAs(FullPath); // Save the file.
                        // ImageUrl is the path relative to the root folder, in the form
                        // yyyy/MM/dd/<guid>.png.
                        model.QuestionModel.ImageList.Add(new QuestionImages()
                        {
                            ImageUrl = FullPath.Substring(FolderPathROOT.Length),
                            ImageName = fileName
                        });
                    }
                }
            }
        }

        // Matches the value currently looked up among the matched answers.
        private bool isName(string name)
        {
            // Predicate passed to FindIndex over findValue. It takes no parameter for the wanted
            // text, so it reads the findName field set in the B loop.
            return name == findName;
        }

        /// <summary>
        /// Checks the quiz, question text, type, per-type answers and an optional upload. Each
        /// failure appends one "* ...&lt;br/&gt;" line to pagemessage and makes the method return
        /// false. Every check runs, so the user sees all problems at once, and the messages are
        /// added after whatever pagemessage already held.
        /// </summary>
        private bool ValidateQuestion(ViewQuestionModel model)
        {
            var validation = true;

            if (model.QuestionModel.Question.QuizId <= 0)
            {
                pagemessage += "* Quiz name is not selected.<br/>";
                validation = false;
            }

            if (string.IsNullOrEmpty(model.QuestionModel.Question.QuestionDescription))
            {
                pagemessage += "* Question is required<br/>";
                validation = false;
            }

            if (!(model.QuestionModel.Question.QuestTypeId > 0))
            {
                pagemessage += "* Question type is not selected.<br/>";
                validation = false;
            }

            // Answer checks run only once a type is chosen, and they read the lists
            // InitializeAnswers built.
            if (model.QuestionModel.Question.QuestTypeId > 0)
            {
                if (model.QuestionModel.Question.QuestTypeId == (int)QuestionListType.MultipleChoice) //Multiple Choice
                {
                    if (model.QuestionModel.AnswerList.Count == 0)
                    {
                        pagemessage += "* Please add multiple choice answers.<br/>";
                        validation = false;
                    }
                    else
                    {
                        // A multiple-choice question needs at least one option whose text matched
                        // the posted correct answer.
                        var CorrectAnswer = model.QuestionModel.AnswerList.Where(a => a.CorrectAnswer == true).ToList();
                        if (CorrectAnswer.Count == 0)
                        {
                            pagemessage += "* Please select correct answer for multiple choice answers.<br/>";
                            validation = false;
                        }
                    }
                }

                if (model.QuestionModel.Question.QuestTypeId == (int)QuestionListType.FillInTheBlank) //Fill in the blank
                {
                    if (model.QuestionModel.AnswerList.Count == 0)
                    {
                        pagemessage += "* Please add fill in the blank answer.<br/>";
                        validation = false;
                    }
                }

                if (model.QuestionModel.Question.QuestTypeId == (int)QuestionListType.TrueorFalse) //TruEorFalse
                {
                    if (model.QuestionModel.AnswerList.Count == 0)
                    {
                        pagemessage += "* Please select true or false answer.<br/>";
                        validation = false;
                    }
                }

                if (model.QuestionModel.Question.QuestTypeId == (int)QuestionListType.Matching) //Matching
                {
                    // The A and B columns must have the same count. The two tests produce a
                    // message naming the short column; for example, 3 A items and 2 B items fail
                    // the second test.
                    if (model.QuestionModel.MatchAList.Count < model.QuestionModel.MatchBList.Count)
                    {
                        pagemessage += "* Match A column must be equal to Match B.<br/>";
                        validation = false;
                    }

                    if (model.QuestionModel.MatchAList.Count > model.QuestionModel.MatchBList.Count)
                    {
                        pagemessage += "* Match B column must be equal to Match A.<br/>";
                        validation = false;
                    }
                }
            }

            if (Request.Files.Count > 0)
            {
                // An upload must pass both the declared content type test and the lower-cased
                // extension test; failing either one rejects it.
                var supportedTypes = new[] { "image/png", "image/bmp", "image/jpeg", "image/gif" };
                var supportedExtensions = new[] { ".png", ".bmp", ".jpg", ".jpeg", ".jpe", ".jfif", ".gif" };
                if (Request.Files["questionimages"].ContentLength > 0)
                {
                    if (!supportedTypes.Contains(Request.Files["questionimages"].ContentType) || !supportedExtensions.Contains(System.IO.Path.GetExtension(Request.Files["questionimages"].FileName).ToLowerInvariant()))
                    {
                        pagemessage += "* image must be in png, bmp, jpeg, gif format.<br/>";
                        validation = false;
                    }
                    else
                    {
                        // Only files over 51200 bytes are decoded to check their pixel size, so a
                        // smaller file of any dimensions passes. The limit is 448 wide by 261
                        // high, so an image of 448x262 fails.
                        if (Request.Files["questionimages"].ContentLength > 51200)
                        {
                            var img_photo = Image.FromStream(Request.Files["questionimages"].InputStream, true, true);

                            if (img_photo.Width > 448 || img_photo.Height > 261)
                            {
                                pagemessage += "* Maximum dimension of image cannot be more than 448x261.<br/>";
                                validation = false;
                            }
                        }
                    }
                }
            }

            return validation;

        }

        /// <summary>
        /// Runs the same upload checks as ValidateQuestion and returns false for a wrong type or
        /// extension, or for a large image that exceeds the dimensions. It returns true when no
        /// file, or an empty file, is posted.
        /// </summary>
        private bool ValidateImage()
        {
            var validation = true;

            if (Request.Files.Count > 0)
            {
                var supportedTypes = new[] { "image/png", "image/bmp", "image/jpeg", "image/gif" };
                var supportedExtensions = new[] { ".png", ".bmp", ".jpg", ".jpeg", ".jpe", ".jfif", ".gif" };
                if (Request.Files["questionimages"].ContentLength > 0)
                {
                    if (!supportedTypes.Contains(Request.Files["questionimages"].ContentType) || !supportedExtensions.Contains(System.IO.Path.GetExtension(Request.Files["questionimages"].FileName).ToLowerInvariant()))
                    {
                        validation = false;
                    }
                    else
                    {
                        if (Request.Files["questionimages"].ContentLength > 51200)
                        {
                            var img_photo = Image.FromStream(Request.Files["questionimages"].InputStream, true, true);

                            if (img_photo.Width > 448 || img_photo.Height > 261)
                            {
                                validation = false;
                            }
                        }
                    }
                }
            }

            return validation;

        }

        /// <summary>
        /// Applies the chosen bulk action to every checked question id. The action text is
        /// lower-cased, so the values "Delete", "Active" and "In-Active" from
        /// BindAllQuestionBulkActionList reach their cases. The placeholder "Bulk Action" becomes
        /// "bulk action" and falls to default.
        /// </summary>
        private void QuestionListBulkActionApply(ref ViewQuestionModel model, FormCollection formCollection)
        {
            String cAction = formCollection.GetValues("Bulk Action") != null ? formCollection.GetValues("Bulk Action")[0].ToString().ToLower() : string.Empty;
            int countquestions = formCollection.GetValues("question_checkbox") != null ? formCollection.GetValues("question_checkbox").Count() : 0;

            switch (cAction)
            {
                case "delete":
                    for (int i = 0; i < countquestions; i++)
                    {
                        var questionid = 0;
                        int.TryParse(formCollection.GetValues("question_checkbox")[i].ToString(), out questionid);
                        questionRepository.DeleteQuestion(questionid);
                        // The success message is set inside the loop, so it appears only when at
                        // least one question was processed.
                        pagemessage = "Changes has been made";
                        pagemessagetype = "success";
                    }
                    break;
                case "active":
                    for (int i = 0; i < countquestions; i++)
                    {
                        var questionid = 0;
                        int.TryParse(formCollection.GetValues("question_checkbox")[i].ToString(), out questionid);
                        // Status 1 is passed for the active action here; the in-active case passes
                        // 0.
                        questionRepository.UpdateStatus(questionid, 1);
                        pagemessage = "Changes has been made";
                        pagemessagetype = "success";
                    }
                    break;
                case "in-active":
                    for (int i = 0; i < countquestions; i++)
                    {
                        var questionid = 0;
                        int.TryParse(formCollection.GetValues("question_checkbox")[i].ToString(), out questionid);
                        questionRepository.UpdateStatus(questionid, 0);
                        pagemessage = "Changes has been made";
                        pagemessagetype = "success";
                    }
                    break;
                default:
                    pagemessage = "Action not selected.";
                    pagemessagetype = "warning";
                    break;
            }

            // This check runs last, so an empty selection overrides any message from the switch,
            // including "Action not selected."
            if (countquestions == 0)
            {
                pagemessage = "No Questions selected";
                pagemessagetype = "warning";
            }
        }

        /// <summary>
        /// Fills whatever parts of the view model are still null, loads the question list and
        /// question types, and sets the pending-question message for the selected quiz. questionId
        /// is used only when no question is on the model yet.
        /// </summary>
        private void ViewQuestionDataLoad(ref ViewQuestionModel model, int questionId = 0)
        {
            model.BulkActionList = BindAllQuestionBulkActionList(model);
            model.PendingQuestionMessage = string.Empty;
            if (model.QuizList == null)
            {
                model.QuizList = questionRepository.GetMyQuizList(accessAccount.PublisherUserId);
            }

            if (model.QuestionModel == null)
            {
                model.QuestionModel = new QuestionModel();
            }

            if (model.QuestionModel.Question == null)
            {
                model.QuestionModel.Question = new Questions();
                model.QuestionModel.Question.QuestionId = questionId;
                // The whole QuestionModel is replaced by the stored details for questionId. The
                // question's quiz becomes the selected quiz when it has one. The null checks below
                // fill any lists the loaded model lacks.
                model.QuestionModel = questionRepository.GetQuestionDetail(model.QuestionModel.Question.QuestionId);
                model.SelectedQuizId = model.QuestionModel.Question.QuizId ?? model.SelectedQuizId;
            }

            if (model.QuestionModel.AnswerList == null)
            {
                model.QuestionModel.AnswerList = new List<QuestionAnswers>();
            }

            if (model.QuestionModel.MatchAList == null)
            {
                model.QuestionModel.MatchAList = new List<QuestionAnswers>();
            }

            if (model.QuestionModel.MatchBList == null)
            {
                model.QuestionModel.MatchBList = new List<QuestionAnswers>();
            }

            if (model.QuestionModel.ImageList == null)
            {
                model.QuestionModel.ImageList = new List<QuestionImages>();
            }

            // With a selected quiz the list holds only that quiz's questions; otherwise it holds
            // all of the publisher's questions.
            model.CurrentPageList = (model.SelectedQuizId > 0) ? questionRepository.GetMyQuestions(accessAccount.PublisherUserId, model.SelectedQuizId) : questionRepository.GetMyQuestions(accessAccount.PublisherUserId);
            model.QuestionModel.TypeList = questionRepository.GetQuestionTypes();

            var questonquantity = model.CurrentPageList.Count;
            var quizDetil = questionRepository.GetQuizDetail(model.SelectedQuizId);
            if (quizDetil != null)
            {
                // The nullable comparison is false when QuestionAmount is null. For example, an
                // amount of 10 with 7 questions listed gives "This Quiz has 3 Question(s) pending.
                // ".
                if (questonquantity < quizDetil.QuestionAmount && quizDetil.QuestionAmount != null)
                {
                    model.PendingQuestionMessage = "This Quiz has " + (quizDetil.QuestionAmount - questonquantity) + " Question(s) pending. ";
                }
                else
                {
                    // When no questions are pending, PendingMessageStyle is cleared and
                    // PendingQuestionMessage stays empty from the start of the method.
                    model.PendingMessageStyle = string.Empty;
                }
            }
            else
            {
                model.PendingMessageStyle = string.Empty;
            }
        }

        /// <summary>
        /// Builds the bulk-action drop-down, whose first item is the placeholder. Delete appears
        /// only when the page rights allow deleting questions. Each item's Text and Value hold the
        /// same string, so it makes no difference which field SelectList is told to use as value
        /// and which as text.
        /// </summary>
        private SelectList BindAllQuestionBulkActionList(ViewQuestionModel model)
        {
            List<SelectListItem> ActionItems = new List<SelectListItem>();
            ActionItems.Add(new SelectListItem() { Text = "Bulk Action", Value = "Bulk Action" });
            if (model.PageRights._delete_question)
            {
                ActionItems.Add(new SelectListItem() { Text = "Delete", Value = "Delete" });
            }
            ActionItems.Add(new SelectListItem() { Text = "Active", Value = "Active" });
            ActionItems.Add(new SelectListItem() { Text = "In-Active", Value = "In-Active" });
            var list = new SelectList(ActionItems.ToList(), "Text", "Value");
            return list;
        }

        /// <summary>
        /// Shows the dashboard with data for no date range. When CurrentUserId is 0 after
        /// UserAuthentication, that call's result is returned instead of the dashboard.
        /// </summary>
        public ActionResult Dashboard()
        {
            var Authentication = UserAuthentication();
            if (accessAccount.CurrentUserId == 0) return Authentication;

            SetMenuProperties("Dashboard", "", "");
            PublisherDashBoardModel model = new PublisherDashBoardModel();
            LoadData(model, null, null);
            // ViewBag.Dates carries a query string for the view; on this first load ToDate is the
            // literal AllClasses.
            ViewBag.Dates = "?ToDate=" + "AllClasses";
            return View(model);
        }

        /// <summary>
        /// Handles dashboard posts: an Accept or Decline button acts on class subscription id, and
        /// the data is then reloaded, filtered by the Dates text.
        /// </summary>
        [HttpPost]
        public ActionResult Dashboard(PublisherDashBoardModel model, FormCollection collection, string btnSubmit, int id = 0)
        {
            var Authentication = UserAuthentication();
            if (accessAccount.CurrentUserId == 0) return Authentication;

            SetMenuProperties("Dashboard", "", "");

            if (btnSubmit == "Accept")//Accept Action
            {
                // A subscription is changed only when id is positive and IsOwnSubscription
                // approves it; otherwise the post just reloads the data with no message.
                if (id > 0 && IsOwnSubscription(id))
                {
                    var data = QuizRepository.GetClsSubbyId(id);
                    if (data != null)
                    {
                        // Status and confirmation time are set together, then Save commits the
                        // update.
                        data.SubscriptionStatus = (int)ClassSubscriptionStatus.Accepted;
                        data.ConfirmedDate = DateTime.Now;
                        QuizRepository.UpdateClsSub(data);
                        QuizRepository.Save();
                        model.MessageType = "success";
                        model.Message = "Pending private class approval accepted";
                    }
                }
            }

            if (btnSubmit == "Decline")//Decline Action
            {
                if (id > 0 && IsOwnSubscription(id))
                {
                    var data = QuizRepository.GetClsSubbyId(id);
                    if (data != null)
                    {
                        data.SubscriptionStatus = (int)ClassSubscriptionStatus.Declined;
                        data.ConfirmedDate = DateTime.Now;
                        QuizRepository.UpdateClsSub(data);
                        QuizRepository.Save();
                        model.MessageType = "success";
                        model.Message = "Pending private class approval declined";
                    }
                }
            }
            // To load data
            if (!string.IsNullOrEmpty(model.Dates) && model.Dates != "Select Dates")
            {
                string FromDate = null;
                string ToDate = null;

                // A value containing a hyphen is read as "start - end". It is split on '-', each
                // part is trimmed, and the first and second parts are parsed by Convert.ToDateTime
                // as start and end.
                if (model.Dates.Contains('-'))
                {
                    string[] arrNums;
                    arrNums = model.Dates.Split(new char[] { '-' });
                    var NumList = arrNums.Select(p => p.Trim()).ToList();

                    FromDate = NumList[0];
                    ToDate = NumList[1];
                    DateTime sDate = Convert.ToDateTime(NumList[0]);
                    DateTime eDate = Convert.ToDateTime(NumList[1]);

                    // Only the date parts are compared. An inverted range shows an error and loads
                    // unfiltered data, though ViewBag.Dates still carries the posted pair.
                    if (sDate.Date > eDate.Date)
                    {
                        model.MessageType = "error";
                        model.Message = "Start Date should be before End Date";
                        LoadData(model, null, null);
                    }
                    else
                    {
                        LoadData(model, FromDate, ToDate);
                    }
                    ViewBag.Dates = "?FromDate=" + FromDate + "&ToDate=" + ToDate;
                }
                else
                {
                    // Without a hyphen, the whole value is used as the end date, with no start
                    // date.
                    ToDate = model.Dates;
                    LoadData(model, FromDate, ToDate);
                    ViewBag.Dates = "?ToDate=" + model.Dates;
                }
            }
            else
            {
                // An empty value or the "Select Dates" placeholder loads unfiltered data.
                LoadData(model, null, null);
            }

            return View(model);
        }
    }
}
