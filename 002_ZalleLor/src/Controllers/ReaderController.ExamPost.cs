/*
 * Grades a reader's submitted quiz, persists each per-question answer and a summary quiz report,
 * then renders the reader's results page. The POST exam action pairs the question list from
 * ReaderRepository with posted form fields whose keys are question ids, scores each pair by
 * question type, saves every graded answer, and writes the score, per-type correct counts and
 * pass/fail to the reader's latest quiz report. ResultPage later reads those saved rows back to
 * list wrong or unanswered questions. LoadQuizDetails must fill model.QuizForm before LoadIndex
 * runs, since LoadIndex reads the quiz title from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using ZalleLor.Models;
using ZalleLor.Repository;

namespace ZalleLor.Controllers
{
    public partial class ReaderController : Controller
    {
        // 
        // POST: /Reader/ExamQuestions
        [HttpPost]
        public ActionResult ExamQuestions(int QuizId, FormCollection collection, string btnSubmit, int ClassId = 0)
        {
            // Authentication runs first; when it leaves CurrentUserId at 0 the action returns
            // whatever UserAuthentication produced instead of grading.
            var useResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0)
                return useResult;

            ReaderModel model = new ReaderModel();
            // Only the "Finish" button grades and saves; any other button value falls through to
            // re-render the exam view.
            if (btnSubmit == "Finish")
            {
                // Ordered by QuestionAnswerInfoId so grading and the later percentage use a stable
                // question sequence.
                model.QuestAns = ReaderRepository.GetQuestionAns(QuizId, accessAccount.CurrentUserId).OrderBy(p => p.QuestionAnswerInfoId).ToList();
                List<SelectListItem> itemLst = new List<SelectListItem>();
                if (collection.AllKeys != null)
                {
                    // A form key with no ASCII letter is taken as a question id, e.g. "17" is kept
                    // while "btnSubmit" or "QuizId" is skipped; the key later goes through
                    // Convert.ToInt32.
                    Regex r = new Regex("[a-zA-Z]");
                    foreach (var item in collection.AllKeys)
                    {
                        var ste = r.Matches(item);
                        if (ste.Count == 0)
                        {
                            var value = collection[item].Trim();
                            // Blank or whitespace-only answers are dropped, so those questions are
                            // never graded and no answer row is updated for them.
                            if (!String.IsNullOrEmpty(value))
                            {
                                var selecteditem = new SelectListItem();
                                selecteditem.Text = Convert.ToString(item);
                                selecteditem.Value = Convert.ToString(value);
                                itemLst.Add(selecteditem);
                            }
                        }
                    }
                }
                model.CorrectQuestionId = new List<int>();
                List<int> notCorrectQuestionId = new List<int>();
                string fillinblanks = null;
                List<QuestionAnswerInfo> questionInfo = ReaderRepository.GetQuestionAnsInfo(QuizId, accessAccount.CurrentUserId);
                // Every question is compared with every kept form entry; only the entry whose key
                // equals the QuestionId is graded and saved.
                foreach (var CorrectAns in model.QuestAns)
                {
                    foreach (var UserAns in itemLst)
                    {
                        bool? result = null;
                        if (CorrectAns.QuestionId == Convert.ToInt32(UserAns.Text))
                        {
                            var questAns = questionInfo.Where(p => p.QuestionId == CorrectAns.QuestionId).FirstOrDefault();
                            // Types 2 and 3 carry typed text: a case-insensitive, trimmed match
                            // against the first answer's text replaces the value with that
                            // answer's id, so the CorrectAnswerId check below decides; a mismatch
                            // keeps the typed text in fillinblanks and sets the value to "0".
                            if (CorrectAns.QuestionTypeId == 3 || CorrectAns.QuestionTypeId == 2)
                            {
                                if (CorrectAns.Answers.FirstOrDefault().AnswerValue.ToLower().Trim() == UserAns.Value.ToLower().Trim())
                                {
                                    UserAns.Value = CorrectAns.Answers.FirstOrDefault().AnswerId.ToString();
                                }
                                else
                                {
                                    fillinblanks = UserAns.Value;
                                    UserAns.Value = "0";
                                }
                            }
                            // Type 4 posts comma-separated answer ids. Each id is mapped to its
                            // OrderBy string and concatenated in posted order, then compared with
                            // the OrderBy strings of the correct answers joined in sorted order.
                            // Example: ids "12,15" with OrderBy "A" and "C" give "AC", which
                            // matches correct answers A and C; "15,12" gives "CA" and is graded
                            // wrong.
                            if (CorrectAns.QuestionTypeId == 4)
                            {
                                List<string> multiple = UserAns.Value.Split(',').ToList();
                                List<string> userSelecteditems = new List<string>();
                                string editType = string.Empty;

                                for (int i = 0; i < multiple.Count; i++)
                                {
                                    string selecteditem = CorrectAns.Answers.Where(Ans => Ans.AnswerId == Convert.ToInt32(multiple[i])).Select(Ans => Ans.OrderBy).FirstOrDefault();
                                    editType += selecteditem;
                                }

                                // Setting the value to "0" makes the save step below store the
                                // concatenated OrderBy string rather than look up an answer text.
                                UserAns.Value = "0";
                                fillinblanks = editType;
                                var getAnswers = CorrectAns.Answers.Where(Ans => Ans.CorrectAnswer == true).OrderBy(Ans => Ans.OrderBy).ToList();
                                string strItem = string.Empty;
                                foreach (var correct in getAnswers)
                                {
                                    strItem += correct.OrderBy;
                                }

                                if (fillinblanks == strItem)
                                {
                                    model.CorrectQuestionId.Add(CorrectAns.QuestionId);
                                    result = true;
                                }
                                else
                                {
                                    notCorrectQuestionId.Add(CorrectAns.QuestionId);
                                    result = false;
                                }
                            }
                            else
                            {
                                // Non-matching question types compare the posted answer id with
                                // CorrectAnswerId; a failed type 2 or 3 answer arrives here as
                                // "0".
                                if (CorrectAns.CorrectAnswerId == Convert.ToInt32(UserAns.Value))
                                {
                                    model.CorrectQuestionId.Add(CorrectAns.QuestionId);
                                    result = true;
                                }
                                else
                                {
                                    notCorrectQuestionId.Add(CorrectAns.QuestionId);
                                    result = false;
                                }
                            }

                            // "0" marks a free-text or matching answer, stored as the captured
                            // text; otherwise the posted id is turned back into that answer's text
                            // for storage.
                            if (UserAns.Value == "0")
                            {
                                questAns.Answer = fillinblanks;
                            }
                            else
                            {
                                questAns.Answer = model.QuestAns.Where(p => p.QuestionId == CorrectAns.QuestionId).FirstOrDefault().Answers.Where(Ans => Ans.AnswerId == Convert.ToInt32(UserAns.Value)).Select(Ans => Ans.AnswerValue).FirstOrDefault();
                            }

                            questAns.IsCorrectAnswer = result;
                            // Each graded question is updated and saved at once, before the next
                            // one is processed.
                            ReaderRepository.UpdateQuestionAnswerInfo(questAns);
                            ReaderRepository.Save();
                        }
                    }
                }
                if (model.CorrectQuestionId.Count() > 0)
                {
                    // Integer division over all quiz questions, answered or not: 2 correct out of
                    // 3 gives 200 / 3 = 66.
                    model.Percentage = (model.CorrectQuestionId.Count() * 100) / model.QuestAns.Count();
                }
                else
                {
                    model.Percentage = 0;
                }

                // The most recent report row for this quiz and user is the one completed here.
                var report = ReaderRepository.QuizReportList(QuizId, accessAccount.CurrentUserId).LastOrDefault();
                report.QuizEndTime = DateTime.Now;
                List<int> multipleChoice = new List<int>();
                List<int> fillBlanks = new List<int>();
                List<int> trueOrFalse = new List<int>();
                List<int> matching = new List<int>();
                // For each correctly answered question, one entry is added to the list of its type
                // (1 multiple choice, 2 fill-in, 3 true/false, 4 matching); the report fields
                // below take each list's entry count.
                for (int i = 0; i < model.CorrectQuestionId.Count(); i++)
                {
                    var multiple = model.QuestAns.Where(p => p.QuestionId == model.CorrectQuestionId[i] && p.QuestionTypeId == 1);
                    if (multiple.Count() > 0)
                    {
                        var multipleCount = multiple.Count();
                        multipleChoice.Add(multipleCount);
                    }

                    var fill = model.QuestAns.Where(p => p.QuestionId == model.CorrectQuestionId[i] && p.QuestionTypeId == 2);
                    if (fill.Count() > 0)
                    {
                        var fillCount = fill.Count();
                        fillBlanks.Add(fillCount);
                    }

                    var truefalse = model.QuestAns.Where(p => p.QuestionId == model.CorrectQuestionId[i] && p.QuestionTypeId == 3);
                    if (truefalse.Count() > 0)
                    {
                        var truefalseCount = multiple.Count();
                        trueOrFalse.Add(truefalseCount);
                    }

                    var matched = model.QuestAns.Where(p => p.QuestionId == model.CorrectQuestionId[i] && p.QuestionTypeId == 4);
                    if (matched.Count() > 0)
                    {
                        var matchedCount = multiple.Count();
                        matching.Add(matchedCount);
                    }
                }

                if (multipleChoice.Count > 0)
                    report.MulitpleChoiceAns = multipleChoice.Count;
                else
                    report.MulitpleChoiceAns = 0;

                if (fillBlanks.Count > 0)
                    report.FillInBlanksAns = fillBlanks.Count;
                else
                    report.FillInBlanksAns = 0;

                if (trueOrFalse.Count > 0)
                    report.TrueorFalseAns = trueOrFalse.Count;
                else
                    report.TrueorFalseAns = 0;

                if (matching.Count > 0)
                    report.MatchingAns = matching.Count;
                else
                    report.MatchingAns = 0;

                report.PassedScore = model.Percentage;
                // Both scores are nullable; when either is null neither branch runs and QuizResult
                // keeps its stored value.
                if ((report.PassingScore > report.PassedScore) && (report.PassingScore != null && report.PassedScore != null))
                {
                    report.QuizResult = "Fail";
                }
                else if ((report.PassingScore <= report.PassedScore) && (report.PassingScore != null && report.PassedScore != null))
                {
                    report.QuizResult = "Pass";
                }

                ReaderRepository.UpdateQuizReport(report);
                ReaderRepository.Save();
                // ClassId is carried along so the results page can keep the reader's class
                // context.
                return RedirectToAction("ResultPage", "Reader", new { QuizId, ClassId });
            }

            // Non-finishing posts return an otherwise empty model flagged as not leaving the exam.
            model.IsLeaveExam = false;
            return View(model);
        }

        private void LoadQuizDetails(ReaderModel model, int QuizId)
        {
            // A fresh Quizzes object is always assigned, so QuizForm is non-null even when the
            // quiz lookup returns null and fields stay at defaults.
            model.QuizForm = new Quizzes();
            var quizzes = ReaderRepository.GetQuizDetails(QuizId);
            if (quizzes != null)
            {
                model.QuizForm.QuizId = quizzes.QuizId;
                model.QuizForm.QuizTitle = quizzes.QuizTitle;
                model.QuizForm.Instructions = quizzes.Instructions;
                model.QuizForm.PassingScore = quizzes.PassingScore;
                model.QuizForm.TimeAllowed = quizzes.TimeAllowed;
                model.QuizForm.DisplayAnswers = quizzes.DisplayAnswers;
                model.QuizForm.ExamTimed = quizzes.ExamTimed;
                model.QuizForm.QuestionOrder = quizzes.QuestionOrder;
                model.QuizForm.QuestionAmount = quizzes.QuestionAmount;
                model.QuizForm.AttemptLimit = quizzes.AttemptLimit;
                model.QuizForm.FeedbackPass = quizzes.FeedbackPass;
                model.QuizForm.FeedbackFail = quizzes.FeedbackFail;
            }
        }

        private void LoadRandomOrStaticQuestions(ReaderModel model, int QuizId)
        {
            model.QuestAns = new List<QuestionAnswerModel>();
            model.RandomQuestAns = new List<QuestionAnswerModel>();
            // A null QuestionAmount becomes 0, which makes Take return no questions.
            int questionCount = model.QuizForm.QuestionAmount.HasValue ? model.QuizForm.QuestionAmount.Value : 0;
            // Questions are first cut to the first QuestionAmount by QuestionId; shuffling only
            // reorders that subset.
            model.QuestAns = ReaderRepository.QuestionAnswer(QuizId).OrderBy(p => p.QuestionId).Take(questionCount).ToList();
            // QuestionOrder true requests random order, built by repeatedly drawing from the
            // unpicked slots 0..n-1.
            if (model.QuizForm.QuestionOrder == true)
            {
                Random R = new Random();
                int n = model.QuestAns.Count;
                while (n > 0)
                {
                    n--;
                    // Example with three questions: n becomes 2, d is drawn from 0..2, that
                    // question is appended, and the last question moves into slot d so the picked
                    // one cannot be drawn again.
                    int d = R.Next(0, n + 1);
                    var ques = model.QuestAns[d];
                    model.QuestAns[d] = model.QuestAns[n];
                    model.RandomQuestAns.Add(ques);
                }

                model.QuestAns = model.RandomQuestAns.ToList();
            }
        }

        [HttpPost]
        public ActionResult ResultPage(ReaderModel model, int QuizId = 0)
        {
            var useResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0)
                return useResult;

            // Reads the answers saved by the exam POST, in the same QuestionAnswerInfoId order.
            model.QuestAns = ReaderRepository.ResultQuestionAnswers(QuizId, accessAccount.CurrentUserId).OrderBy(p => p.QuestionAnswerInfoId).ToList();
            // A null IsCorrectAnswer counts with the wrong answers, so unanswered questions appear
            // in the wrong list.
            model.QuestAnsData = model.QuestAns.Where(WrongAns => WrongAns.IsCorrectAnswer == false || WrongAns.IsCorrectAnswer == null).OrderBy(p => p.QuestionAnswerInfoId).ToList();

            if (model.QuestAnsData != null)
            {
                // Correct count is the total minus wrong or unanswered, e.g. 10 saved rows with 3
                // wrong give 7.
                model.CorrectAnswersCount = model.QuestAns.Count - model.QuestAnsData.Count;
            }

            // LoadQuizDetails must precede LoadIndex, which reads model.QuizForm.QuizTitle for the
            // menu.
            LoadQuizDetails(model, QuizId);
            LoadIndex(model);

            ViewBag.IsPublisher = true;
            // ClassId comes from the posted model; 0 leaves ViewBag.ClassId unset.
            if (model.ClassId != 0)
            {
                ViewBag.ClassId = model.ClassId;
            }

            var report = ReaderRepository.QuizReportList(QuizId, accessAccount.CurrentUserId).LastOrDefault();
            if (report == null) return RedirectToAction("ResultPage", "Reader", new { QuizId, ClassId = model.ClassId });
            model.QuizReportForm = new QuizReports();
            model.QuizReportForm.QuizStartTime = report.QuizStartTime;
            model.QuizReportForm.QuizEndTime = report.QuizEndTime;
            // The shown percentage is the PassedScore saved by the grading action, not recomputed
            // from the answers.
            model.Percentage = report.PassedScore.Value;
            model.QuestionCount = 1;
            model.IsWrongsList = true;
            return View(model);
        }

        private void LoadIndex(ReaderModel model)
        {
            string url = string.Empty;
            string Id = string.Empty;
            Int32 ClassIDD = 0;
            // ClassId is rendered to text and parsed back; a failed parse leaves ClassIDD at 0.
            Int32.TryParse(Convert.ToString(model.ClassId), out ClassIDD);
            // The repository fills the model's class, publisher and content collections and the Id
            // and url values through ref arguments, which then feed the dashboard menu.
            ReaderRepository.GetAllClass(accessAccount.CurrentUserId, ref model.ReaderClasses, ref model.ReaderPublisher, ref model.ReaderContents, ref Id, ref url, ClassIDD);
            SetMenuProperties("Dashboard", Id, url, model.QuizForm.QuizTitle);
        }
    }
}
