using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Program.Tests
{
    /// <summary>ZalleLor's reader pages (jobs 22 to 27), signed in as a reader of the served site; the classes, contents and quizzes are built through the publisher pages.</summary>
    public partial class ZalleLorTests
    {
        static string Unique(string name) { return name + Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>A published class of the signed-in publisher (a price makes it profitable); its id.</summary>
        static int NewReaderClass(Browser b, string name, bool isPublic, decimal price, params int[] contents)
        {
            var fields = new System.Collections.Generic.List<string> { "ClassModel.ClassId", "0", "ClassModel.ClassName", name, "ClassModel.ClassDescription", name + " class",
                "ClassModel.ClassType", isPublic ? "true" : "false", "ClassModel.PublishedDate", "today", "btnSubmit", "publish" };
            if (price > 0) fields.AddRange(new[] { "ClassModel.IsProfitable", "true", "ClassModel.ProfitAmount", price.ToString(System.Globalization.CultureInfo.InvariantCulture) });
            foreach (int id in contents) { fields.Add("Assigned_ContentList.ContentId"); fields.Add(id.ToString()); }
            string page = b.PostText("/Publisher/BuildClass", fields.ToArray());
            Assert.Contains(name + " saved successfully.", page);
            return int.Parse(Value(page, "ClassModel.ClassId"));
        }

        /// <summary>A question of any type through the question page: type 1 answers[0] is correct and has an image, 4 pairs answers[2i] with answers[2i+1].</summary>
        static int NewTypedQuestion(Browser b, int quizId, int type, string text, params string[] answers)
        {
            var fields = new System.Collections.Generic.List<string> { "QuestionModel.Question.QuestionId", "0", "SelectedQuizId", quizId.ToString(),
                "QuestionModel.Question.QuestTypeId", type.ToString(), "QuestionModel.Question.QuestionDescription", text, "btnSubmit", "savequestion" };
            if (type == 1)
            {
                foreach (string a in answers) fields.AddRange(new[] { "multiple_Item.AnswerId", "0", "multiple_Item.AnswerValue", a });
                fields.AddRange(new[] { "multiple_Item.CorrectAnswer", answers[0] });
            }
            if (type == 2) fields.AddRange(new[] { "fillintheblank", answers[0] });
            if (type == 3) fields.AddRange(new[] { "trueoffalse_radio", answers[0] });
            if (type == 4)
                for (int i = 0; i < answers.Length; i += 2)
                    fields.AddRange(new[] { "matchthefollowing_A_valueId", "0", "matchthefollowing_A_value", answers[i],
                        // column B lists the matches in reverse order
                        "matchthefollowing_B_valueId", "0", "matchthefollowing_B_value", answers[answers.Length - 1 - i],
                        "MatchedAnswer_valueId", "0", "MatchedAnswer_Value", answers[i + 1] });
            var content = new System.Net.Http.MultipartFormDataContent();
            for (int i = 0; i < fields.Count; i += 2) content.Add(new System.Net.Http.StringContent(fields[i + 1]), fields[i]);
            var image = new System.Net.Http.ByteArrayContent(Png());
            image.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("image/png");
            if (type == 1) content.Add(image, "questionimages", "q.png");
            Location(b.Post("/Publisher/Question", content));
            return int.Parse(Regex.Match(b.GetText("/Publisher/ViewQuestions/" + quizId), "/Publisher/Question/(\\d+)\">" + Regex.Escape(text)).Groups[1].Value);
        }

        static string Subscribe(Browser reader, int readerId, int publisherId, int classId, bool isPublic)
        {
            return reader.PostText("/Reader/ClassSubscription?btnpage=1", "UserId", readerId.ToString(), "PublisheruserId", publisherId.ToString(), "Categrys", "", "PubNames", "",
                isPublic ? "Subscribeid" : "SendRequestid", classId.ToString(), "btnsubmit", isPublic ? "Subscribe" : "Send Request");
        }

        /// <summary>A publisher with a published quiz of the given questions in a content of a public class, and a reader subscribed to it.</summary>
        class QuizSetup
        {
            public Browser Publisher = new Browser(), Reader = new Browser();
            public int QuizId, ClassId, ContentId, ReaderId;
            public int[] Questions;
        }

        static QuizSetup NewQuizSetup(string quizFields, Func<Browser, int, int[]> questions, string pages = "<p>Read me</p>")
        {
            var s = new QuizSetup();
            int publisherId = Register(s.Publisher, NewEmail(), "secret1");
            string to = Location(PostRaw(s.Publisher, "/Publisher/BuildQuiz", quizFields + "&btnsubmit=Publish"));
            s.QuizId = int.Parse(Regex.Match(to, @"QuizId=(\d+)").Groups[1].Value);
            s.Questions = questions(s.Publisher, s.QuizId);
            s.ContentId = NewContent(s.Publisher, Unique("Lesson "), NewCategory(s.Publisher, Unique("Cat")), s.QuizId, pages);
            s.ClassId = NewReaderClass(s.Publisher, Unique("Quiz class "), true, 0, s.ContentId);
            s.ReaderId = Register(s.Reader, NewEmail(), "secret1");
            Assert.Contains("You have Subscribed Successfully.", Subscribe(s.Reader, s.ReaderId, publisherId, s.ClassId, true));
            return s;
        }

        /// <summary>The value of a multiple choice answer (a radio button) on the exam page.</summary>
        static string RadioOf(string page, string text) { return Regex.Match(page, "value=\"(\\d+)\" /> " + Regex.Escape(text) + "</label>").Groups[1].Value; }

        /// <summary>The value of a matching choice (an option) on the exam page.</summary>
        static string ChoiceOf(string page, string text) { return Regex.Match(page, "<option value=\"(\\d+)\">" + Regex.Escape(text) + "</option>").Groups[1].Value; }

        [Fact]
        public void Job22_BrowseSearchSubscribeAndRequest()
        {
            Browser publisher = new Browser();
            int publisherId = Register(publisher, NewEmail(), "secret1");
            string word = Unique("Geo");
            int category = NewCategory(publisher, Unique("Cat"));
            int open = NewReaderClass(publisher, word + " open", true, 0, NewContent(publisher, Unique("Lesson "), category, 0, "<p>x</p>"));
            int closed = NewReaderClass(publisher, word + " closed", false, 0);
            Browser reader = new Browser();
            int readerId = Register(reader, NewEmail(), "secret1");

            string page = reader.GetText("/Reader/ClassSubscription/" + readerId + "?PublisherUserid=" + publisherId);
            Assert.Contains("href=\"/Reader/ClassSubscription/" + readerId + "?PublisherUserid=" + publisherId + "\">Ann Lee</a>", page);
            Assert.Contains("name=\"Subscribeid\" value=\"" + open + "\"", page);
            Assert.Contains("name=\"SendRequestid\" value=\"" + closed + "\"", page);

            page = reader.PostText("/Reader/ClassSubscription", "UserId", readerId.ToString(), "PublisheruserId", "0", "keyword", word, "Categrys", "", "PubNames", "", "btnsubmit", "Search");
            Assert.Contains("Search result(s) found (2)", page);
            page = reader.PostText("/Reader/ClassSubscription", "UserId", readerId.ToString(), "PublisheruserId", "0", "keyword", word, "Categrys", "", "PubNames", publisherId.ToString(),
                "SelectClassType", "Private", "btnsubmit", "Search");
            Assert.Contains("Search result(s) found (1)", page);
            Assert.Contains(word + " closed", page);
            Assert.DoesNotContain(word + " open", page);
            page = reader.PostText("/Reader/ClassSubscription", "UserId", readerId.ToString(), "PublisheruserId", "0", "keyword", "", "Categrys", category.ToString(), "PubNames", "",
                "btnsubmit", "Search");
            Assert.Contains("Search result(s) found (1)", page);
            Assert.Contains("name=\"Subscribeid\" value=\"" + open + "\"", page);

            page = Subscribe(reader, readerId, publisherId, open, true);
            Assert.Contains("You have Subscribed Successfully.", page);
            page = Subscribe(reader, readerId, publisherId, closed, false);
            Assert.Contains("Request Sent Successfully.", page);
            page = reader.GetText("/Reader/ClassSubscription/" + readerId + "?PublisherUserid=" + publisherId);
            Assert.Contains("<td>" + word + " open</td><td>" + word + " open class</td><td>Public</td><td>1</td>", page);
            Assert.Contains("<span class=\"state\">Subscribed</span>", page);
            Assert.Contains("<span class=\"state\">Requested</span>", page);
            Assert.Contains(">" + word + " open</a>", reader.GetText("/Reader/Dashboard"));
            Assert.DoesNotContain(">" + word + " closed</a>", reader.GetText("/Reader/Dashboard"));
            // the publisher accepts the request: the private class joins the reader's classes
            string request = Regex.Match(publisher.GetText("/Publisher/Dashboard"), "/Publisher/Dashboard/(\\d+)\">\\s*<span class=\"request\">[^<]* asks for " + word + " closed").Groups[1].Value;
            publisher.PostText("/Publisher/Dashboard/" + request, "btnSubmit", "Accept", "Dates", "");
            Assert.Contains(">" + word + " closed</a>", reader.GetText("/Reader/Dashboard"));
        }

        [Fact]
        public void Job22_ClassSavedAgainStaysOnItsReadersDashboards()
        {
            Browser publisher = new Browser(), student = new Browser(), reader = new Browser();
            int publisherId = Register(publisher, NewEmail(), "secret1");
            string studentEmail = NewEmail();
            int studentId = Register(student, studentEmail, "secret1"), readerId = Register(reader, NewEmail(), "secret1");
            publisher.PostText("/Publisher/Student", "User.Email", studentEmail, "RefUser.RoleId", "3", "btnSubmit", "saveaddeduser");
            string name = Unique("Kept ");
            int classId = NewClass(publisher, name, true, "publish", new int[0], new[] { studentId });
            Subscribe(reader, readerId, publisherId, classId, true);
            // saved again as its form shows it: the student and the reader ticked
            var ticked = Regex.Matches(publisher.GetText("/Publisher/BuildClass/" + classId), "name=\"Assigned_StudentList.UserId\" value=\"(\\d+)\" checked")
                .Cast<Match>().SelectMany(m => new[] { "Assigned_StudentList.UserId", m.Groups[1].Value });
            Assert.Contains(name + " saved successfully.", publisher.PostText("/Publisher/BuildClass", new[] { "ClassModel.ClassId", classId.ToString(), "ClassModel.ClassName", name,
                "ClassModel.ClassType", "true", "ClassModel.PublishedDate", "today", "btnSubmit", "publish" }.Concat(ticked).ToArray()));
            Assert.Contains(">" + name + "</a>", reader.GetText("/Reader/Dashboard"));
            Assert.Contains(">" + name + "</a>", student.GetText("/Reader/Dashboard"));
        }

        [Fact]
        public void Job23_DashboardClassesContentsAndPaymentState()
        {
            Browser publisher = new Browser();
            int publisherId = Register(publisher, NewEmail(), "secret1");
            int category = NewCategory(publisher, Unique("Cat"));
            string paidTitle = Unique("Paid lesson "), freeTitle = Unique("Free lesson ");
            int paidContent = NewContent(publisher, paidTitle, category, 0, "<p>x</p>"), freeContent = NewContent(publisher, freeTitle, category, 0, "<p>y</p>");
            int paid = NewReaderClass(publisher, Unique("Paid "), true, 25, paidContent), free = NewReaderClass(publisher, Unique("Free "), true, 0, freeContent);
            string other = Unique("Other ");
            NewReaderClass(publisher, other, true, 0);
            Browser reader = new Browser();
            int readerId = Register(reader, NewEmail(), "secret1");
            Subscribe(reader, readerId, publisherId, paid, true);
            Subscribe(reader, readerId, publisherId, free, true);

            string page = reader.GetText("/Reader/Dashboard");
            Assert.Contains("href=\"/Reader/Dashboard/" + paid + "\"", page);
            Assert.Contains("href=\"/Reader/Dashboard/" + free + "\"", page);
            Assert.Contains("href=\"/Reader/Preview?ContentId=" + paidContent + "&amp;ClassId=" + paid + "\">" + paidTitle + "</a>", page);
            Assert.Contains(freeTitle, page);
            Assert.DoesNotContain(other, page);

            page = reader.GetText("/Reader/Dashboard/" + paid);
            Assert.Contains("<span id=\"payment\">Not paid</span> <a id=\"paylink\" href=\"/Reader/ClassPayment?ClassId=" + paid + "\">", page);
            Assert.DoesNotContain(freeTitle, page);
            page = reader.GetText("/Reader/Dashboard/" + free);
            Assert.Contains("<span id=\"payment\">Free</span>", page);
            Assert.DoesNotContain(paidTitle, page);

            Assert.Contains("href=\"/Reader/Preview?ContentId=" + paidContent + "&amp;ClassId=0\">" + paidTitle + "</a>",
                reader.PostText("/Reader/Dashboard/" + free, "keyword", paidTitle, "Categrys", "", "PubNames", "", "btnSubmit", "Search"));
            Assert.Contains("Please enter keyword to search.", reader.PostText("/Reader/Dashboard/" + free, "keyword", "", "Categrys", "", "PubNames", "", "btnSubmit", "Search"));
            page = reader.PostText("/Reader/Dashboard/" + free, "keyword", other, "Categrys", "", "PubNames", "", "btnSubmit", "Search");
            Assert.Contains("Search keyword found (1) results", page);
            Assert.Contains("name=\"Subscribeid\" value=\"", page);
            Assert.Contains("You have Subscribed Successfully.", reader.PostText("/Reader/Dashboard/" + free, "keyword", other, "Categrys", "", "PubNames", "",
                "Subscribeid", Value(page, "Subscribeid"), "btnSubmit", "Subscribe"));
            Assert.Contains(">" + other + "</a>", reader.GetText("/Reader/Dashboard"));
        }

        [Fact]
        public void Job24_ContentReadPageByPageWithQuizOnLastPage()
        {
            QuizSetup s = NewQuizSetup(Quiz(Unique("Pages quiz ")), (b, quiz) => new[] { NewQuestion(b, quiz, "Two plus two?", "4") },
                "<p>Page one</p><div style=\"page-break-after: always\"><span style=\"display: none;\">&nbsp;</span></div><p>Page two</p>");
            string page = s.Reader.GetText("/Reader/Preview?ContentId=" + s.ContentId + "&ClassId=" + s.ClassId);
            Assert.Contains("<p>Page one</p>", page);
            Assert.DoesNotContain("Page two", page);
            Assert.Contains("href=\"/Reader/Preview?page=2&amp;ContentId=" + s.ContentId + "&amp;ClassId=" + s.ClassId + "\"", page);
            Assert.DoesNotContain("/Reader/ExamQuestions", page);

            page = s.Reader.GetText("/Reader/Preview?page=2&ContentId=" + s.ContentId + "&ClassId=" + s.ClassId);
            Assert.Contains("<div id=\"page\"><p>Page two</p></div>", page);
            Assert.Contains("Quiz: 1 question(s). <a href=\"/Reader/ExamQuestions?QuizId=" + s.QuizId + "&amp;ClassId=" + s.ClassId + "\">", page);
        }

        [Fact]
        public void Job25_TimedQuizOfFourTypesGradedWithinAttemptLimit()
        {
            string fields = Quiz(Unique("Four types ")).Replace("QuestionAmount=2", "QuestionAmount=4").Replace("RadioExamTimed=No", "RadioExamTimed=Yes") + "&QuizForm.TimeAllowed=5";
            QuizSetup s = NewQuizSetup(fields, (b, quiz) => new[] {
                NewTypedQuestion(b, quiz, 1, "Capital of France?", "Paris", "Rome"),
                NewTypedQuestion(b, quiz, 2, "Two plus two?", "4"),
                NewTypedQuestion(b, quiz, 3, "The sky is blue", "True"),
                NewTypedQuestion(b, quiz, 4, "Match the capitals", "France", "Paris", "Italy", "Rome") });
            string exam = "/Reader/ExamQuestions?QuizId=" + s.QuizId + "&ClassId=" + s.ClassId;

            string page = s.Reader.GetText(exam);
            Assert.Contains("Attempt <span id=\"attempt\">1/2</span>", page);
            Assert.Contains("location.href = '/Reader/QuizTimeOut?QuizId=" + s.QuizId + "&ClassId=" + s.ClassId + "'; }, 300000);", page);
            string image = Regex.Match(page, "<img src=\"(/QuestionImages/[^\"]+\\.png)\" alt=\"q.png\" />").Groups[1].Value;
            Assert.Equal(Png(), s.Reader.Get(image).Content.ReadAsByteArrayAsync().Result);
            string q = s.QuizId.ToString(), c = s.ClassId.ToString();
            string to = Location(s.Reader.Post("/Reader/ExamQuestions", "QuizId", q, "ClassId", c, s.Questions[0].ToString(), RadioOf(page, "Paris"),
                s.Questions[1].ToString(), " 4 ", s.Questions[2].ToString(), "True",
                s.Questions[3].ToString(), ChoiceOf(page, "Paris"), s.Questions[3].ToString(), ChoiceOf(page, "Rome"), "btnSubmit", "Finish"));
            Assert.EndsWith("/Reader/ResultPage?QuizId=" + q + "&ClassId=" + c, to);
            page = s.Reader.GetText("/Reader/ResultPage?QuizId=" + q + "&ClassId=" + c);
            Assert.Contains("<span id=\"score\">100 %</span>", page);
            Assert.Contains("<span id=\"result\">Pass</span>", page);

            page = s.Reader.GetText(exam);
            Assert.Contains("Attempt <span id=\"attempt\">2/2</span>", page);
            Location(s.Reader.Post("/Reader/ExamQuestions", "QuizId", q, "ClassId", c, s.Questions[0].ToString(), RadioOf(page, "Rome"),
                s.Questions[1].ToString(), "5", s.Questions[2].ToString(), "False",
                s.Questions[3].ToString(), ChoiceOf(page, "Rome"), s.Questions[3].ToString(), ChoiceOf(page, "Paris"), "btnSubmit", "Finish"));
            page = s.Reader.GetText("/Reader/ResultPage?QuizId=" + q + "&ClassId=" + c);
            Assert.Contains("<span id=\"score\">0 %</span>", page);
            Assert.Contains("<span id=\"result\">Fail</span>", page);
            Assert.Contains("<td>Match the capitals</td><td>Rome, Paris</td><td>Paris, Rome</td>", s.Reader.PostText("/Reader/ResultPage", "QuizId", q, "ClassId", c));

            page = s.Reader.GetText(exam);
            Assert.Contains("You have used all 2 attempt(s) of this quiz.", page);
            Assert.DoesNotContain("value=\"Finish\"", page);
            Assert.Contains("<p id=\"timeout\">Your time is over: the 5 minute(s)", s.Reader.GetText("/Reader/QuizTimeOut?QuizId=" + q + "&ClassId=" + c));
        }

        [Fact]
        public void Job26_ResultPageShowsWrongAnswers()
        {
            QuizSetup s = NewQuizSetup(Quiz(Unique("Result quiz ")), (b, quiz) => new[] { NewQuestion(b, quiz, "Two plus two?", "4"), NewQuestion(b, quiz, "Capital of Italy?", "Rome") });
            string q = s.QuizId.ToString(), c = s.ClassId.ToString();
            s.Reader.GetText("/Reader/ExamQuestions?QuizId=" + q + "&ClassId=" + c);
            Location(s.Reader.Post("/Reader/ExamQuestions", "QuizId", q, "ClassId", c, s.Questions[0].ToString(), "4", s.Questions[1].ToString(), "Paris", "btnSubmit", "Finish"));

            string page = s.Reader.GetText("/Reader/ResultPage?QuizId=" + q + "&ClassId=" + c);
            Assert.Contains("<span id=\"score\">50 %</span>", page);
            Assert.Contains("<span id=\"result\">Pass</span>", page);
            Assert.Contains("<p>Good</p>", page);
            page = s.Reader.PostText("/Reader/ResultPage", "QuizId", q, "ClassId", c);
            Assert.Contains("Correct answers: <span id=\"correctcount\">1</span> of 2", page);
            Assert.Contains("<tr class=\"wrong\"><td>Capital of Italy?</td><td>Paris</td><td>Rome</td></tr>", page);
            Assert.DoesNotContain("<td>Two plus two?</td>", page);
        }

        [Fact]
        public void Job27_PayForProfitableClassSeenPaidOnDashboard()
        {
            Browser publisher = new Browser();
            int publisherId = Register(publisher, NewEmail(), "secret1");
            string name = Unique("Priced ");
            int classId = NewReaderClass(publisher, name, true, 25);
            Browser reader = new Browser();
            int readerId = Register(reader, NewEmail(), "secret1");
            Subscribe(reader, readerId, publisherId, classId, true);

            string page = reader.GetText("/Reader/ClassPayment?ClassId=" + classId);
            Assert.Contains("<span id=\"classname\">" + name + "</span>: price <span id=\"price\">25", page);
            string year = (DateTime.Today.Year + 1).ToString();
            page = reader.PostText("/Reader/ClassPayment", "ClassPay.ClassId", classId.ToString(), "ClassPay.CreditCardHolderName", "Ann Lee",
                "ClassPay.CreditCardNumber", "411111111111111", "ClassPay.CVVNumber", "123", "Months", "12", "Years", year);
            Assert.Contains("*Credit Card Number must be 16 digits.", page);
            Assert.Contains("<span id=\"payment\">Not paid</span>", reader.GetText("/Reader/Dashboard/" + classId));

            string to = Location(reader.Post("/Reader/ClassPayment", "ClassPay.ClassId", classId.ToString(), "ClassPay.CreditCardHolderName", "Ann Lee",
                "ClassPay.CreditCardNumber", "4111111111111111", "ClassPay.CVVNumber", "123", "Months", "12", "Years", year));
            Assert.EndsWith("/Reader/Dashboard/" + classId, to);
            page = reader.GetText("/Reader/Dashboard/" + classId);
            Assert.Contains("Your Payment has been done successfully. You have been subscribed to " + name, page);
            Assert.Contains("<span id=\"payment\">Paid</span>", page);
        }
    }
}
