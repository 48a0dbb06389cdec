/*
 * Drives the reader side of the served site end to end over HTTP and checks the returned HTML and
 * redirects. Each test first builds what it needs through the publisher pages: categories,
 * contents, classes and quizzes. It then registers a reader on its own client and exercises
 * browsing, searching, subscribing, reading, taking quizzes and paying. The helpers share no state
 * beyond the site itself. Names get a random suffix so that searches and page assertions only
 * match what the current test created.
 */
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
        /// <summary>
        /// Appends the first 8 hex digits of a new GUID, so "Geo" becomes something like "Geo"
        /// followed by 8 characters, and repeated runs don't collide in searches.
        /// </summary>
        static string Unique(string name) { return name + Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>A published class of the signed-in publisher (a price makes it profitable); its id.</summary>
        static int NewReaderClass(SiteClient b, string name, bool isPublic, decimal price, params int[] contents)
        {
            // Posts ClassId=0 with the publish button, and reads the class's id back from the
            // ClassModel.ClassId field of the returned page.
            var fields = new System.Collections.Generic.List<string> { "ClassModel.ClassId=0", "ClassModel.ClassName=" + name, "ClassModel.ClassDescription=" + name + " class",
                "ClassModel.ClassType=" + (isPublic ? "true" : "false"), "ClassModel.PublishedDate=today", "btnSubmit=publish" };
            // A price of zero or less sends no profit fields at all. The invariant culture writes
            // 25.5 as "25.5" whatever the machine's culture.
            if (price > 0) fields.AddRange(new[] { "ClassModel.IsProfitable=true", "ClassModel.ProfitAmount=" + price.ToString(System.Globalization.CultureInfo.InvariantCulture) });
            // Each content id becomes its own repeated field, so a class can be created with no
            // contents (an empty params array) or with several.
            foreach (int id in contents) fields.Add("Assigned_ContentList.ContentId=" + id);
            string page = b.Send("/Publisher/BuildClass", fields.ToArray()).Html;
            Assert.Contains(name + " saved successfully.", page);
            return int.Parse(Value(page, "ClassModel.ClassId"));
        }

        /// <summary>A question of any type through the question page: type 1 answers[0] is correct and has an image, 4 pairs answers[2i] with answers[2i+1].</summary>
        static int NewTypedQuestion(SiteClient b, int quizId, int type, string text, params string[] answers)
        {
            // Unlike NewReaderClass, the fields are a flat list of alternating names and values,
            // which the loop below turns into form parts two at a time.
            var fields = new System.Collections.Generic.List<string> { "QuestionModel.Question.QuestionId", "0", "SelectedQuizId", quizId.ToString(),
                "QuestionModel.Question.QuestTypeId", type.ToString(), "QuestionModel.Question.QuestionDescription", text, "btnSubmit", "savequestion" };
            if (type == 1)
            {
                // Type 1 needs at least one answer, since answers[0] is read below; an empty array
                // throws IndexOutOfRangeException.
                foreach (string a in answers) fields.AddRange(new[] { "multiple_Item.AnswerId", "0", "multiple_Item.AnswerValue", a });
                fields.AddRange(new[] { "multiple_Item.CorrectAnswer", answers[0] });
            }
            if (type == 2) fields.AddRange(new[] { "fillintheblank", answers[0] });
            if (type == 3) fields.AddRange(new[] { "trueoffalse_radio", answers[0] });
            // Type 4 needs an even number of answers, or answers[i + 1] runs past the end. With
            // France, Paris, Italy, Rome: row 0 gets A=France, B=Rome, match=Paris, and row 2 gets
            // A=Italy, B=Paris, match=Rome.
            if (type == 4)
                for (int i = 0; i < answers.Length; i += 2)
                    fields.AddRange(new[] { "matchthefollowing_A_valueId", "0", "matchthefollowing_A_value", answers[i],
                        // column B lists the matches in reverse order
                        "matchthefollowing_B_valueId", "0", "matchthefollowing_B_value", answers[answers.Length - 1 - i],
                        "MatchedAnswer_valueId", "0", "MatchedAnswer_Value", answers[i + 1] });
            // The form is sent as multipart so the type 1 image can travel with the fields.
            var content = new System.Net.Http.MultipartFormDataContent();
            for (int i = 0; i < fields.Count; i += 2) content.Add(new System.Net.Http.StringContent(fields[i + 1]), fields[i]);
            var image = new System.Net.Http.ByteArrayContent(SiteClient.Png(1, 1));
            image.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("image/png");
            // The image part is built for every type but attached only to type 1 questions.
            if (type == 1) content.Add(image, "questionimages", "q.png");
            Location(b.Send("/Publisher/Question", content));
            // The new question's id is read from the first link on the quiz's question list whose
            // text follows it. If the text is missing, the group is empty and int.Parse throws
            // FormatException; with duplicate texts, the first link wins.
            return int.Parse(Regex.Match(b.Get("/Publisher/ViewQuestions/" + quizId).Html, "/Publisher/Question/(\\d+)\">" + Regex.Escape(text)).Groups[1].Value);
        }

        /// <summary>
        /// Public classes are joined with the Subscribeid field and the Subscribe button; private
        /// ones send a request through SendRequestid and Send Request. The page HTML is returned so
        /// callers can check the message.
        /// </summary>
        static string Subscribe(SiteClient reader, int readerId, int publisherId, int classId, bool isPublic)
        {
            return reader.Send("/Reader/ClassSubscription?btnpage=1", "UserId=" + readerId, "PublisheruserId=" + publisherId, "Categrys=", "PubNames=",
                (isPublic ? "Subscribeid" : "SendRequestid") + "=" + classId, "btnsubmit=" + (isPublic ? "Subscribe" : "Send Request")).Html;
        }

        /// <summary>A publisher with a published quiz of the given questions in a content of a public class, and a reader subscribed to it.</summary>
        class QuizSetup
        {
            /// <summary>
            /// Each role has its own client, so the publisher and the reader register and act apart
            /// from each other.
            /// </summary>
            public SiteClient Publisher = new SiteClient(Site), Reader = new SiteClient(Site);
            public int QuizId, ClassId, ContentId, ReaderId;
            public int[] Questions;
        }

        /// <summary>
        /// The steps run in dependency order: the quiz must exist before questions can be added to
        /// it, the content links the quiz, the public class holds the content, and only then does
        /// the reader subscribe.
        /// </summary>
        static QuizSetup NewQuizSetup(string quizFields, Func<SiteClient, int, int[]> questions, string pages = "<p>Read me</p>")
        {
            var s = new QuizSetup();
            int publisherId = Register(s.Publisher, NewEmail(), "secret1");
            // The quiz id comes from the redirect target. Groups[1].Value is empty when there is
            // no QuizId, and int.Parse then throws.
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
            SiteClient publisher = new SiteClient(Site);
            int publisherId = Register(publisher, NewEmail(), "secret1");
            string word = Unique("Geo");
            int category = NewCategory(publisher, Unique("Cat"));
            int open = NewReaderClass(publisher, word + " open", true, 0, NewContent(publisher, Unique("Lesson "), category, 0, "<p>x</p>"));
            int closed = NewReaderClass(publisher, word + " closed", false, 0);
            SiteClient reader = new SiteClient(Site);
            int readerId = Register(reader, NewEmail(), "secret1");

            string page = reader.Get("/Reader/ClassSubscription/" + readerId + "?PublisherUserid=" + publisherId).Html;
            Assert.Contains("href=\"/Reader/ClassSubscription/" + readerId + "?PublisherUserid=" + publisherId + "\">Ann Lee</a>", page);
            // The open class is offered for direct subscription and the private one only by
            // request.
            Assert.Contains("name=\"Subscribeid\" value=\"" + open + "\"", page);
            Assert.Contains("name=\"SendRequestid\" value=\"" + closed + "\"", page);

            // PublisheruserId=0 searches beyond the one publisher. Both classes start with the
            // same unique word, so the keyword finds exactly 2.
            page = reader.Send("/Reader/ClassSubscription", "UserId=" + readerId, "PublisheruserId=0", "keyword=" + word, "Categrys=", "PubNames=", "btnsubmit=Search").Html;
            Assert.Contains("Search result(s) found (2)", page);
            // Narrowing by publisher and by the Private class type leaves only the closed class.
            page = reader.Send("/Reader/ClassSubscription", "UserId=" + readerId, "PublisheruserId=0", "keyword=" + word, "Categrys=", "PubNames=" + publisherId,
                "SelectClassType=Private", "btnsubmit=Search").Html;
            Assert.Contains("Search result(s) found (1)", page);
            Assert.Contains(word + " closed", page);
            Assert.DoesNotContain(word + " open", page);
            // The category belongs to the open class's content. The closed class has no contents,
            // so a category search finds only the open class.
            page = reader.Send("/Reader/ClassSubscription", "UserId=" + readerId, "PublisheruserId=0", "keyword=", "Categrys=" + category, "PubNames=",
                "btnsubmit=Search").Html;
            Assert.Contains("Search result(s) found (1)", page);
            Assert.Contains("name=\"Subscribeid\" value=\"" + open + "\"", page);

            page = Subscribe(reader, readerId, publisherId, open, true);
            Assert.Contains("You have Subscribed Successfully.", page);
            page = Subscribe(reader, readerId, publisherId, closed, false);
            Assert.Contains("Request Sent Successfully.", page);
            page = reader.Get("/Reader/ClassSubscription/" + readerId + "?PublisherUserid=" + publisherId).Html;
            // After subscribing, the open class's row shows its name, description and Public type.
            Assert.Contains("<td>" + word + " open</td><td>" + word + " open class</td><td>Public</td><td>1</td>", page);
            Assert.Contains("<span class=\"state\">Subscribed</span>", page);
            Assert.Contains("<span class=\"state\">Requested</span>", page);
            Assert.Contains(">" + word + " open</a>", reader.Get("/Reader/Dashboard").Html);
            // A pending request must not place the private class on the reader's dashboard.
            Assert.DoesNotContain(">" + word + " closed</a>", reader.Get("/Reader/Dashboard").Html);
            // the publisher accepts the request: the private class joins the reader's classes
            string request = Regex.Match(publisher.Get("/Publisher/Dashboard").Html, "/Publisher/Dashboard/(\\d+)\">\\s*<span class=\"request\">[^<]* asks for " + word + " closed").Groups[1].Value;
            publisher.Send("/Publisher/Dashboard/" + request, "btnSubmit=Accept", "Dates=");
            Assert.Contains(">" + word + " closed</a>", reader.Get("/Reader/Dashboard").Html);
        }

        [Fact]
        public void Job22_ClassSavedAgainStaysOnItsReadersDashboards()
        {
            // Three separate clients: the publisher, a student added by the publisher, and a
            // reader who subscribes on their own.
            SiteClient publisher = new SiteClient(Site), student = new SiteClient(Site), reader = new SiteClient(Site);
            int publisherId = Register(publisher, NewEmail(), "secret1");
            string studentEmail = NewEmail();
            int studentId = Register(student, studentEmail, "secret1"), readerId = Register(reader, NewEmail(), "secret1");
            // Adds the registered student to the publisher by email, so that NewClass can assign
            // them by id.
            publisher.Send("/Publisher/Student", "User.Email=" + studentEmail, "RefUser.RoleId=3", "btnSubmit=saveaddeduser");
            string name = Unique("Kept ");
            int classId = NewClass(publisher, name, true, "publish", new int[0], new[] { studentId });
            Subscribe(reader, readerId, publisherId, classId, true);
            // saved again as its form shows it: the student and the reader ticked
            var ticked = Regex.Matches(publisher.Get("/Publisher/BuildClass/" + classId).Html, "name=\"Assigned_StudentList.UserId\" value=\"(\\d+)\" checked")
                .Cast<Match>().Select(m => "Assigned_StudentList.UserId=" + m.Groups[1].Value);
            // The class is saved again with only the students the form shows ticked. Both the
            // assigned student and the subscribed reader must keep the class on their dashboards
            // afterwards.
            Assert.Contains(name + " saved successfully.", publisher.Send("/Publisher/BuildClass", new[] { "ClassModel.ClassId=" + classId, "ClassModel.ClassName=" + name,
                "ClassModel.ClassType=true", "ClassModel.PublishedDate=today", "btnSubmit=publish" }.Concat(ticked).ToArray()).Html);
            Assert.Contains(">" + name + "</a>", reader.Get("/Reader/Dashboard").Html);
            Assert.Contains(">" + name + "</a>", student.Get("/Reader/Dashboard").Html);
        }

        [Fact]
        public void Job23_DashboardClassesContentsAndPaymentState()
        {
            SiteClient publisher = new SiteClient(Site);
            int publisherId = Register(publisher, NewEmail(), "secret1");
            int category = NewCategory(publisher, Unique("Cat"));
            string paidTitle = Unique("Paid lesson "), freeTitle = Unique("Free lesson ");
            int paidContent = NewContent(publisher, paidTitle, category, 0, "<p>x</p>"), freeContent = NewContent(publisher, freeTitle, category, 0, "<p>y</p>");
            // Only the paid class gets a price (25), which makes it profitable; the free class has
            // a price of 0.
            int paid = NewReaderClass(publisher, Unique("Paid "), true, 25, paidContent), free = NewReaderClass(publisher, Unique("Free "), true, 0, freeContent);
            string other = Unique("Other ");
            // A third class the reader never joins, used to show that the dashboard lists only
            // subscribed classes.
            NewReaderClass(publisher, other, true, 0);
            SiteClient reader = new SiteClient(Site);
            int readerId = Register(reader, NewEmail(), "secret1");
            Subscribe(reader, readerId, publisherId, paid, true);
            Subscribe(reader, readerId, publisherId, free, true);

            string page = reader.Get("/Reader/Dashboard").Html;
            Assert.Contains("href=\"/Reader/Dashboard/" + paid + "\"", page);
            Assert.Contains("href=\"/Reader/Dashboard/" + free + "\"", page);
            // In the HTML the query separator appears as &amp;, so the assertion spells it that
            // way.
            Assert.Contains("href=\"/Reader/Preview?ContentId=" + paidContent + "&amp;ClassId=" + paid + "\">" + paidTitle + "</a>", page);
            Assert.Contains(freeTitle, page);
            Assert.DoesNotContain(other, page);

            // A single class's page shows only that class's contents and its payment state: Not
            // paid with a pay link for the priced class, Free for the other.
            page = reader.Get("/Reader/Dashboard/" + paid).Html;
            Assert.Contains("<span id=\"payment\">Not paid</span> <a id=\"paylink\" href=\"/Reader/ClassPayment?ClassId=" + paid + "\">", page);
            Assert.DoesNotContain(freeTitle, page);
            page = reader.Get("/Reader/Dashboard/" + free).Html;
            Assert.Contains("<span id=\"payment\">Free</span>", page);
            Assert.DoesNotContain(paidTitle, page);

            // A search from a class page finds contents across classes, and its result links carry
            // ClassId=0 instead of a class.
            Assert.Contains("href=\"/Reader/Preview?ContentId=" + paidContent + "&amp;ClassId=0\">" + paidTitle + "</a>",
                reader.Send("/Reader/Dashboard/" + free, "keyword=" + paidTitle, "Categrys=", "PubNames=", "btnSubmit=Search").Html);
            // An empty keyword is rejected with a message instead of listing everything.
            Assert.Contains("Please enter keyword to search.", reader.Send("/Reader/Dashboard/" + free, "keyword=", "Categrys=", "PubNames=", "btnSubmit=Search").Html);
            page = reader.Send("/Reader/Dashboard/" + free, "keyword=" + other, "Categrys=", "PubNames=", "btnSubmit=Search").Html;
            Assert.Contains("Search keyword found (1) results", page);
            Assert.Contains("name=\"Subscribeid\" value=\"", page);
            // The class id to subscribe to is taken from the search result's Subscribeid field,
            // and the subscription is posted back through the same dashboard page.
            Assert.Contains("You have Subscribed Successfully.", reader.Send("/Reader/Dashboard/" + free, "keyword=" + other, "Categrys=", "PubNames=",
                "Subscribeid=" + Value(page, "Subscribeid"), "btnSubmit=Subscribe").Html);
            Assert.Contains(">" + other + "</a>", reader.Get("/Reader/Dashboard").Html);
        }

        [Fact]
        public void Job24_ContentReadPageByPageWithQuizOnLastPage()
        {
            // The page-break div splits the content into two pages, and the one-question quiz
            // should appear only on the last page.
            QuizSetup s = NewQuizSetup(Quiz(Unique("Pages quiz ")), (b, quiz) => new[] { NewQuestion(b, quiz, "Two plus two?", "4") },
                "<p>Page one</p><div style=\"page-break-after: always\"><span style=\"display: none;\">&nbsp;</span></div><p>Page two</p>");
            string page = s.Reader.Get("/Reader/Preview?ContentId=" + s.ContentId + "&ClassId=" + s.ClassId).Html;
            Assert.Contains("<p>Page one</p>", page);
            Assert.DoesNotContain("Page two", page);
            Assert.Contains("href=\"/Reader/Preview?page=2&amp;ContentId=" + s.ContentId + "&amp;ClassId=" + s.ClassId + "\"", page);
            // The first page must show the link to page 2 and no link to the exam.
            Assert.DoesNotContain("/Reader/ExamQuestions", page);

            page = s.Reader.Get("/Reader/Preview?page=2&ContentId=" + s.ContentId + "&ClassId=" + s.ClassId).Html;
            Assert.Contains("<div id=\"page\"><p>Page two</p></div>", page);
            Assert.Contains("Quiz: 1 question(s). <a href=\"/Reader/ExamQuestions?QuizId=" + s.QuizId + "&amp;ClassId=" + s.ClassId + "\">", page);
        }

        [Fact]
        public void Job25_TimedQuizOfFourTypesGradedWithinAttemptLimit()
        {
            // Quiz's field string must contain QuestionAmount=2 and RadioExamTimed=No, or these
            // replacements change nothing. The result asks for 4 questions, timed at 5 minutes.
            string fields = Quiz(Unique("Four types ")).Replace("QuestionAmount=2", "QuestionAmount=4").Replace("RadioExamTimed=No", "RadioExamTimed=Yes") + "&QuizForm.TimeAllowed=5";
            QuizSetup s = NewQuizSetup(fields, (b, quiz) => new[] {
                NewTypedQuestion(b, quiz, 1, "Capital of France?", "Paris", "Rome"),
                NewTypedQuestion(b, quiz, 2, "Two plus two?", "4"),
                NewTypedQuestion(b, quiz, 3, "The sky is blue", "True"),
                NewTypedQuestion(b, quiz, 4, "Match the capitals", "France", "Paris", "Italy", "Rome") });
            string exam = "/Reader/ExamQuestions?QuizId=" + s.QuizId + "&ClassId=" + s.ClassId;

            string page = s.Reader.Get(exam).Html;
            // The page shows 1/2, so this quiz allows two attempts.
            Assert.Contains("Attempt <span id=\"attempt\">1/2</span>", page);
            // The timer redirects after 5 minutes × 60 × 1000 = 300000 milliseconds.
            Assert.Contains("location.href = '/Reader/QuizTimeOut?QuizId=" + s.QuizId + "&ClassId=" + s.ClassId + "'; }, 300000);", page);
            string image = Regex.Match(page, "<img src=\"(/QuestionImages/[^\"]+\\.png)\" alt=\"q.png\" />").Groups[1].Value;
            // The image served for the type 1 question must match, byte for byte, the one-pixel
            // PNG uploaded in NewTypedQuestion.
            Assert.Equal(SiteClient.Png(1, 1), s.Reader.Get(image).Body);
            string q = s.QuizId.ToString(), c = s.ClassId.ToString();
            // The fill-in answer is sent as " 4 " with spaces and must still count as correct. The
            // two matching choices are posted under the same question id in row order: France's
            // row first, then Italy's.
            string to = Location(s.Reader.Send("/Reader/ExamQuestions", "QuizId=" + q, "ClassId=" + c, s.Questions[0] + "=" + RadioOf(page, "Paris"),
                s.Questions[1] + "= 4 ", s.Questions[2] + "=True",
                s.Questions[3] + "=" + ChoiceOf(page, "Paris"), s.Questions[3] + "=" + ChoiceOf(page, "Rome"), "btnSubmit=Finish"));
            Assert.EndsWith("/Reader/ResultPage?QuizId=" + q + "&ClassId=" + c, to);
            page = s.Reader.Get("/Reader/ResultPage?QuizId=" + q + "&ClassId=" + c).Html;
            Assert.Contains("<span id=\"score\">100 %</span>", page);
            Assert.Contains("<span id=\"result\">Pass</span>", page);

            page = s.Reader.Get(exam).Html;
            Assert.Contains("Attempt <span id=\"attempt\">2/2</span>", page);
            // The second attempt answers every question wrongly, including the matching question's
            // two choices swapped.
            Location(s.Reader.Send("/Reader/ExamQuestions", "QuizId=" + q, "ClassId=" + c, s.Questions[0] + "=" + RadioOf(page, "Rome"),
                s.Questions[1] + "=5", s.Questions[2] + "=False",
                s.Questions[3] + "=" + ChoiceOf(page, "Rome"), s.Questions[3] + "=" + ChoiceOf(page, "Paris"), "btnSubmit=Finish"));
            page = s.Reader.Get("/Reader/ResultPage?QuizId=" + q + "&ClassId=" + c).Html;
            Assert.Contains("<span id=\"score\">0 %</span>", page);
            Assert.Contains("<span id=\"result\">Fail</span>", page);
            // Posting to the result page lists each wrong answer with the reader's choice first
            // and the expected answer second.
            Assert.Contains("<td>Match the capitals</td><td>Rome, Paris</td><td>Paris, Rome</td>", s.Reader.Send("/Reader/ResultPage", "QuizId=" + q, "ClassId=" + c).Html);

            page = s.Reader.Get(exam).Html;
            // After both attempts are used, the exam page refuses a third attempt and shows no
            // Finish button.
            Assert.Contains("You have used all 2 attempt(s) of this quiz.", page);
            Assert.DoesNotContain("value=\"Finish\"", page);
            Assert.Contains("<p id=\"timeout\">Your time is over: the 5 minute(s)", s.Reader.Get("/Reader/QuizTimeOut?QuizId=" + q + "&ClassId=" + c).Html);
        }

        [Fact]
        public void Job26_ResultPageShowsWrongAnswers()
        {
            // The two questions are answered one right and one wrong below: 1 of 2 gives 50 %.
            QuizSetup s = NewQuizSetup(Quiz(Unique("Result quiz ")), (b, quiz) => new[] { NewQuestion(b, quiz, "Two plus two?", "4"), NewQuestion(b, quiz, "Capital of Italy?", "Rome") });
            string q = s.QuizId.ToString(), c = s.ClassId.ToString();
            // The exam page is fetched before posting the answers, as in the other quiz tests.
            s.Reader.Get("/Reader/ExamQuestions?QuizId=" + q + "&ClassId=" + c);
            Location(s.Reader.Send("/Reader/ExamQuestions", "QuizId=" + q, "ClassId=" + c, s.Questions[0] + "=4", s.Questions[1] + "=Paris", "btnSubmit=Finish"));

            string page = s.Reader.Get("/Reader/ResultPage?QuizId=" + q + "&ClassId=" + c).Html;
            Assert.Contains("<span id=\"score\">50 %</span>", page);
            // 50 % still counts as a pass for this quiz.
            Assert.Contains("<span id=\"result\">Pass</span>", page);
            Assert.Contains("<p>Good</p>", page);
            page = s.Reader.Send("/Reader/ResultPage", "QuizId=" + q, "ClassId=" + c).Html;
            Assert.Contains("Correct answers: <span id=\"correctcount\">1</span> of 2", page);
            Assert.Contains("<tr class=\"wrong\"><td>Capital of Italy?</td><td>Paris</td><td>Rome</td></tr>", page);
            // The details list only the wrong answers, so the correctly answered question has no
            // row.
            Assert.DoesNotContain("<td>Two plus two?</td>", page);
        }

        [Fact]
        public void Job27_PayForProfitableClassSeenPaidOnDashboard()
        {
            SiteClient publisher = new SiteClient(Site);
            int publisherId = Register(publisher, NewEmail(), "secret1");
            string name = Unique("Priced ");
            // A public class priced at 25 with no contents, subscribed to without payment.
            int classId = NewReaderClass(publisher, name, true, 25);
            SiteClient reader = new SiteClient(Site);
            int readerId = Register(reader, NewEmail(), "secret1");
            Subscribe(reader, readerId, publisherId, classId, true);

            string page = reader.Get("/Reader/ClassPayment?ClassId=" + classId).Html;
            Assert.Contains("<span id=\"classname\">" + name + "</span>: price <span id=\"price\">25", page);
            // The card expires next year, so the expiry date is always in the future.
            string year = (DateTime.Today.Year + 1).ToString();
            page = reader.Send("/Reader/ClassPayment", "ClassPay.ClassId=" + classId, "ClassPay.CreditCardHolderName=Ann Lee",
                "ClassPay.CreditCardNumber=411111111111111", "ClassPay.CVVNumber=123", "Months=12", "Years=" + year).Html;
            Assert.Contains("*Credit Card Number must be 16 digits.", page);
            Assert.Contains("<span id=\"payment\">Not paid</span>", reader.Get("/Reader/Dashboard/" + classId).Html);

            string to = Location(reader.Send("/Reader/ClassPayment", "ClassPay.ClassId=" + classId, "ClassPay.CreditCardHolderName=Ann Lee",
                "ClassPay.CreditCardNumber=4111111111111111", "ClassPay.CVVNumber=123", "Months=12", "Years=" + year));
            Assert.EndsWith("/Reader/Dashboard/" + classId, to);
            page = reader.Get("/Reader/Dashboard/" + classId).Html;
            Assert.Contains("Your Payment has been done successfully. You have been subscribed to " + name, page);
            Assert.Contains("<span id=\"payment\">Paid</span>", page);
        }
    }
}
