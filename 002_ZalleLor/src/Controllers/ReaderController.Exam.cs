using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ZalleLor.DAL;
using ZalleLor.Models;
using ZalleLor.Repository;
using System.Data;
using System.Data.Entity;
using System.Web.UI.HtmlControls;
using System.Net.Mail;

namespace ZalleLor.Controllers
{
    public partial class ReaderController : Controller
    {
        /// <summary>
        /// Each load of this page below the limit inserts a new report, so reloading counts as
        /// another attempt. At the limit, the questions are still shown, but the limit flag is set
        /// and there is no timer.
        /// </summary>
        public ActionResult ExamQuestions(int QuizId = 0, int ClassId = 0)
        {
            //Authentication.
            var authenticationProcess = UserAuthentication(); if (accessAccount.CurrentUserId == 0) return authenticationProcess;

            //If user is publisher redirect to Publishing.
            if (!String.IsNullOrEmpty(accessAccount.AccessCode)) { return RedirectToAction("BuildClass", "Publisher"); }

            ReaderModel examQuestions = new ReaderModel();
            examQuestions.ClassId = ClassId;

            //Quiz Info.
            LoadQuizDetails(examQuestions, QuizId);

            //Load Questions, Can be static or Random
            LoadRandomOrStaticQuestions(examQuestions, QuizId); //Randomizes or Static Questions Initializer

            //Question Index Buttons.
            LoadIndex(examQuestions);

            //How many times attentded, this number compare at the bottom against the AttemptLimit;
            var attendedQuiz = ReaderRepository.QuizReportList(QuizId, accessAccount.CurrentUserId);

            //If attended is less than the limit: Create new quiz report.
            if (attendedQuiz.Count() < (examQuestions.QuizForm.AttemptLimit ?? 0))
            {
                //Add to the report a Quiz.
                QuizReports newReport = new QuizReports();
                newReport.QuizId = QuizId;

                //Set Time When Quiz Started
                newReport.QuizStartTime = DateTime.Now;

                //How many multiple Question this Quiz has.
                var multiple = examQuestions.QuestAns.Where((MultipleQuest) => MultipleQuest.QuestionTypeId == 1);
                if (multiple.Count() > 0) newReport.MulitpleChoiceQuest = multiple.Count();
                else newReport.MulitpleChoiceQuest = 0;

                //How many Fill In Blank Question this Quiz has.
                var fillinblank = examQuestions.QuestAns.Where((FillinBlankQuest) => FillinBlankQuest.QuestionTypeId == 2);
                if (fillinblank.Count() > 0) newReport.FillInBlanksQuest = fillinblank.Count();
                else newReport.FillInBlanksQuest = 0;

                //How many TrueOrFalse Question this Quiz has.
                var truefalse = examQuestions.QuestAns.Where((TrueOrFalseQuest) => TrueOrFalseQuest.QuestionTypeId == 3);
                if (truefalse.Count() > 0) newReport.TrueorFalseQuest = truefalse.Count();
                else newReport.TrueorFalseQuest = 0;

                //How many Matching Question this Quiz has.
                var match = examQuestions.QuestAns.Where((MatchingQuest) => MatchingQuest.QuestionTypeId == 4);
                if (match.Count() > 0) newReport.MatchingQuest = match.Count();
                else newReport.MatchingQuest = 0;

                //Who attended this Quiz -(Security).
                newReport.CandidateUserId = accessAccount.CurrentUserId;

                //What was the passing score percentage.
                newReport.PassingScore = examQuestions.QuizForm.PassingScore.Value;

                //Score but will be 0 before attended.
                newReport.PassedScore = 0;
                
                //How many times attended before.
                newReport.AttendedOrder = attendedQuiz.Count() + 1;

                //Save Quiz Report.
                ReaderRepository.InsertQuizReport(newReport);
                // The save has to come before the re-read below, because the new report's id is
                // taken from the stored list and not from newReport.
                ReaderRepository.Save();
                
                //Get the last inserted quiz report.
                var theQuizReport = ReaderRepository.QuizReportList(QuizId, accessAccount.CurrentUserId).LastOrDefault();

                //Register Wrong Answer for each question.
                foreach(var question in examQuestions.QuestAns)
                {
                    // One row per question is tied to this report before any answer is given, so
                    // every question of the attempt already has a row.
                    QuestionAnswerInfo answerJunction = new QuestionAnswerInfo();
                    answerJunction.QuestionId = question.QuestionId;
                    answerJunction.QuizReportId = theQuizReport.QuizReportId;
                    ReaderRepository.InsertQuestionAnswerInfo(answerJunction);
                    ReaderRepository.Save();
                }

                examQuestions.IsAttemptLimitOver = false;
                examQuestions.IsLeaveExam = true; //So it can detect when leaving view.
                // The count was taken before the insert, so +1 is this attempt. For example, one
                // earlier attempt with a limit of 3 gives "2/3".
                ViewBag.TotalAttemptLimitCount = (attendedQuiz.Count() + 1) + "/" + examQuestions.QuizForm.AttemptLimit;

            }
            else //Latest Attempts used.
            {
                // A null AttemptLimit is read as 0 above, so such a quiz always lands here.
                examQuestions.IsAttemptLimitOver = true;
                // With the limit reached, no timer runs for this view.
                examQuestions.QuizForm.ExamTimed = false;
            }

            //Start Count at 1.
            examQuestions.QuestionCount = 1;

            //Is Publisher, to IndexView Recognition.
            ViewBag.IsPublisher = true;
            ViewBag.ClassId = ClassId;
        
            return View(examQuestions); 
        }
        /// <summary>
        /// Shows the score of the learner's latest report for this quiz.
        /// </summary>
        public ActionResult ResultPage(int QuizId = 0, int ClassId = 0)
        {
            //Authentication.
            var authenticationProcess = UserAuthentication(); if (accessAccount.CurrentUserId == 0) return authenticationProcess;

            //If user is publisher redirect to Publishing.
            if (!String.IsNullOrEmpty(accessAccount.AccessCode)) { return RedirectToAction("BuildClass", "Publisher"); }

            ReaderModel resultPageInfo = new ReaderModel();
            // With no report yet, Percentage keeps its default value.
            var quizReport = ReaderRepository.QuizReportList(QuizId, accessAccount.CurrentUserId).LastOrDefault();
           
            //Passed Or Failed:
            if(quizReport != null)
                resultPageInfo.Percentage = quizReport.PassedScore.Value;
            // The result page is not an exam, so leaving it must not be treated as leaving the
            // exam.
            resultPageInfo.IsLeaveExam = false;
            resultPageInfo.ClassId = ClassId;

            //Quiz Details.
            LoadQuizDetails(resultPageInfo, QuizId);

            //Question Index Buttons.
            LoadIndex(resultPageInfo);

            resultPageInfo.IsWrongsList = false;

            ViewBag.IsPublisher = true;
            // ClassId is only put in ViewBag when it is nonzero, unlike ExamQuestions, which
            // always sets it.
            if(resultPageInfo.ClassId != 0)
                ViewBag.ClassId = resultPageInfo.ClassId;
            return View(resultPageInfo);
        }
        /// <summary>
        /// Shows the quiz details and index only. Nothing is recorded for the timed-out attempt
        /// here.
        /// </summary>
        public ActionResult QuizTimeOut(int QuizId = 0, int ClassId = 0)
        {
            //Authentication.
            var authenticationProcess = UserAuthentication(); if (accessAccount.CurrentUserId == 0) return authenticationProcess;

            //If user is publisher redirect to Publishing.
            if (!String.IsNullOrEmpty(accessAccount.AccessCode)) { return RedirectToAction("BuildClass", "Publisher"); }

            ReaderModel timeoutInfo = new ReaderModel();
            timeoutInfo.ClassId = ClassId;

            //Quiz Details.
            LoadQuizDetails(timeoutInfo, QuizId);

            //Question Index Buttons.
            LoadIndex(timeoutInfo);

            ViewBag.IsPublisher = true;
            if (timeoutInfo.ClassId != 0)
                ViewBag.ClassId = timeoutInfo.ClassId;

            return View(timeoutInfo);
        }
    }
}
