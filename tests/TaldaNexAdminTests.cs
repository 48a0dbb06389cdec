/*
 * Drives the administrator pages of a running site through SiteClient, a cookie-keeping client
 * that posts forms back the way a browser does, and checks each outcome both in the returned HTML
 * and directly in the MySQL database. Each test first creates its own rows (users, courses,
 * lessons, reviews, feedback, orders) through business-layer classes. It then inserts and signs in
 * a fresh administrator. Titles and e-mails carry random GUID fragments, so rows left by earlier
 * runs on the shared database don't match. The usual cycle is: Get a page, find a row's control
 * with Near, Post it, then read the row back with Scalar or Status.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using BLWelbefen.classes;
using MySqlConnector;
using Xunit;
using ZennoRio.classes;

namespace Program.Tests
{
    /// <summary>
    /// The administrator's pages of the Welbefen site (003_TaldaNex/src/admin), served at
    /// http://127.0.0.1:8084 by `bash scripts/start.sh welbefen`, one test per group of jobs. Each
    /// test signs in as an administrator of its own and makes its rows through the business layer.
    /// </summary>
    public class TaldaNexAdminTests
    {
        /// <summary>
        /// Base address for every SiteClient built here, including the anonymous one that checks
        /// the sign-in redirect.
        /// </summary>
        const string Site = "http://127.0.0.1:8084";

        /// <summary>The strings of the xlsx workbook the page sent.</summary>
        static string Sheet(SiteClient b)
        {
            // Checking the content type first makes a non-export answer, such as the same page
            // rendered again, fail with a readable message instead of a zip error.
            Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", b.ContentType);
            // An xlsx file is a zip archive whose text cells sit in xl/sharedStrings.xml, so a
            // plain search of that XML finds any string the sheet holds without parsing cells.
            using (ZipArchive zip = new ZipArchive(new MemoryStream(b.Body)))
            using (StreamReader reader = new StreamReader(zip.GetEntry("xl/sharedStrings.xml").Open()))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// The N format gives 32 hex digits without hyphens; for example, Unique("Pan") yields "Pan
        /// " plus 8 of them, such as "Pan 3f9a0c1e".
        /// </summary>
        static string Unique(string word) { return word + " " + Guid.NewGuid().ToString("N").Substring(0, 8); }

        static object Scalar(string sql, params object[] values)
        {
            // Opens a new connection for each call, using the WelbefenDBConn string from the test
            // configuration.
            using (MySqlConnection c = new MySqlConnection(ConfigurationManager.ConnectionStrings["WelbefenDBConn"].ConnectionString))
            {
                c.Open();
                MySqlCommand command = new MySqlCommand(sql, c);
                // Values bind by position as @p0, @p1 and so on, so the SQL must name them in that
                // order.
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                // Yields the first column of the first row, or null when there is no row;
                // Convert.ToInt32 reads that null as 0, but it throws on a SQL NULL (DBNull), as
                // MAX over no rows would return.
                return command.ExecuteScalar();
            }
        }

        /// <summary>An administrator of the test's own, signed in through /adminlogin.</summary>
        static SiteClient Admin(string password = "Clave#1")
        {
            // A new address per call gives each test its own account, so the password change in
            // one test cannot break another's sign-in.
            string email = Guid.NewGuid().ToString("N") + "@admin.example";
            // Stores the MD5 hash that GetMD5HashData produces, then signs in with the plain
            // password, so the sign-in succeeds only if the page checks that same hash.
            Scalar("INSERT INTO AdminUsers (Email, Password, FirstName, LastName) VALUES (@p0, @p1, 'Ad', 'Min')",
                email, new StringCryptography().GetMD5HashData(password));
            SiteClient admin = SignIn(email, password);
            // The client does not follow redirects, so a successful sign-in leaves its target in
            // Location; a refused one leaves Location null.
            Assert.Equal("/newcourses", admin.Location);
            return admin;
        }

        static SiteClient SignIn(string email, string password)
        {
            // The browser User-Agent makes the page render its client-side validation; naming
            // btnAdminLogin with a value marks it as the button pressed.
            return new SiteClient(Site) { UserAgent = SiteClient.Chrome }.Get("/adminlogin").Post("txt_adminemail=" + email, "txt_adminpwd=" + password, "btnAdminLogin=Ingresar");
        }

        static int User(string firstName, out string email)
        {
            email = Guid.NewGuid().ToString("N") + "@example.org";
            // Every user's last name is Prueba, so pages show "First Prueba", which later regexes
            // match.
            return new BLUsers().InsertNewUser(new PLUsers { Email = email, Password = "x", FirstName = firstName, LastName = "Prueba", Createddate = DateTime.Now });
        }

        static int User(string firstName)
        {
            string email;
            return User(firstName, out email);
        }

        /// <summary>A course proposal of the teacher, approved unless approval is 0.</summary>
        static int Course(int teacher, string title, decimal price = 0m, int approval = 1)
        {
            BLCourse courses = new BLCourse();
            Assert.True(courses.SubmitCourseProposal(new PLCourseProposal { CourseName = title, CourseDescription = "Desde cero",
                CategoryId = 1, Price = price, User_Id = teacher, Language = "Español" }) > 0);
            // The id comes from the first row of the teacher's teachings, so it is the new course
            // only when that row is the latest proposal.
            int course = Convert.ToInt32(courses.GetMyTeachings(teacher).Tables[0].Rows[0]["Course_Id"]);
            if (approval > 0)
                Assert.True(courses.Approval_Status(course, approval) > 0);
            return course;
        }

        static int Lesson(int course, string title, string link)
        {
            // A null link stores a hosted file under hashed_Id "h" plus the course id, with no
            // link; a given link is stored with no hash.
            Assert.True(new BLVideoLessons().SaveVideo(new PLVideoLesson { Course_Id = course, Title = title, VideoGroup = "LESSON", FileType = "video",
                Random_Id = "r" + title.GetHashCode(), FileName = "lesson.mp4", Duration = "60", hashed_Id = link == null ? "h" + course : null, VideoLink = link }) > 0);
            // Within a course made by this test, MAX(Video_Id) is the video just saved, provided
            // no other video was saved for it since.
            return Convert.ToInt32(Scalar("SELECT MAX(Video_Id) FROM Videos WHERE Course_Id = @p0", course));
        }

        static int Status(string table, string key, int id)
        {
            // Only the id is bound; the table and key names are pasted into the SQL text, so
            // callers pass literal names.
            return Convert.ToInt32(Scalar("SELECT ApprovalStatus FROM " + table + " WHERE " + key + " = @p0", id));
        }

        [Fact]
        public void NewProposalIsViewedApprovedOrRejectedAndTheTeacherMailed()
        {
            string email;
            int teacher = User("Tere", out email);
            string accepted = Unique("Pan"), refused = Unique("Queso");
            // Both proposals stay pending (approval 0), so both appear on /newcourses.
            int first = Course(teacher, accepted, 10m, 0), second = Course(teacher, refused, 0m, 0);
            SiteClient admin = Admin();

            Assert.Contains(accepted, admin.Get("/coursecontent/" + first).Html);
            // The 10m price renders as "$10.00".
            Assert.Equal("$10.00", admin.Text("price"));

            admin.Get("/newcourses");
            // Anchoring on the title between > and < picks the cell text rather than an attribute;
            // a name without a value posts that control as __EVENTTARGET.
            admin.Post(admin.Near(">" + accepted + "<", "lnkYes"));
            Assert.Equal(1, Status("Courses", "Course_Id", first));
            Assert.DoesNotContain(">" + accepted + "<", admin.Html);
            // Near runs on the page answered by the previous postback, because approving removed a
            // row and shifted the rest.
            admin.Post(admin.Near(">" + refused + "<", "lnkNo"));
            Assert.Equal(2, Status("Courses", "Course_Id", second));

            // Multiline lets ^ match each header line; the unique address keeps mails from other
            // runs out, so exactly one mail per decision means two.
            List<string> mails = SiteClient.Mails("welbefen", "^To: .*" + Regex.Escape(email));
            Assert.Equal(2, mails.Count);
            Assert.Contains(mails, m => m.Contains(accepted));
            Assert.Contains(mails, m => m.Contains(refused));

            // A client without the session cookies is sent to the sign-in page.
            Assert.Equal("/adminlogin", new SiteClient(Site).Get("/newcourses").Location);
        }

        [Fact]
        public void ApprovedCourseIsListedExportedEditedPutInTheWelcomeMailAndItsLessonPlayed()
        {
            int teacher = User("Tomás"), student = User("Sara");
            string title = Unique("Guitarra");
            int course = Course(teacher, title, 25m);
            int lesson = Lesson(course, "Acordes", "https://www.youtube.com/embed/abc");
            Assert.True(new BLVideoLessons().UpdateApprovalStatus(lesson.ToString(), 1) > 0);
            Assert.True(new BLCourse().InsertLearnings(student, course) > 0);
            SiteClient admin = Admin();

            string list = admin.Get("/admin/courseslist").Html;
            // Cells must follow one another with only whitespace between them, so a reordered or
            // extra column fails; the third cell is not checked.
            Assert.Matches(">" + title + "</a></td>\\s*<td>Tomás Prueba</td>\\s*<td>[^<]*</td>\\s*<td>25.00</td>\\s*<td>1</td>\\s*<td>1 / 0 / 1</td>", list);
            // After the export, Html holds the workbook bytes, which is why the next line loads
            // the list again before reading labels.
            Assert.Contains(title, Sheet(admin.Post("btn_exportcourseslist=Exportar a Excel")));

            int before = int.Parse(admin.Get("/admin/courseslist").Text("lbl_welcomecount"));
            string welcome = admin.Near(">" + title + "<", "chkwelcomeemail");
            // The lone name posts the checkbox as the event target and name=on ticks it; for
            // example, a count of 5 before must read 6 after.
            admin.Post(welcome, welcome + "=on");
            Assert.Equal(before + 1, int.Parse(admin.Text("lbl_welcomecount")));
            Assert.Contains(title, admin.Text("lbl_welcomecourses"));

            admin.Post(admin.Near(">" + title + "<", "lnkEdit"));
            Assert.Equal("/courselistdetails/" + course, admin.Location);
            // Follow loads the edit form so Value can read what it would post.
            Assert.Equal(title, admin.Follow().Value("txt_Coursetilte"));
            // These four validator scripts appear only because the client sends the browser
            // User-Agent.
            Assert.Equal(4, Regex.Matches(admin.Html, "\\.controltovalidate = ").Count);
            // Fields not named keep the values already in the form, which is why the teacher stays
            // unchanged below.
            admin.Post("txt_Coursetilte=" + title + " II", "txt_Price=30", "btn_Coursedetals_Update=Guardar");
            DataRow edited = new BLCourse().GetCourse(course).Tables[0].Rows[0];
            Assert.Equal(title + " II", edited["Title"]);
            // Decimal equality ignores scale, so a column value of 30.00 still equals 30m.
            Assert.Equal(30m, edited["TicketPrice"]);
            Assert.Equal(teacher, Convert.ToInt32(edited["User_Id"]));

            admin.Get("/admin/courseslist");
            // With before set, Near takes the last LinkButton1 ahead of the renamed title's link,
            // since that control precedes the title in the row.
            admin.Post(admin.Near(">" + title + " II</a>", "LinkButton1", true));
            string page = admin.Follow().Html;
            // The lesson address holds the lesson title in lower case ("Acordes" gives "acordes")
            // followed by its id.
            Assert.Contains("/admin/lessons/acordes/" + lesson, page);
            Assert.Contains("src=\"https://www.youtube.com/embed/abc\"", admin.Get("/admin/lessons/acordes/" + lesson).Html);
        }

        [Fact]
        public void PendingVideoAndAttachmentAreApprovedOneByOne()
        {
            string title = Unique("Cocina");
            int course = Course(User("Tere"), title);
            int video = Lesson(course, "Sofrito", null);
            Assert.True(new BLVideoLessons().SaveVideo(new PLVideoLesson { Course_Id = course, Title = "Promo", VideoGroup = "PROMO", FileType = "video",
                Random_Id = "p" + course, FileName = "promo.mp4", hashed_Id = "p" + course }) > 0);
            Assert.True(new BLVideoLessons().SaveFile(0, course, "Recetas", "abcdefghijkl", "recetas.pdf") > 0);
            int file = Convert.ToInt32(Scalar("SELECT MAX(Id) FROM Attachments WHERE Course_Id = @p0", course));
            SiteClient admin = Admin();

            admin.Get("/admin/videoapprovallist");
            // The redirect target is checked without following it; the next line loads the page
            // itself.
            Assert.Equal("/videoapproval/" + course, admin.Post(admin.Near(">" + title + "<", "lnkcoursetitle", true)).Location);
            admin.Get("/videoapproval/" + course);
            Assert.Contains("Sofrito", admin.Html);
            // The media source ends in /medias/p plus the course id, built from the promo video's
            // hashed_Id.
            Assert.Contains("src='http://127.0.0.1:8090/medias/p" + course + "/file'", admin.Html);
            admin.Post(admin.Near("Sofrito", "lnkApprove"));
            Assert.Equal(1, Status("Videos", "Video_Id", video));
            Assert.Contains("src='http://127.0.0.1:8090/medias/p" + course + "/file'", admin.Get("/admin/coursedetails/curso/" + course).Html);
            Assert.Contains("data-hash=\"h" + course + "\"", admin.Get("/admin/lessons/sofrito/" + video).Html);
            Assert.Contains("lessonvideo.src = 'http://127.0.0.1:8090/medias/' + ", admin.Html);
            admin.Get("/videoapproval/" + course);
            // Approving the video left the attachment pending, so approvals act on one row at a
            // time.
            Assert.Equal(0, Status("Attachments", "Id", file));
            admin.Post(admin.Near("recetas.pdf", "lnkApprove"));
            Assert.Equal(1, Status("Attachments", "Id", file));
        }

        [Fact]
        public void CourseReviewIsApprovedThenFlippedWithItsDate()
        {
            int student = User("Rita");
            string title = Unique("Canto");
            int course = Course(User("Tere"), title);
            Assert.True(new BLCourseReview().SaveCourseReview(new PLCourseReview { Course_Id = course, User_Id = student, RatingStar = 4,
                ReviewDescription = "Muy claro", ApprovalStatus = 0 }) > 0);
            int review = Convert.ToInt32(Scalar("SELECT CourseReview_Id FROM CourseReviews WHERE Course_Id = @p0", course));
            SiteClient admin = Admin();

            // Naming ddlCourses alone posts the dropdown as the event target, and its field
            // selects the course.
            admin.Get("/admin/coursereviews").Post("ddlCourses", "ddlCourses=" + course);
            Assert.Contains("Muy claro", admin.Html);
            admin.Post(admin.Near(">" + title + "<", "lnkReview"));
            Assert.Equal("/coursereviewaprrovaldetails/" + review, admin.Location);
            // An image button counts as pressed when its .x and .y coordinates are posted.
            admin.Follow().Post("ImageButton1.x=1");
            Assert.Equal(1, Status("CourseReviews", "CourseReview_Id", review));

            admin.Get("/admin/reviewsapprovedrejected").Post("ddlCourses", "ddlCourses=" + course);
            admin.Post(admin.Near(">" + title + "<", "lnkNo"));
            Assert.Equal(2, Status("CourseReviews", "CourseReview_Id", review));
            DateTime decided = Convert.ToDateTime(Scalar("SELECT ApprovedDate FROM CourseReviews WHERE CourseReview_Id = @p0", review));
            // Duration() makes the difference positive, so a clock behind or ahead of the server's
            // by less than an hour both pass.
            Assert.True((DateTime.Now - decided).Duration() < TimeSpan.FromHours(1), "approval date " + decided);

            // The status chosen in the radio list keeps filtering the next page.
            for (int i = 0; i < 22; i++)
                new BLCourseReview().SaveCourseReview(new PLCourseReview { Course_Id = course, User_Id = student, RatingStar = 3, ReviewDescription = "Reseña " + i, ApprovalStatus = 1 + i % 2 });
            // The 22 reviews alternate status 1 and 2 (i % 2), giving 11 of each; after choosing
            // Rejected, the next page must show that status only.
            admin.Get("/admin/reviewsapprovedrejected").Post("rdaction", "rdaction=Rejected").Post("lb_Next");
            // The suffix class allows the numbered IDs that repeated rows get.
            Assert.Matches("lblcurrentstatus[_0-9]*\">Rejected<", admin.Html);
            Assert.DoesNotMatch("lblcurrentstatus[_0-9]*\">Approved<", admin.Html);
        }

        [Fact]
        public void TestimonialIsApprovedPutOnTheHomePageAndRejectedFromItsPage()
        {
            int student = User("Lía"), teacher = User("Profe");
            string said = Unique("Aprendí mucho"), taught = Unique("Enseñar aquí");
            Assert.True(new BLUsers().userfeedback(student, said, 1, 0, 0) > 0);
            // The two calls differ only in their last argument; the test finds the first on
            // /admin/teacherfeedback and the second on /admin/teacherfeedbackapprovals.
            Assert.True(new BLUsers().userfeedback(teacher, taught, 1, 0, 1) > 0);
            int feedback = Convert.ToInt32(Scalar("SELECT Feedback_Id FROM Feedback WHERE User_Id = @p0", student));
            int teacherFeedback = Convert.ToInt32(Scalar("SELECT Feedback_Id FROM Feedback WHERE User_Id = @p0", teacher));
            SiteClient admin = Admin();

            admin.Get("/admin/teacherfeedback");
            // The page encodes text, so the search text is encoded the same way; for example, "í"
            // becomes "&#237;".
            admin.Post(admin.Near(WebUtility.HtmlEncode(said), "lnkYes"));
            Assert.Equal(1, Status("Feedback", "Feedback_Id", feedback));
            admin.Get("/admin/teacherfeedbackapprovals");
            admin.Post(admin.Near(WebUtility.HtmlEncode(taught), "lnkYes"));
            Assert.Equal(1, Status("Feedback", "Feedback_Id", teacherFeedback));

            int active = int.Parse(admin.Get("/admin/approvedrejectedfeedbacks").Text("lbl_activecount"));
            // Matching on the value picks this feedback's checkbox among all rows.
            string box = Regex.Match(admin.Html, "name=\"([^\"]*chkactive)\"[^>]*value=\"" + feedback + "\"").Groups[1].Value;
            // Neither an event target nor a button is named; the postback carries only the ticked
            // box, and the count rising shows the page still handled it.
            admin.Post(box + "=" + feedback);
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT IsActive FROM Feedback WHERE Feedback_Id = @p0", feedback)));
            Assert.Equal(active + 1, int.Parse(admin.Text("lbl_activecount")));
            Assert.Equal(Convert.ToInt32(new BLAdmin().TeacherActivecount().Tables[0].Rows[0][0]),
                int.Parse(admin.Get("/admin/approvedrejectedfeedbacksofteacher").Text("lbl_activecount")));

            admin.Get("/admin/approvedrejectedfeedbacks");
            admin.Post(admin.Near(WebUtility.HtmlEncode(said), "lnkFeedback", true));
            Assert.Equal("/admin/feedbackaprrovaldetails/" + feedback, admin.Location);
            Assert.Contains(WebUtility.HtmlEncode(said), admin.Follow().Html);
            // A second client with the same cookies opens the teacher's feedback, so the rejection
            // below must apply to the feedback of the page posted, not the one opened last.
            new SiteClient(Site) { Cookies = admin.Cookies, UserAgent = SiteClient.Chrome }.Get("/admin/feedbackaprrovaldetails/" + teacherFeedback); // a second tab
            admin.Post("ImageButton2.x=1");
            Assert.Equal("/admin/approvedrejectedfeedbacks", admin.Location);
            Assert.Equal(2, Status("Feedback", "Feedback_Id", feedback));
            Assert.Equal(1, Status("Feedback", "Feedback_Id", teacherFeedback));
            // Rejecting also clears IsActive, which the checkbox had set to 1.
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT IsActive FROM Feedback WHERE Feedback_Id = @p0", feedback)));
        }

        [Fact]
        public void UsersAreListedExportedAndDetailedAndSearchesLogged()
        {
            string email;
            int student = User("Nora", out email);
            string title = Unique("Fotografía");
            Assert.True(new BLCourse().InsertLearnings(student, Course(User("Tere"), title)) > 0);
            string word = Unique("ukelele");
            Assert.True(new BLtopcourseslist().SaveSearchWord(word, "10.0.0.9:5000", "Nora Prueba") > 0);
            SiteClient admin = Admin();

            admin.Get("/admin/allusers");
            Assert.Contains(email, admin.Html);
            Assert.Contains(email, Sheet(admin.Post("btn_exportuserlist=x")));
            // Loads the list again because Html still holds the first workbook.
            Assert.Contains(title, Sheet(admin.Get("/admin/allusers").Post("btn_exportusercourselist=x")));

            admin.Get("/admin/allusers");
            admin.Post(admin.Near(email, "lnkUser", true));
            Assert.Equal("/admin/alluserdetails/" + student, admin.Location);
            admin.Follow();
            Assert.Equal(email, admin.Text("EmailId"));
            Assert.Contains(">" + title + "</a>", admin.Html);

            // The search history shows the stored address without its port.
            Assert.Matches(word + "</td><td>course</td><td>Nora Prueba</td><td>10.0.0.9</td>", admin.Get("/admin/searchhistory").Html);
        }

        [Fact]
        public void RevenueIsListedByCourseAndARefundRecordedEditedInPlaceAndDeleted()
        {
            int teacher = User("Tomás"), student = User("Sofía");
            string title = Unique("Repostería");
            int course = Course(teacher, title, 30m);
            new BLCourseOrders().CreateOrder(student, "VISA", DateTime.Now, new List<string> { course.ToString() }, 1, "tx-" + course);
            SiteClient admin = Admin();

            admin.Get("/admin/paymentdetails").Post("ddlfiltertype", "ddlfiltertype=course");
            // The id dropdown is posted in its own postback after the filter type.
            admin.Post("ddlfilterid", "ddlfilterid=" + course);
            Assert.Matches(">" + title + "</td><td>Tomás Prueba</td><td>Sofía Prueba</td>\\s*<td>30.00</td>", admin.Html);
            Assert.Equal("30.00", admin.Text("lbl_totalamount"));
            Assert.Contains(title, Sheet(admin.Post("btn_exportreportrevenue=x")));

            admin.Get("/refunddetails/" + course).Post("ddlUsers", "ddlUsers=" + student);
            // The paid amount comes from the order for the 30m course.
            Assert.Equal("30.00", admin.Value("txtPaidAmount"));
            admin.Post("txtRefundAmount=10", "txtRefundDate=2026-12-10", "txtModeofpayment=Transferencia", "txtRefNo=R1",
                "txtComments=pedido", "btnSubmit=Guardar");
            Assert.Matches("Sofía Prueba</td><td>30.00</td><td>10.00</td><td>2026-12-10</td>", admin.Html);

            admin.Post(admin.Near("Sofía Prueba</td>", "lnkEdit"));
            Assert.Equal("10.00", admin.Value("txtRefundAmount"));
            // Exactly one option for the buyer shows the edit form doesn't list them twice.
            Assert.Single(Regex.Matches(admin.Html, ">" + WebUtility.HtmlEncode("Sofía Prueba") + "</option>").Cast<Match>());
            admin.Post("txtRefundAmount=12", "btnSubmit=Guardar");
            Assert.Matches("Sofía Prueba</td><td>30.00</td><td>12.00</td>", admin.Html);
            string refunds = "SELECT COUNT(*) FROM Refunds r JOIN PaymentHistory p ON p.PaymentHistoryId = r.PaymentHistoryId WHERE p.CourseId = @p0";
            // A count of 1 after the edit shows the refund was updated, not added again.
            Assert.Equal(1, Convert.ToInt32(Scalar(refunds, course)));

            admin.Post(admin.Near("Sofía Prueba</td>", "lnkDelete"));
            Assert.Equal(0, Convert.ToInt32(Scalar(refunds, course)));
            Assert.Contains("No hay reembolsos.", admin.Html);
        }

        [Fact]
        public void PaymentSettingsAreSavedAndTheAdministratorChangesItsPassword()
        {
            SiteClient admin = Admin("Vieja#1");
            admin.Get("/admin/paymentsettings").Post("txt_paypalemail=pagos@welbefen.example", "txt_commpercourse=12.5",
                "btn_savepaymentsettings=Guardar");
            // The 12.5 entered reads back as "12.50".
            Assert.Equal("12.50", admin.Get("/admin/paymentsettings").Value("txt_commpercourse"));
            Assert.Equal("pagos@welbefen.example", admin.Value("txt_paypalemail"));

            admin.Post("txtoldpassword=otra", "txtpassword=Nueva#2", "txtcnfmpassword=Nueva#2", "btnAdminchangepassword=x");
            Assert.Equal("La contraseña actual no es correcta.", admin.Text("lbloldpassword"));
            admin.Post("txtoldpassword=Vieja#1", "txtpassword=Nueva#2", "txtcnfmpassword=Nueva#2", "btnAdminchangepassword=x");
            Assert.Equal("Contraseña cambiada.", admin.Text("lblpassword"));

            string email = admin.Value("hdnadminemail");
            Assert.Equal("/newcourses", SignIn(email, "Nueva#2").Location);
            // The old password no longer signs in, so there is no redirect and Location is null.
            Assert.Null(SignIn(email, "Vieja#1").Location);
        }
    }
}
