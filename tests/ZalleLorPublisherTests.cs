/*
 * Tests drive the publisher pages of the served site through SiteClient sessions: each test signs
 * up a fresh publisher with Register, posts form fields as the pages' forms send them, and checks
 * the returned HTML for messages, counts and links. The helpers build fixtures in a fixed order. A
 * quiz comes before its questions, a category before content, and content before a class that
 * lists it. Rows that only reader pages would write are inserted straight into MySQL through Sql,
 * keyed by ids the page helpers return. Those ids are read by regex from redirect targets or from
 * markup, so the helpers depend on exact attribute order and spacing in the pages.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using MySqlConnector;
using Xunit;

namespace Program.Tests
{
    /// <summary>ZalleLor's publisher pages (jobs 10 to 21), signed in as a publisher of the served site.</summary>
    public partial class ZalleLorTests
    {
        /// <summary>
        /// Month/day/four-digit-year with the invariant culture, so the 5th of March always starts
        /// 03/05. It is the form the Dates, FromDate and ToDate filters are sent in.
        /// </summary>
        static string Today { get { return DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture); } }

        /// <summary>Rows only a reader's pages write (subscriptions, quiz attempts), put in as those pages store them.</summary>
        static long Sql(string sql, params object[] values)
        {
            // Each call opens its own connection from the SQLDBContext connection string. The
            // using block disposes it once the statement has run.
            using (MySqlConnection c = new MySqlConnection(ConfigurationManager.ConnectionStrings["SQLDBContext"].ConnectionString))
            {
                c.Open();
                MySqlCommand cmd = new MySqlCommand(sql, c);
                // Parameters are named by position, so the SQL text must call the first value @p0,
                // the second @p1, and so on.
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                cmd.ExecuteNonQuery();
                // The auto-increment id of the row just inserted. ReaderWithResult uses it to link
                // answer rows to their quiz report.
                return cmd.LastInsertedId;
            }
        }

        static string Value(string page, string name)
        {
            // The pattern needs a name attribute followed by exactly one space and a value
            // attribute. For name="SubscriptionId" value="7" it returns "7" after HTML-decoding
            // entities such as &amp;. When nothing matches, the group is empty, so the result is
            // an empty string.
            return WebUtility.HtmlDecode(Regex.Match(page, "name=\"" + Regex.Escape(name) + "\" value=\"([^\"]*)\"").Groups[1].Value);
        }

        static string Quiz(string title)
        {
            // QuizId=0 marks a new quiz. The title is escaped with Uri.EscapeDataString, so a
            // space goes out as %20. Callers append the btnsubmit pair, and Job19 edits this text
            // with Replace, so changing a field here changes what those Replace calls find.
            return "QuizForm.QuizId=0&QuizForm.QuizTitle=" + Uri.EscapeDataString(title) + "&QuizForm.PassingScore=50&QuizForm.QuestionAmount=2&QuizForm.AttemptLimit=2" +
                "&RadioExamTimed=No&DisplayAnswers=Yes&QuestionOrder=Static&PublishOn=Today&QuizForm.Instructions=Read&QuizForm.FeedbackPass=Good&QuizForm.FeedbackFail=Again";
        }

        static SiteClient PostRaw(SiteClient b, string path, string body)
        {
            // The body is sent exactly as built, which the quiz forms need because Quiz has
            // already escaped it.
            return b.Send(path, new StringContent(body, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded"));
        }

        /// <summary>A published quiz of the signed-in publisher; its id.</summary>
        static int NewQuiz(SiteClient b, string title)
        {
            // Publishing answers with a redirect whose target carries the id; a target ending
            // QuizId=42 yields 42.
            string to = Location(PostRaw(b, "/Publisher/BuildQuiz", Quiz(title) + "&btnsubmit=Publish"));
            // If the target holds no QuizId, the empty group makes int.Parse throw and the test
            // fails inside this helper.
            return int.Parse(Regex.Match(to, @"QuizId=(\d+)").Groups[1].Value);
        }

        static int NewCategory(SiteClient b, string name)
        {
            // Posts the BuildContent form with an empty title and pages and the Add button, which
            // creates only the category.
            string page = b.Send("/Publisher/BuildContent", "ContentTitle=", "PageDesc=", "Form.CategoryName=" + name, "btnSubmit=Add").Html;
            Assert.Contains("Category created successfully", page);
            // The id is read from the checkbox whose label follows "/> ". Anchoring on that prefix
            // keeps similar names apart: "/> Maths1" does not match the label "/> OtherMaths1"
            // that Job20 also creates.
            return int.Parse(Regex.Match(page, "name=\"chkCatg\" value=\"(\\d+)\"[^>]*/> " + Regex.Escape(name)).Groups[1].Value);
        }

        static int NewContent(SiteClient b, string title, int categoryId, int quizId, string pages, params int[] classIds)
        {
            // AllQuizzes=0 is how callers ask for content without a quiz. Only one category is
            // ticked.
            var fields = new System.Collections.Generic.List<string> { "ContentTitle=" + title, "PageDesc=" + pages, "Publishon=Today", "chkCatg=" + categoryId,
                "AllQuizzes=" + quizId, "btnSubmit=Publish" };
            // Each class adds another pair with the same key, as a checkbox group posts several
            // ticked boxes.
            foreach (int id in classIds) fields.Add("Assigned_ClassList.ClassId=" + id);
            string to = Location(b.Send("/Publisher/BuildContent", fields.ToArray()));
            // The $ anchor requires the redirect target to end in the ContentId digits.
            return int.Parse(Regex.Match(to, @"EditContent\?ContentId=(\d+)$").Groups[1].Value);
        }

        static int NewClass(SiteClient b, string name, bool isPublic, string button, int[] contents, int[] students)
        {
            // ClassType true makes a public class and false a private one. The button is "publish"
            // or "save_draft", the two values the tests pass.
            var fields = new System.Collections.Generic.List<string> { "ClassModel.ClassId=0", "ClassModel.ClassName=" + name, "ClassModel.ClassDescription=" + name + " class",
                "ClassModel.ClassType=" + (isPublic ? "true" : "false"), "ClassModel.PublishedDate=today", "btnSubmit=" + button };
            // Contents and students are posted as repeated keys, one pair per id; empty arrays
            // post none.
            foreach (int id in contents) fields.Add("Assigned_ContentList.ContentId=" + id);
            foreach (int id in students) fields.Add("Assigned_StudentList.UserId=" + id);
            string page = b.Send("/Publisher/BuildClass", fields.ToArray()).Html;
            Assert.Contains(name + " saved successfully.", page);
            // After saving, the page renders the class's id in its hidden ClassModel.ClassId
            // input, which Value reads back.
            return int.Parse(Value(page, "ClassModel.ClassId"));
        }

        /// <summary>A reader subscribed to a class who took its content's quiz once: the report id.</summary>
        static long ReaderWithResult(int readerId, int classId, int quizId, int questionId, string answer, bool right)
        {
            // Status 1 with a SubscriptionDate is an active subscription here. Job10 inserts
            // status 2 with a RequestedDate for a pending request instead.
            Sql("INSERT INTO ClassSubscription (ClassId, RequestedUserId, SubscriptionDate, SubscriptionStatus) VALUES (@p0, @p1, NOW(), 1)", classId, readerId);
            // The result mirrors the answer: a right answer stores 100 and Pass, a wrong one 0 and
            // Fail. The passing score of 50 matches the one Quiz posts, and AttendedOrder 1 is the
            // first attempt that Job14 reads back as "attempt 1".
            long report = Sql("INSERT INTO QuizReports (QuizId, CandidateUserId, QuizStartTime, QuizEndTime, PassingScore, PassedScore, AttendedOrder, QuizResult) " +
                "VALUES (@p0, @p1, NOW(), NOW(), 50, @p2, 1, @p3)", quizId, readerId, right ? 100 : 0, right ? "Pass" : "Fail");
            // The single answer row hangs off the report id and carries its correctness flag as
            // IsCorrectAnswer.
            Sql("INSERT INTO QuestionAnswerInfo (QuestionId, Answer, QuizReportId, IsCorrectAnswer) VALUES (@p0, @p1, @p2, @p3)", questionId, answer, report, right);
            return report;
        }

        static int NewQuestion(SiteClient b, int quizId, string text, string answer)
        {
            // Type 2 is fill-in-the-blank, as the fillintheblank field shows. Location is called
            // only to take in the redirect; its target is not used.
            Location(b.Send("/Publisher/Question", "QuestionModel.Question.QuestionId=0", "SelectedQuizId=" + quizId, "QuestionModel.Question.QuestTypeId=2",
                "QuestionModel.Question.QuestionDescription=" + text, "fillintheblank=" + answer, "btnSubmit=savequestion"));
            // The id comes from the question list link labelled with the text. If two questions in
            // a quiz share a text, the first link wins.
            return int.Parse(Regex.Match(b.Get("/Publisher/ViewQuestions/" + quizId).Html, "/Publisher/Question/(\\d+)\">" + Regex.Escape(text)).Groups[1].Value);
        }

        [Fact]
        public void Job10_DashboardCountsAndPrivateClassRequests()
        {
            SiteClient b = new SiteClient(Site);
            Register(b, NewEmail(), "secret1");
            int classId = NewClass(b, "Private class", false, "publish", new int[0], new int[0]);
            int accepted = Register(new SiteClient(Site), NewEmail(), "secret1"), declined = Register(new SiteClient(Site), NewEmail(), "secret1");
            // Both requests go in as pending (status 2), so both show on the dashboard as
            // private-class requests addressed by the row's own id.
            long acceptId = Sql("INSERT INTO ClassSubscription (ClassId, RequestedUserId, RequestedDate, SubscriptionStatus) VALUES (@p0, @p1, NOW(), 2)", classId, accepted);
            long declineId = Sql("INSERT INTO ClassSubscription (ClassId, RequestedUserId, RequestedDate, SubscriptionStatus) VALUES (@p0, @p1, NOW(), 2)", classId, declined);

            string page = b.Get("/Publisher/Dashboard").Html;
            Assert.Contains("<td id=\"totalclasses\">1</td>", page);
            Assert.Contains("action=\"/Publisher/Dashboard/" + acceptId + "\"", page);
            // Accept needs no date range, so Dates is sent empty.
            Assert.Contains("Pending private class approval accepted", b.Send("/Publisher/Dashboard/" + acceptId, "btnSubmit=Accept", "Dates=").Html);
            // Decline is sent with a range of today to today, in the "from - to" shape the filter
            // expects.
            page = b.Send("/Publisher/Dashboard/" + declineId, "btnSubmit=Decline", "Dates=" + Today + " - " + Today).Html;
            Assert.Contains("Pending private class approval declined", page);
            // A decided request loses its form, but the class count stays at 1, since declining
            // touches only the request.
            Assert.DoesNotContain("action=\"/Publisher/Dashboard/" + declineId + "\"", page);
            Assert.Contains("<td id=\"totalclasses\">1</td>", page);
        }

        [Fact]
        public void Job11_AdminUsersAddedEditedRemoved()
        {
            SiteClient b = new SiteClient(Site);
            Register(b, NewEmail(), "secret1");
            string admin = NewEmail();
            // An unknown address brings up the full sign-up form, recognised by its password box.
            Assert.Contains("name=\"User.Password\"", b.Send("/Publisher/Admin", "User.Email=" + admin, "btnSubmit=searchusertoadd").Html);
            // RoleId 0 means no role was picked, and the save is refused with a validation
            // message.
            Assert.Contains("* Please select Role.", b.Send("/Publisher/Admin", "User.UserId=0", "User.Email=" + admin, "User.Password=secret1", "ConfirmPassword=secret1",
                "User.FirstName=Ada", "User.LastName=Adm", "RefUser.RoleId=0", "btnSubmit=save").Html);
            string page = b.Send("/Publisher/Admin", "User.UserId=0", "User.Email=" + admin, "User.Password=secret1", "ConfirmPassword=secret1",
                "User.FirstName=Ada", "User.LastName=Adm", "RefUser.RoleId=5", "btnSubmit=save").Html;
            // The new user's id is read from the row checkbox that sits right before the address
            // cell.
            string userId = Regex.Match(page, "name=\"chk\" value=\"(\\d+)\" /></td><td>" + Regex.Escape(admin)).Groups[1].Value;
            // Role 5 is listed as Teacher here; role 6 is listed as Assistant after the edit
            // below.
            Assert.Contains("<td>Ada Adm</td><td>Teacher</td>", page);
            // The invitation mail text has two spaces before the role, just as the site writes it.
            Assert.Contains("You have been added as  Teacher", MailTo(admin));
            // A new admin's own sign-in still lands on the reader dashboard.
            Assert.EndsWith("/Reader/Dashboard", SignIn(new SiteClient(Site), admin, "secret1"));

            // The edit form for the user in role 5 provides the hidden reference fields, which are
            // echoed back unchanged. The password boxes are sent empty while the names and role
            // change.
            string form = b.Get("/Publisher/Admin?Id=" + userId + "&rid=5").Html;
            page = b.Send("/Publisher/Admin", "User.UserId=" + userId, "EditPassword=" + Value(form, "EditPassword"), "RefUser.RefUserId=" + Value(form, "RefUser.RefUserId"),
                "RefUser.ParentUserId=" + Value(form, "RefUser.ParentUserId"), "RefUser.ChildUserId=" + userId, "User.Email=" + admin, "User.Password=", "ConfirmPassword=",
                "User.FirstName=Adele", "User.LastName=Adm", "RefUser.RoleId=6", "btnSubmit=save").Html;
            Assert.Contains(admin + " updated successfully.", page);
            Assert.Contains("<td>Adele Adm</td><td>Assistant</td>", page);

            // Removal is a bulk action: the ticked ids, the chosen action and the apply button.
            page = b.Send("/Publisher/Admin", "chk=" + userId, "select=remove", "btnSubmit=apply").Html;
            Assert.Contains("User(s) removed successfully.", page);
            Assert.DoesNotContain(admin, page);
        }

        [Fact]
        public void Job12_StudentsAddedEditedRemoved()
        {
            SiteClient b = new SiteClient(Site);
            Register(b, NewEmail(), "secret1");
            string existing = NewEmail(), fresh = NewEmail();
            int existingId = Register(new SiteClient(Site), existing, "secret1");
            // For an address that already has an account, the search reports it instead of showing
            // the sign-up form.
            Assert.Contains(existing + " has an account.", b.Send("/Publisher/Student", "User.Email=" + existing, "btnSubmit=searchusertoadd").Html);
            // saveaddeduser links the existing account as a student (role 3) without creating a
            // new one.
            string page = b.Send("/Publisher/Student", "User.Email=" + existing, "RefUser.RoleId=3", "btnSubmit=saveaddeduser").Html;
            Assert.Contains("<td>" + existing + "</td><td>Ann Lee</td><td>Student</td>", page);
            Assert.Contains("You have been added as  Student", MailTo(existing));

            // An address with no account gets a full sign-up with a password and the student role.
            page = b.Send("/Publisher/Student", "User.UserId=0", "User.Email=" + fresh, "User.Password=secret1", "ConfirmPassword=secret1",
                "User.FirstName=Stu", "User.LastName=Dent", "RefUser.RoleId=3", "btnSubmit=save").Html;
            Assert.Contains("<td>" + fresh + "</td><td>Stu Dent</td><td>Student</td>", page);
            // The search term is the fresh address's first ten characters. The page must report
            // exactly one match.
            Assert.Contains("Search Result(s) Found (1)", b.Send("/Publisher/Student", "searchuser=" + fresh.Substring(0, 10), "btnSubmit=search").Html);

            // Only the linked existing account is removed; the freshly created student must stay
            // in the list.
            page = b.Send("/Publisher/Student", "chk=" + existingId, "select=remove", "btnSubmit=apply").Html;
            Assert.Contains("User(s) removed successfully.", page);
            Assert.DoesNotContain(existing, page);
            Assert.Contains(fresh, page);
        }

        [Fact]
        public void Job13_PageRightsSetAndInForce()
        {
            SiteClient publisher = new SiteClient(Site);
            int publisherId = Register(publisher, NewEmail(), "secret1");
            string assistant = NewEmail();
            // The assistant (role 6) is created through the admin form; its reply is not checked.
            publisher.Send("/Publisher/Admin", "User.UserId=0", "User.Email=" + assistant, "User.Password=secret1", "ConfirmPassword=secret1",
                "User.FirstName=As", "User.LastName=Sis", "RefUser.RoleId=6", "btnSubmit=save");
            // Listing the rights for role 6 shows users as radio buttons and page rights as
            // checkboxes.
            string page = publisher.Send("/Publisher/UserPermissions", "RoleId=6").Html;
            // The double space before "/>" must match the page's markup exactly, or the id comes
            // back empty.
            string userId = Regex.Match(page, "name=\"radio\" value=\"(\\d+)\"  /> " + Regex.Escape(assistant)).Groups[1].Value;
            string buildQuiz = Regex.Match(page, "name=\"chk\" value=\"(\\d+)\"  /> Quiz Tools: Build Quiz<").Groups[1].Value;
            // Saving with only the Build Quiz box ticked grants that right alone to the chosen
            // user.
            page = publisher.Send("/Publisher/UserPermissions", "RoleId=", "radio=" + userId, "chk=" + buildQuiz, "btnSubmit=save").Html;
            Assert.Contains("You have successfully assigned rights.", page);
            Assert.Contains("value=\"" + buildQuiz + "\" checked /> Quiz Tools: Build Quiz", page);

            SiteClient b = new SiteClient(Site);
            SignIn(b, assistant, "secret1");
            // Before taking a role, the assistant's own dashboard offers BuildContent.
            Assert.Contains("href=\"/Publisher/BuildContent\"", b.Get("/Publisher/Dashboard").Html);
            // Choosing to act as this publisher's assistant changes which tool links the dashboard
            // shows.
            Location(b.Get("/Access/Role?publisherId=" + publisherId + "&roleId=6"));
            page = b.Get("/Publisher/Dashboard").Html;
            // Acting in the role, only the granted Build Quiz link remains; the content and
            // quiz-list tools disappear.
            Assert.Contains("href=\"/Publisher/BuildQuiz\"", page);
            Assert.DoesNotContain("href=\"/Publisher/BuildContent\"", page);
            Assert.DoesNotContain("href=\"/Publisher/AllQuizzes\"", page);
        }

        [Fact]
        public void Job14_StudentOverviewPerContentStudentAndAttempt()
        {
            SiteClient b = new SiteClient(Site);
            Register(b, NewEmail(), "secret1");
            int quizId = NewQuiz(b, "Overview quiz " + Guid.NewGuid().ToString("N").Substring(0, 6));
            int questionId = NewQuestion(b, quizId, "Two plus two?", "4");
            string title = "Overview content " + Guid.NewGuid().ToString("N").Substring(0, 6);
            int contentId = NewContent(b, title, NewCategory(b, "Cat" + Guid.NewGuid().ToString("N").Substring(0, 6)), quizId, "<p>Read me</p>");
            int classId = NewClass(b, "Overview class", true, "publish", new[] { contentId }, new int[0]);
            int readerId = Register(new SiteClient(Site), NewEmail(), "secret1");
            // The reader answers "5" to a question whose answer is "4", so the stored report is a
            // failed first attempt at 0 %.
            long report = ReaderWithResult(readerId, classId, quizId, questionId, "5", false);

            // the drill-down from the dashboard: the classes, the class's contents, the content's students
            Assert.Contains("href=\"/Publisher/AllClass?ToDate=AllClasses\">", b.Get("/Publisher/Dashboard").Html);
            Assert.Contains("href=\"/Publisher/AllContent?ClassId=" + classId + "\">Overview class</a>", b.Get("/Publisher/AllClass?ToDate=AllClasses").Html);
            Assert.Contains("href=\"/Publisher/StudentOverview?ContentId=" + contentId + "&amp;ClassId=" + classId + "\">" + title + "</a>",
                b.Get("/Publisher/AllContent?ClassId=" + classId).Html);
            string page = b.Get("/Publisher/StudentOverview?ContentId=" + contentId + "&ClassId=" + classId).Html;
            // The content's student list counts the one subscribed reader.
            Assert.Contains("Students(1)", page);
            Assert.Contains("attempt 1, 0 %, Fail", page);
            // The per-student view names each content with its class in brackets.
            Assert.Contains(title + " (Overview class)", b.Get("/Publisher/StudentOverview?StudentId=" + readerId).Html);
            // The attempt detail lists the question, the given answer, the expected answer and the
            // verdict.
            Assert.Contains("<td>Two plus two?</td><td>5</td><td>4</td><td>wrong</td>",
                b.Get("/Publisher/StudentOverview?QuizReportId=" + report + "&ContentId=" + contentId + "&ClassId=" + classId).Html);
        }

        [Fact]
        public void Job15_SubscribersClassesResultsUnsubscribe()
        {
            SiteClient b = new SiteClient(Site);
            Register(b, NewEmail(), "secret1");
            int quizId = NewQuiz(b, "Sub quiz " + Guid.NewGuid().ToString("N").Substring(0, 6));
            int questionId = NewQuestion(b, quizId, "Capital of Italy?", "Rome");
            int contentId = NewContent(b, "Sub content", NewCategory(b, "Cat" + Guid.NewGuid().ToString("N").Substring(0, 6)), quizId, "<p>Rome</p>");
            int classId = NewClass(b, "Sub class", true, "publish", new[] { contentId }, new int[0]);
            string reader = NewEmail();
            int readerId = Register(new SiteClient(Site), reader, "secret1");
            long report = ReaderWithResult(readerId, classId, quizId, questionId, "Rome", true);

            // The subscriber list shows the reader's address and how many classes they are in.
            Assert.Contains("(" + reader + ")</a> classes 1", b.Get("/Publisher/Subscribers").Html);
            string page = b.Get("/Publisher/Subscribers?StudentId=" + readerId).Html;
            Assert.Contains(">Sub class</a>", page);
            // A second reader with a wrong answer in the same class makes sure each student's page
            // shows only their own result.
            int otherId = Register(new SiteClient(Site), NewEmail(), "secret1");
            ReaderWithResult(otherId, classId, quizId, questionId, "Paris", false);
            // each reader's own result
            Assert.Contains("<span>Pass 100 %</span>", b.Get("/Publisher/Subscribers?StudentId=" + readerId + "&ClassId=" + classId).Html);
            Assert.Contains("<span>Fail 0 %</span>", b.Get("/Publisher/Subscribers?StudentId=" + otherId + "&ClassId=" + classId).Html);
            Assert.Contains("<td>Capital of Italy?</td><td>Rome</td><td>Rome</td><td>right</td>",
                b.Get("/Publisher/Subscribers?QuizReportId=" + report + "&StudentId=" + readerId + "&ClassId=" + classId).Html);

            // SubscriptionId is read from the reader's class page fetched earlier. The page
            // variable still holds that reply, so reassigning it in between would break this step.
            page = b.Send("/Publisher/Subscribers", "SubscriptionId=" + Value(page, "SubscriptionId"), "StudentId=" + readerId).Html;
            Assert.Contains("Class unsubscribed successfully", page);
            // After unsubscribing, a reader in no remaining class drops out of the subscriber
            // list.
            Assert.DoesNotContain(reader, b.Get("/Publisher/Subscribers").Html);
        }

        [Fact]
        public void Job16_ClassBuiltDraftPreviewPublishView()
        {
            SiteClient b = new SiteClient(Site);
            Register(b, NewEmail(), "secret1");
            // Quiz id 0 makes content without a quiz.
            int contentId = NewContent(b, "Class content " + Guid.NewGuid().ToString("N").Substring(0, 6), NewCategory(b, "Cat" + Guid.NewGuid().ToString("N").Substring(0, 6)), 0, "<p>x</p>");
            string student = NewEmail();
            b.Send("/Publisher/Student", "User.UserId=0", "User.Email=" + student, "User.Password=secret1", "ConfirmPassword=secret1",
                "User.FirstName=Stu", "User.LastName=Dent", "RefUser.RoleId=3", "btnSubmit=save");
            // A student added through the student form appears as a checkbox on the class form,
            // found by name.
            int studentId = int.Parse(Regex.Match(b.Get("/Publisher/BuildClass").Html, "name=\"Assigned_StudentList.UserId\" value=\"(\\d+)\" /> Stu Dent").Groups[1].Value);

            // A class cannot be saved, even as a draft, without a name.
            Assert.Contains("* Class name is required.", b.Send("/Publisher/BuildClass", "ClassModel.ClassId=0", "ClassModel.ClassName=", "btnSubmit=save_draft").Html);
            int classId = NewClass(b, "History", true, "save_draft", new[] { contentId }, new[] { studentId });
            Assert.Contains("<span id=\"classstatus\">Draft</span>", b.Get("/Publisher/ViewClass/" + classId).Html);

            // Preview stores the unsaved edits, including a new name, and answers with a link to
            // view them.
            Assert.Contains("id=\"previewlink\"", b.Send("/Publisher/BuildClass", "ClassModel.ClassId=" + classId, "ClassModel.ClassName=History preview",
                "ClassModel.ClassType=true", "Assigned_ContentList.ContentId=" + contentId, "btnSubmit=preview").Html);
            // The preview shows the unsaved name, while the stored class keeps the one saved as a
            // draft.
            Assert.Contains("<span id=\"classname\">History preview</span>", b.Get("/Publisher/PreviewClass").Html);
            SiteClient other = new SiteClient(Site);
            Register(other, NewEmail(), "secret1");
            // Another signed-in publisher asking for the same preview URL is sent to the
            // page-expired page.
            Assert.EndsWith("/Class/PageExpired", Location(other.Get("/Publisher/PreviewClass")));
            Assert.Contains("<h1>Page expired</h1>", other.Get("/Class/PageExpired").Html);

            // Publishing re-posts the full class with its content and student, moving the draft to
            // Published.
            string page = b.Send("/Publisher/BuildClass", "ClassModel.ClassId=" + classId, "ClassModel.ClassName=History", "ClassModel.ClassDescription=Old times",
                "ClassModel.ClassType=true", "ClassModel.PublishedDate=today", "Assigned_ContentList.ContentId=" + contentId,
                "Assigned_StudentList.UserId=" + studentId, "btnSubmit=publish").Html;
            Assert.Contains("History saved successfully.", page);
            page = b.Get("/Publisher/ViewClass/" + classId).Html;
            Assert.Contains("<span id=\"classstatus\">Published</span>", page);
            Assert.Contains("<h2>Contents (1)</h2>", page);
            Assert.Contains("Stu Dent (" + student + ")", page);
        }

        [Fact]
        public void Job16_EnterInClassAndContentFormsSavesTheDraft()
        {
            SiteClient b = new SiteClient(Site);
            Register(b, NewEmail(), "secret1");
            NewCategory(b, "Cat" + Guid.NewGuid().ToString("N").Substring(0, 6));
            // Enter in a box presses the form's first submit button
            Func<string, string> firstButton = path => Regex.Match(b.Get(path).Html, "<form method=\"post\" action=\"" + Regex.Escape(path) + "\">.*?(<button type=\"submit\"[^>]*>)",
                RegexOptions.Singleline).Groups[1].Value;
            Assert.Contains("value=\"save_draft\"", firstButton("/Publisher/BuildClass"));
            Assert.Contains("value=\"SaveDraft\"", firstButton("/Publisher/BuildContent"));
        }

        [Fact]
        public void Job17_ClassesListedSearchedFilteredDeleted()
        {
            SiteClient b = new SiteClient(Site);
            Register(b, NewEmail(), "secret1");
            // One published public class and one private draft, so each count below is 1.
            int a = NewClass(b, "Astronomy", true, "publish", new int[0], new int[0]);
            int c = NewClass(b, "Chemistry", false, "save_draft", new int[0], new int[0]);
            string page = b.Get("/Publisher/AllClass").Html;
            Assert.Contains("published <span id=\"published\">1</span>", page);
            Assert.Contains("draft <span id=\"draft\">1</span>", page);
            // A third draft without a description. Its reply is not checked, and the checks below
            // run with it present.
            b.Send("/Publisher/BuildClass", "ClassModel.ClassId=0", "ClassModel.ClassName=Geology", "ClassModel.ClassType=true", "btnSubmit=save_draft"); // no description
            page = b.Get("/Publisher/AllClass?search=Astro").Html;
            Assert.Contains(">Astronomy</a>", page);
            Assert.DoesNotContain(">Chemistry</a>", page);
            // A date range of today combined with a search narrows the list to the matching class.
            page = b.Get("/Publisher/AllClass?FromDate=" + Today + "&ToDate=" + Today + "&search=Chem").Html;
            Assert.Contains(">Chemistry</a>", page);
            Assert.DoesNotContain(">Astronomy</a>", page);
            // A from-date with an empty to-date still lists today's classes.
            page = b.Get("/Publisher/AllClass?FromDate=" + Today + "&ToDate=").Html;
            Assert.Contains(">Chemistry</a>", page);

            // Both classes are ticked in one bulk delete. The action key contains a space, as the
            // form names it.
            page = b.Send("/Publisher/AllClass", "class_checkbox=" + a, "class_checkbox=" + c, "Bulk Action=Delete", "btnSubmit=apply").Html;
            Assert.Contains("Changes has been made", page);
            Assert.DoesNotContain("ViewClass/" + a + "\"", page);
            Assert.DoesNotContain("ViewClass/" + c + "\"", page);
        }

        [Fact]
        public void Job18_QuestionsOfFourTypesWithImage()
        {
            SiteClient b = new SiteClient(Site);
            Register(b, NewEmail(), "secret1");
            int quizId = NewQuiz(b, "Question quiz " + Guid.NewGuid().ToString("N").Substring(0, 6));
            string q = quizId.ToString();
            // save builds a multipart post from name/value pairs: even slots hold names, odd slots
            // values. An odd-length array would make fields[i + 1] throw.
            Func<string, string, string[], SiteClient> save = (type, text, extra) =>
            {
                var content = new MultipartFormDataContent();
                var fields = new[] { "QuestionModel.Question.QuestionId", "0", "SelectedQuizId", q, "QuestionModel.Question.QuestTypeId", type,
                    "QuestionModel.Question.QuestionDescription", text, "btnSubmit", "savequestion" }.Concat(extra).ToArray();
                for (int i = 0; i < fields.Length; i += 2) content.Add(new StringContent(fields[i + 1]), fields[i]);
                // Only multiple-choice questions (type 1) are sent a 1x1 PNG as their question
                // image.
                if (type == "1")
                {
                    var image = new ByteArrayContent(SiteClient.Png(1, 1));
                    image.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("image/png");
                    content.Add(image, "questionimages", "q.png");
                }
                return b.Send("/Publisher/Question", content);
            };
            // three options in the form's four boxes, as a browser posts them
            string[] options = { "multiple_Item.AnswerId", "0", "multiple_Item.AnswerValue", "Paris", "multiple_Item.AnswerId", "0", "multiple_Item.AnswerValue", "Rome",
                "multiple_Item.AnswerId", "0", "multiple_Item.AnswerValue", "Berlin", "multiple_Item.AnswerId", "0", "multiple_Item.AnswerValue", "" };
            // Without a chosen correct answer, a multiple-choice question is refused.
            Assert.Contains("* Please select correct answer for multiple choice answers.", save("1", "Capital of France?",
                options.Concat(new[] { "multiple_Item.CorrectAnswer", "" }).ToArray()).Html);
            Location(save("1", "Capital of France?", options.Concat(new[] { "multiple_Item.CorrectAnswer", "Paris" }).ToArray()));
            // Types 2, 3 and 4 are fill-in-the-blank, true-or-false and match-the-following, each
            // with the fields its form part posts.
            Location(save("2", "Two plus two?", new[] { "fillintheblank", "4" }));
            Location(save("3", "The sky is blue", new[] { "trueoffalse_radio", "True" }));
            Location(save("4", "Match the capitals", new[] { "matchthefollowing_A_valueId", "0", "matchthefollowing_A_value", "France", "matchthefollowing_B_valueId", "0",
                "matchthefollowing_B_value", "Paris", "MatchedAnswer_valueId", "0", "MatchedAnswer_Value", "Paris" }));

            string page = b.Get("/Publisher/ViewQuestions/" + q).Html;
            Func<string, string> idOf = text => Regex.Match(page, "/Publisher/Question/(\\d+)\">" + Regex.Escape(text)).Groups[1].Value;
            string mc = idOf("Capital of France?"), fill = idOf("Two plus two?"), tf = idOf("The sky is blue"), match = idOf("Match the capitals");
            // idOf returns "" when no link carries the text, so this checks that all four
            // questions were saved.
            Assert.All(new[] { mc, fill, tf, match }, id => Assert.NotEqual("", id));
            string edit = b.Get("/Publisher/Question/" + mc).Html;
            // The edit page offers to keep the uploaded image by its file name.
            Assert.Contains("keep q.png", edit);
            Assert.Contains("name=\"multiple_Item.CorrectAnswer\" value=\"Paris\"", edit);
            // Ids starting with a non-zero digit are saved options. Exactly three means the empty
            // fourth box was not stored.
            Assert.Equal(3, Regex.Matches(edit, "name=\"multiple_Item.AnswerId\" value=\"[1-9]").Count);

            // The true-or-false question is switched to In-Active and then back, and the list
            // shows each state.
            Assert.Contains("Changes has been made", b.Send("/Publisher/ViewQuestions", "SelectedQuizId=" + q, "question_checkbox=" + tf, "Bulk Action=In-Active", "btnSubmit=apply").Html);
            Assert.Contains(">The sky is blue</a></td><td>In-active</td>", b.Get("/Publisher/ViewQuestions/" + q).Html);
            b.Send("/Publisher/ViewQuestions", "SelectedQuizId=" + q, "question_checkbox=" + tf, "Bulk Action=Active", "btnSubmit=apply");
            Assert.Contains(">The sky is blue</a></td><td>Active</td>", b.Get("/Publisher/ViewQuestions/" + q).Html);
            // Deleting the fill-in question removes only it; the match question stays.
            page = b.Send("/Publisher/ViewQuestions", "SelectedQuizId=" + q, "question_checkbox=" + fill, "Bulk Action=Delete", "btnSubmit=apply").Html;
            Assert.DoesNotContain("Two plus two?", page);
            Assert.Contains("Match the capitals", page);
        }

        [Fact]
        public void Job19_QuizBuiltEditedPreviewedListedDeleted()
        {
            SiteClient b = new SiteClient(Site);
            Register(b, NewEmail(), "secret1");
            string title = "Quiz " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Removing the instructions pair from the body makes even a draft save fail
            // validation.
            Assert.Contains("* Instructions is required.", PostRaw(b, "/Publisher/BuildQuiz", Quiz(title).Replace("QuizForm.Instructions=Read", "") + "&btnsubmit=SaveDraft").Html);
            Assert.Contains("id=\"previewlink\"", PostRaw(b, "/Publisher/BuildQuiz", Quiz(title) + "&btnsubmit=Preview").Html);
            // The preview shows the posted title, although nothing has been saved yet.
            Assert.Contains("<span id=\"quiztitle\">" + title + "</span>", b.Get("/Publisher/PreviewQuiz").Html);

            // The draft save redirects to the quiz's edit page, whose QuizId is kept as a string
            // for later URLs.
            string to = Location(PostRaw(b, "/Publisher/BuildQuiz", Quiz(title) + "&btnsubmit=SaveDraft"));
            string quizId = Regex.Match(to, @"QuizId=(\d+)").Groups[1].Value;
            string page = b.Get("/Publisher/EditQuiz?QuizId=" + quizId).Html;
            Assert.Contains("Quiz saved in draft", page);
            Assert.Contains("<span id=\"status\">Draft</span>", page);
            // A second quiz with the same title is refused.
            Assert.Contains("Quiz title already exists", PostRaw(b, "/Publisher/BuildQuiz", Quiz(title) + "&btnsubmit=SaveDraft").Html);

            // The edit form is posted with the real QuizId in place of 0 and a new title, and
            // publishes the quiz.
            page = PostRaw(b, "/Publisher/EditQuiz?QuizId=" + quizId, Quiz(title + " b").Replace("QuizForm.QuizId=0", "QuizForm.QuizId=" + quizId) + "&btnsubmit=Publish").Html;
            Assert.Contains("Quiz Publish successfully", page);
            Assert.Contains("<span id=\"status\">Published</span>", page);
            Assert.Contains(">" + title + " b</a>", b.Get("/Publisher/AllQuizzes").Html);

            // Deleting by the quiz id removes it from the list, so neither the old nor the new
            // title shows.
            page = b.Send("/Publisher/AllQuizzes", "chk=" + quizId, "Actions=Delete", "btnSubmit=Apply").Html;
            Assert.Contains("Quiz(s) deleted successfully.", page);
            Assert.DoesNotContain(title, page);
        }

        [Fact]
        public void Job20_ContentWithPagesCategoriesImage()
        {
            SiteClient b = new SiteClient(Site);
            Register(b, NewEmail(), "secret1");
            string categoryName = "Maths" + Guid.NewGuid().ToString("N").Substring(0, 6);
            int category = NewCategory(b, categoryName);
            // Adding a name that already exists is refused.
            Assert.Contains("Category already exists", b.Send("/Publisher/BuildContent", "Form.CategoryName=" + categoryName, "btnSubmit=Add").Html);
            int other = NewCategory(b, "Other" + categoryName);
            // Renaming the other category to the first one's name with Save is refused the same
            // way.
            Assert.Contains("Category already exists", b.Send("/Publisher/BuildContent", "Form.CategoryId=" + other, "Form.CategoryName=" + categoryName, "btnSubmit=Save").Html);

            var upload = new MultipartFormDataContent();
            var file = new ByteArrayContent(SiteClient.Png(1, 1));
            file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("image/png");
            upload.Add(file, "upload", "pic.png");
            // The editor upload endpoint answers with a script text holding the stored image's
            // URL.
            string answer = b.Send("/Publisher/UploadContentImages?CKEditorFuncNum=1", upload).Html;
            // Only an http URL under /Content/ContentImages/ is accepted by the pattern.
            string image = Regex.Match(answer, "\"(http://[^\"]+/Content/ContentImages/[^\"]+)\"").Groups[1].Value;
            // The URL starts with Site, so cutting Site's length leaves the path; the bytes served
            // back must equal the uploaded PNG.
            Assert.Equal(SiteClient.Png(1, 1), b.Get(image.Substring(Site.Length)).Body);

            string title = "Lesson " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Content cannot be saved, even as a draft, without a category.
            Assert.Contains("Please select atleast one category", b.Send("/Publisher/BuildContent", "ContentTitle=" + title, "PageDesc=<p>x</p>", "btnSubmit=SaveDraft").Html);
            // The page-break div splits the text into two pages, with the uploaded image on page
            // one.
            string pages = "<p>Page one</p><img src=\"" + image + "\" /><div style=\"page-break-after: always\"><span style=\"display: none;\">&nbsp;</span></div><p>Page two</p>";
            int classId = NewClass(b, "Algebra", true, "save_draft", new int[0], new int[0]);
            int contentId = NewContent(b, title, category, 0, pages, classId);
            string page = b.Get("/Publisher/EditContent?ContentId=" + contentId).Html;
            Assert.Contains("Content published sucessfully", page);
            Assert.Contains("value=\"" + category + "\" checked", page);
            Assert.Contains("name=\"Assigned_ClassList.ClassId\" value=\"" + classId + "\" checked", page);

            // Saving a draft without any class ids drops the class the content was assigned to.
            page = b.Send("/Publisher/EditContent?ContentId=" + contentId, "ContentTitle=" + title + " b", "PageDesc=" + pages, "Publishon=Today", "chkCatg=" + category,
                "btnSubmit=SaveDraft").Html;
            Assert.Contains("Content updated successfully", b.Get("/Publisher/AllContent").Html);
            // After that save, the class checkbox no longer shows as ticked on the edit page.
            Assert.DoesNotContain("value=\"" + classId + "\" checked", b.Get("/Publisher/EditContent?ContentId=" + contentId).Html);
            Assert.Contains("<img src=\"" + image + "\" />", b.Get("/Publisher/PreviewContent?ContentId=" + contentId).Html);
            // Page 2 of the preview holds only the text after the break.
            Assert.Contains("<div id=\"page\"><p>Page two</p></div>", b.Get("/Publisher/PreviewContent?page=2").Html);

            // Filtering by the category with Dates=7 still finds the renamed content, shown as a
            // draft.
            page = b.Send("/Publisher/AllContent", "Titles=" + category, "Dates=7", "btnSubmit=Filter").Html;
            Assert.Contains(">" + title + " b</a></td>", page);
            Assert.Contains("<td>Draft</td>", page);
            page = b.Send("/Publisher/AllContent", "Titles=", "Dates=", "chk=" + contentId, "Actions=Delete", "btnSubmit=Apply").Html;
            Assert.Contains("Content's deleted successfully.", page);
            Assert.DoesNotContain(title, page);
            // Once the content is deleted, the image it used is no longer served.
            Assert.Equal(HttpStatusCode.NotFound, b.Get(image.Substring(Site.Length)).Status);
        }

        [Fact]
        public void Job21_LeaveRoleAndSignOut()
        {
            SiteClient publisher = new SiteClient(Site);
            string publisherEmail = NewEmail();
            int publisherId = Register(publisher, publisherEmail, "secret1");
            SiteClient b = new SiteClient(Site);
            Register(b, NewEmail(), "secret1");
            // A second account takes the Teacher role (5) for the first publisher.
            Location(b.Get("/Access/Role?publisherId=" + publisherId + "&roleId=5"));
            Assert.Contains("acting for Ann Lee", b.Get("/Publisher/Dashboard").Html);
            // Leaving the role returns to the publisher dashboard without the acting-for banner.
            Assert.EndsWith("/Publisher/Dashboard", Location(b.Get("/Publisher/LogOutRole")));
            Assert.DoesNotContain("acting for", b.Get("/Publisher/Dashboard").Html);
            // Signing out goes to the site root; afterwards the dashboard redirects to sign-in.
            Assert.EndsWith("/", Location(b.Get("/Publisher/SignOut")));
            Assert.EndsWith("/Account/SignIn", Location(b.Get("/Publisher/Dashboard")));
        }
    }
}
