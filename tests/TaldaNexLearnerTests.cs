/*
 * Drives the learner's side of the site end to end. Each test first builds its own members,
 * courses and lessons through the business layer classes. It then uses SiteClient to request pages
 * and handler actions over HTTP and asserts on the returned markup, redirects and status codes.
 * Some tests read the database back through the same classes to confirm a side effect. User stores
 * a hash of the shared Password, so SignedIn can later post that plain password to the login form.
 * Course approves the course and its lessons so they appear on public pages. Tests that put files
 * on disk remove the teacher's upload folder in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using BLWelbefen.classes;
using Xunit;
using ZennoRio.classes;

namespace Program.Tests
{
    /// <summary>
    /// The learner's side of the Welbefen site (003_TaldaNex) as a member uses it, served at
    /// http://127.0.0.1:8084 by `bash scripts/start.sh welbefen` with the payment stand-in on 8091.
    /// Teachers, courses and lessons are made through the business layer (their pages belong to the
    /// teacher's side); every test makes its own rows. System.Web stays out of the tests: under Mono it
    /// swaps the configuration system, and the data layer then finds no connection string.
    /// </summary>
    public class TaldaNexLearnerTests
    {
        const string Site = "http://127.0.0.1:8084";
        /// <summary>
        /// Plain text that User hashes when it creates a member and that SignedIn posts to the
        /// login form, so both sides always agree.
        /// </summary>
        const string Password = "secreto1";

        /// <summary>
        /// Appends the first 8 hex characters of a new GUID, for example "Piano 1a2b3c4d", so
        /// titles searched for in page text do not collide with rows left by earlier runs.
        /// </summary>
        static string Unique(string word) { return word + " " + Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>A member made through the business layer; Email returns its address.</summary>
        static int User(string firstName, string lastName, out string email)
        {
            // Twelve hex characters make the local part unique per call, and the out parameter
            // lets the test sign in as this member later.
            email = Guid.NewGuid().ToString("N").Substring(0, 12) + "@example.org";
            // Stores the MD5 hash produced by StringCryptography, while the login form sends the
            // plain Password, so sign-in only works if the site hashes the same way; returns the
            // id InsertNewUser gives the new member.
            return new BLUsers().InsertNewUser(new PLUsers { Email = email, Password = new StringCryptography().GetMD5HashData(Password),
                FirstName = firstName, LastName = lastName, Createddate = DateTime.Now });
        }

        static SiteClient SignedIn(string email)
        {
            // The Get comes before the Post so the post carries the login form's state; a rejected
            // login re-renders the page with 200, so only 302 Found counts as signed in.
            SiteClient v = new SiteClient(Site).Get("/login").Post("txt_chldsinginemail=" + email, "txt_chldsiginpwd=" + Password, "btn=Ingresar");
            Assert.Equal(HttpStatusCode.Found, v.Status);
            return v;
        }

        /// <summary>An approved course of the teacher with YouTube-link lessons (no duration) and, when given, timed lessons.</summary>
        static int Course(int teacher, string title, int category, decimal price, params string[] lessons)
        {
            BLCourse courses = new BLCourse();
            // The proposal's return value is only checked for being positive, not used as the
            // course id.
            Assert.True(courses.SubmitCourseProposal(new PLCourseProposal { CourseName = title, CourseDescription = "Desde cero",
                CategoryId = category, Price = price, User_Id = teacher, Language = "Español" }) > 0);
            // The new course is taken to be the teacher's highest Course_Id. That holds because
            // every test creates a fresh teacher whose only courses are the ones it makes.
            int course = courses.GetMyTeachings(teacher).Tables[0].AsEnumerable().Max(r => Convert.ToInt32(r["Course_Id"]));
            Assert.True(courses.Approval_Status(course, 1) > 0);
            // A lesson written as "Title|Duration" becomes an uploaded video with that duration,
            // for example "Acordes|120" gives title Acordes and duration "120". A bare title
            // becomes a link lesson whose embed address ends in the title's length, so "Escalas"
            // gives .../embed/7.
            foreach (string lesson in lessons)
                if (lesson.Contains("|"))
                    new BLVideoLessons().SaveVideo(new PLVideoLesson { Course_Id = course, Title = lesson.Split('|')[0], VideoGroup = "LESSON",
                        FileType = "video", Random_Id = "m" + course, FileName = "clase.mp4", Duration = lesson.Split('|')[1], hashed_Id = "h" + Guid.NewGuid().ToString("N").Substring(0, 10), thumbnail = "t.jpg" });
                else
                    courses.SaveVideoLessonAsLink(new PLVideoLesson { Course_Id = course, Title = lesson, VideoLink = "https://www.youtube.com/embed/" + lesson.Length });
            // Tables[1] holds the course's lessons; their ids are joined with commas and approved
            // in one call, which is skipped when there are none.
            DataTable videos = courses.GetMyCourses(course).Tables[1];
            if (videos.Rows.Count > 0)
                new BLVideoLessons().UpdateApprovalStatus(string.Join(",", videos.AsEnumerable().Select(r => r["Video_Id"].ToString())), 1);
            return course;
        }

        static int[] Lessons(int course)
        {
            // Returns ids in the order GetMyCourses lists the lessons; the player test expects the
            // link lesson at index 0 and the timed one at index 1.
            return new BLCourse().GetMyCourses(course).Tables[1].AsEnumerable().Select(r => Convert.ToInt32(r["Video_Id"])).ToArray();
        }

        static string SiteFile(string virtualPath)
        {
            // Maps a virtual path such as "/Upload/..." onto the site's source folder, so a test
            // can place a file where the running site will serve it.
            return Path.Combine(SiteClient.RepoRoot(), "003_TaldaNex/src" + virtualPath);
        }

        /// <summary>Whether a page of the list at url, followed page by page to its end, shows the title.</summary>
        static bool Listed(SiteClient v, string url, string title)
        {
            // Requests ?page=1, 2, ... and stops at the first page showing "no disponibles", the
            // empty-list text, returning true as soon as a page contains the title; if the title
            // is on page 3, three requests are made.
            for (int page = 1; !v.Get(url + "?page=" + page).Html.Contains("no disponibles"); page++)
                if (v.Html.Contains(title))
                    return true;
            return false;
        }

        [Fact]
        public void HomeShowsTheTopCoursesAndTheStudentStories()
        {
            string email;
            int student = User("Sofía", "Story", out email);
            string story = Unique("Aprendí muchísimo");
            // Posts a story as the new member; 1, 0, 0 go straight through to userfeedback.
            Assert.True(new BLUsers().userfeedback(student, story, 1, 0, 0) > 0);
            // Page 1 with size 100000 puts every pending feedback row on one page, so the new
            // member's row is found by User_Id.
            int feedback = Convert.ToInt32(new BLAdmin().UsersFeedbackForApproval(1, 100000).Tables[0].AsEnumerable()
                .First(r => Convert.ToInt32(r["User_Id"]) == student)["Feedback_Id"]);
            // Approves the feedback so the home page may show it.
            Assert.True(new BLAdmin().SetApprovalStatusforrejected(feedback, 1, 1) > 0);

            SiteClient home = new SiteClient(Site).Get("/");

            Assert.Equal(HttpStatusCode.OK, home.Status);
            // Each of the six top courses the business layer reports must have a link ending in
            // "/<id>'>" on the home page.
            foreach (DataRow course in new BLtopcourseslist().GetHomePageLoad(6).Tables[0].Rows)
                Assert.Contains("/" + course["Course_Id"] + "'>", home.Html);
            // The newest three stories: another test's story of the same second may come first.
            string[] slots = { "first", "second", "third" };
            // First throws if none of the three slots holds the story, which fails the test.
            string slot = slots.First(n => home.Text(n + "_disc") == story);
            // The name element shares the story's prefix, for example "second_disc" pairs with
            // "second_tutor_name".
            Assert.Equal("Sofía Story", home.Text(slot + "_tutor_name"));
        }

        [Fact]
        public void CatalogueListsEachCategoryAndFilterPageByPage()
        {
            string email;
            int teacher = User("Cata", "Logo", out email);
            string paid = Unique("Cocina paga"), free = Unique("Cocina gratis");
            // Category 3 is the one the URLs below call "cocina".
            int paidCourse = Course(teacher, paid, 3, 12m);
            Course(teacher, free, 3, 0m);
            SiteClient v = new SiteClient(Site);

            // Both courses are among the newest, so both appear on page 1 of the newest list and
            // the paid one is not on page 2.
            Assert.Contains(paid, v.Get("/cursos/cocina/nuevos").Html);
            Assert.Contains(free, v.Html);
            Assert.DoesNotContain(paid, v.Get("/cursos/cocina/nuevos?page=2").Html);
            Assert.True(Listed(v, "/cursos/todos/gratis", free));
            Assert.False(Listed(v, "/cursos/cocina/gratis", paid));
            Assert.True(Listed(v, "/cursos/cocina/pagados", paid));
            Assert.False(Listed(v, "/cursos/m%C3%BAsica", paid));
            // Course links take the form /cursos/<category>/<title lowercased, spaces as
            // hyphens>/<id>.
            Assert.Contains("/cursos/cocina/" + paid.ToLower().Replace(" ", "-") + "/" + paidCourse, v.Get("/cursos/todos/nuevos").Html);
            // The regex captures the page title with surrounding whitespace trimmed.
            Assert.Equal("Cursos - Cocina", Regex.Match(v.Get("/cursos/cocina").Html, "<title>\\s*([^<]*?)\\s*</title>").Groups[1].Value);
        }

        [Fact]
        public void SearchBoxFindsCoursesAndProfilesAndLogsTheCourseSearch()
        {
            string email;
            // A unique last name makes the profile link found below belong only to this teacher.
            string last = "Busca" + Guid.NewGuid().ToString("N").Substring(0, 6);
            int teacher = User("Tere", last, out email);
            string title = Unique("Fotografía nocturna");
            int course = Course(teacher, title, 2, 0m);
            SiteClient v = new SiteClient(Site);

            // The search handler answers with a redirect; its Location, resolved against Site,
            // must be the results page, which is then followed.
            v.Get("/handlers/learner.ashx?action=search&type=course&keyword=" + WebUtility.UrlEncode(title));
            Assert.Equal("/courses/search", new Uri(new Uri(Site), v.Location).AbsolutePath);
            v.Get(v.Location);
            Assert.Contains("/cursos/fotografía/" + title.ToLower().Replace(" ", "-") + "/" + course, v.Html);
            // Profile links are built from the first and last names, lowercased and joined with a
            // hyphen, followed by the user id.
            Assert.Contains("<a class=\"teacher\" href='/perfil/tere-" + last.ToLower() + "/" + teacher + "'>", v.Html);
            // A course search is logged: the keyword must appear as SearchText in the first 100
            // rows of the search log.
            Assert.Contains(new BLAdmin().Get_SearchPageWise("GetSearchPageWise", 1, 100).Tables[0].AsEnumerable(), r => r["SearchText"].ToString() == title);

            // A profile search: the results page then lists the profile and keeps the profile
            // option checked.
            v.Get("/handlers/learner.ashx?action=search&type=profile&keyword=" + last);
            v.Get("/courses/search");
            Assert.Contains("href='/perfil/tere-" + last.ToLower() + "/" + teacher + "'", v.Html);
            Assert.Matches("<input value=\"rd_profile\"[^>]*checked=\"checked\"", v.Html);
        }

        [Fact]
        public void CoursePageShowsPriceCartFreeAndEnrolledStatesAndTakesARatingAndAReview()
        {
            string teacherEmail, studentEmail;
            int teacher = User("Profe", "Curso", out teacherEmail), student = User("Alum", "Na", out studentEmail);
            int paid = Course(teacher, Unique("Negocios"), 4, 19.90m, "Intro");
            int free = Course(teacher, Unique("Cocina libre"), 3, 0m, "Primera");
            // Random_Id becomes the stored image's file name, which the promo path below repeats.
            new BLVideoLessons().SavePromoOptionImage(new PLVideoLesson { Course_Id = free, Title = "Imagen", VideoGroup = "PROMO", FileType = "image",
                Random_Id = "promo" + free + ".jpg", FileName = "promo.jpg" });
            string promo = "/Upload/" + teacherEmail + "/courses/promoimages/promo" + free + ".jpg";
            // The image file is written to disk so the course page's image points at a file that
            // exists.
            Directory.CreateDirectory(Path.GetDirectoryName(SiteFile(promo)));
            File.WriteAllText(SiteFile(promo), "jpg");
            try
            {
                // The middle slug is "x", yet the page opens, so the course is found by the
                // trailing id.
                SiteClient anonymous = new SiteClient(Site).Get("/cursos/negocios/x/" + paid);
                Assert.Equal("19.90", anonymous.Text("spn_course_price"));
                Assert.DoesNotContain("div_freeprice", anonymous.Html);
                // Call returns the handler's response text; "1" means the course went into the
                // anonymous visitor's cart, and the reloaded page then shows the in-cart button.
                Assert.Equal("1", anonymous.Call("cartadd", "courseid=" + paid));
                Assert.Contains(">En carrito de compras</button>", anonymous.Get("/cursos/negocios/x/" + paid).Html);

                SiteClient member = SignedIn(studentEmail);
                member.Get("/cursos/cocina/x/" + free);
                Assert.Contains("src=\"" + promo + "\"", member.Tag("img_default"));
                // Reads the id of the star-rating span and checks that the page script calls
                // starrating with that same id.
                Assert.Contains("starrating('" + Regex.Match(member.Html, "<span id=\"([^\"]*star_rating)\"").Groups[1].Value + "');", member.Html);
                Assert.Contains("div_freeprice", member.Html);
                // Enrolling in the paid course returns "0" and in the free course "1"; afterwards
                // the enrolled badge shows and the free-price block disappears.
                Assert.Equal("0", member.Call("enrol", "courseid=" + paid));
                Assert.Equal("1", member.Call("enrol", "courseid=" + free));
                member.Get("/cursos/cocina/x/" + free);
                Assert.Contains("display:block", member.Tag("spncourse_enrolled"));
                Assert.DoesNotContain("div_freeprice", member.Html);

                // "0" before any rating; after rating 4 the same call returns "4".
                Assert.Equal("0", member.Call("getrating", "courseid=" + free));
                Assert.True(int.Parse(member.Call("rate", "courseid=" + free, "rating=4")) > 0);
                Assert.Equal("4", member.Call("getrating", "courseid=" + free));
                string text = Unique("Muy claro");
                Assert.Equal("1", member.Call("review", "courseid=" + free, "rating=5", "comment=" + text));
                // A new review stays hidden until approved. Its id is found among reviews with
                // approval status 0, it is set to status 1, and only then does the page show it.
                Assert.DoesNotContain(text, member.Get("/cursos/cocina/x/" + free).Html);
                PLCourseReview review = new PLCourseReview { Course_Id = free, ApprovalStatus = 0, PageIndex = 1, PageSize = 100 };
                int id = Convert.ToInt32(new BLCourseReview().GetCourseReviews(review).Tables[0].AsEnumerable()
                    .First(r => r["ReviewDescription"].ToString() == text)["CourseReview_Id"]);
                new BLCourseReview().SetApprovalStatus(new PLCourseReview { CourseReview_Id = id, ApprovalStatus = 1, ApprovedDate = DateTime.Now });
                Assert.Contains(text, member.Get("/cursos/cocina/x/" + free).Html);
            }
            finally
            {
                // Runs even when an assertion fails; the teacher's e-mail is unique to this test,
                // so the deleted folder holds only its own files.
                Directory.Delete(SiteFile("/Upload/" + teacherEmail), true);
            }
        }

        [Fact]
        public void LessonPlayerPlaysSavesTheWatchedPartKeepsNotesAndDownloadsAttachments()
        {
            string teacherEmail, studentEmail;
            int teacher = User("Pro", "Fe", out teacherEmail), student = User("Es", "Tu", out studentEmail);
            // "Escalas" becomes a link lesson ending in embed/7; "Acordes|120" becomes a video
            // lesson 120 seconds long.
            int course = Course(teacher, Unique("Piano"), 1, 0m, "Escalas", "Acordes|120");
            int[] lessons = Lessons(course);
            BLVideoLessons videoLessons = new BLVideoLessons();
            // Saves an attachment with lesson 0, stored name "abcdefghijkl" and shown name
            // partitura.pdf. The site serves it from Upload/<teacher>/courses/<course>/<stored
            // name>.pdf, which the next lines create.
            Assert.True(videoLessons.SaveFile(0, course, "Partitura", "abcdefghijkl", "partitura.pdf") > 0);
            int file = Convert.ToInt32(videoLessons.GetAttachmentsByCourse(course).Tables[0].Rows[0]["Id"]);
            videoLessons.UpdateAttachmentsApprovalStatus(file.ToString(), 1);
            string stored = "/Upload/" + teacherEmail + "/courses/" + course + "/abcdefghijkl.pdf";
            Directory.CreateDirectory(Path.GetDirectoryName(SiteFile(stored)));
            File.WriteAllText(SiteFile(stored), "do re mi");
            try
            {
                SiteClient v = SignedIn(studentEmail);
                Assert.Equal("1", v.Call("enrol", "courseid=" + course));

                // A YouTube lesson plays in the frame; its lesson list has no duration and still renders.
                Assert.Equal("1", v.Call("progress", "videoid=" + lessons[0], "seconds=30"));
                v.Get("/cursos/m%C3%BAsica/piano/" + lessons[0] + "/clases");
                Assert.Equal(HttpStatusCode.OK, v.Status);
                // The jQuery script the page references must be served, checked by the banner at
                // the start of the file.
                Assert.StartsWith("/*! jQuery v1.10.2", v.Get(Regex.Match(v.Html, "<script src=\"(/Scripts/jquery[^\"]*)\"").Groups[1].Value).Html);
                Assert.Equal(HttpStatusCode.OK, v.Status);
                // A link to a lesson that is gone still opens the page.
                Assert.Equal(HttpStatusCode.OK, v.Get("/cursos/m%C3%BAsica/piano/" + int.MaxValue + "/clases").Status);
                Assert.Contains("\"VideoLink\":\"https://www.youtube.com/embed/7\"", v.Call("lesson", "videoid=" + lessons[0]));
                Assert.Contains("src=\"https://www.youtube.com/embed/7\"", v.Get("/courses/lessons?lessonid=" + lessons[0]).Tag("iframe_youtubelink"));

                // 60 of the lesson's 120 seconds watched: the course is not completed, and the
                // player shows 50% for the current video.
                Assert.Equal("1", v.Call("progress", "videoid=" + lessons[1], "seconds=60"));
                Assert.Equal(0, Convert.ToInt32(new BLCourse().GetMyLearnings(student).Tables[0].AsEnumerable().First(r => Convert.ToInt32(r["Course_Id"]) == course)["CompletedStatus"]));
                v.Get("/cursos/m%C3%BAsica/piano/" + lessons[1] + "/clases");
                Assert.Equal("50%", v.Text("divCurrentVideoProgressPercentage"));
                Assert.Equal("75%", v.Get("/courses/lessons?lessonid=" + lessons[1]).Text("spn_percentage"));

                // noteid=0 creates a note. Its new id is read from the notes JSON by matching the
                // text, saving with that id updates it, and deleting it leaves "[]".
                Assert.Equal("1", v.Call("notesave", "lessonid=" + lessons[1], "noteid=0", "notes=Do mayor"));
                string note = Regex.Match(v.Call("notes", "lessonid=" + lessons[1]), "\"Note_Id\":\"(\\d+)\",\"Note\":\"Do mayor\"").Groups[1].Value;
                Assert.NotEqual("", note);
                Assert.Equal("1", v.Call("notesave", "lessonid=" + lessons[1], "noteid=" + note, "notes=Re menor"));
                Assert.Contains("\"Note\":\"Re menor\"", v.Call("note", "noteid=" + note));
                Assert.Equal("1", v.Call("notedelete", "noteid=" + note));
                Assert.Equal("[]", v.Call("notes", "lessonid=" + lessons[1]));

                Assert.Contains("AttachmentsDownload.ashx?id=" + file + "&userid=" + student, v.Get("/courses/lessons?lessonid=" + lessons[1]).Html);
                // The signed-in student gets the file's text directly and a zip whose first two
                // bytes are "PK", the zip file signature.
                Assert.Equal("do re mi", v.Get("/handlers/AttachmentsDownload.ashx?id=" + file + "&userid=" + student).Html);
                v.Get("/handlers/courseattachment_zipdownload.ashx?id=" + course + "&userid=" + student);
                Assert.Equal("PK", Encoding.ASCII.GetString(v.Body, 0, 2));
                // a visitor who is not signed in is sent to sign in, not given the files
                Assert.EndsWith("/login", new SiteClient(Site).Get("/handlers/AttachmentsDownload.ashx?id=" + file + "&userid=" + student).Location);
                Assert.EndsWith("/login", new SiteClient(Site).Get("/handlers/courseattachment_zipdownload.ashx?id=" + course + "&userid=" + student).Location);
                // FileCount is 2 after the two signed-in downloads, one direct and one zipped; the
                // redirected anonymous requests are not counted.
                Assert.Equal(2, videoLessons.GetAttachments(file).Tables[0].Rows[0]["FileCount"]);

                // 120 seconds is the lesson's full duration; the learning row then shows the
                // course both started and completed.
                Assert.True(int.Parse(v.Call("progress", "videoid=" + lessons[1], "seconds=120")) > 0);
                DataRow learning = new BLCourse().GetMyLearnings(student).Tables[0].AsEnumerable().First(r => Convert.ToInt32(r["Course_Id"]) == course);
                Assert.Equal(1, Convert.ToInt32(learning["StartedStatus"]));
                Assert.Equal(1, Convert.ToInt32(learning["CompletedStatus"]));
            }
            finally
            {
                Directory.Delete(SiteFile("/Upload/" + teacherEmail), true);
            }
        }

        [Fact]
        public void CommunityListsAndSearchesClassmatesAndTheForumTakesTopicsCommentsAndReplies()
        {
            string teacherEmail, studentEmail, mateEmail;
            int teacher = User("Pro", "Foro", out teacherEmail), student = User("Yo", "Mismo", out studentEmail);
            string last = "Compa" + Guid.NewGuid().ToString("N").Substring(0, 6);
            int mate = User("Juan Carlos", last, out mateEmail);
            int course = Course(teacher, Unique("Guitarra"), 1, 0m, "Uno");
            // The classmate is enrolled directly through the business layer, the student through
            // the enrol handler.
            new BLCourse().InsertLearnings(mate, course);
            SiteClient v = SignedIn(studentEmail);
            v.Call("enrol", "courseid=" + course);

            v.Get("/community/" + course);
            // The space in "Juan Carlos" becomes a hyphen in the profile link.
            Assert.Contains("href='/perfil/juan-carlos-" + last.ToLower() + "/" + mate + "'", v.Html);
            v.Get("/community/" + course).Post("searchtext=" + last, "btn_search=Buscar");
            Assert.Contains("/" + mate + "'", v.Html);
            // A search that matches nobody shows the no-classmates block.
            v.Get("/community/" + course).Post("searchtext=nadie-" + last, "btn_search=Buscar");
            Assert.Contains("display:block", v.Tag("div_enrolledUsersnone"));

            string topic = Unique("Afinación");
            v.Get("/fourmdiscussion/" + course).Post("txt_topic=" + topic, "txt_discription=¿Cómo afino?", "btn_newdiscussion=Publicar");
            // The topic's id is read from the forum link whose text starts with the topic title.
            string topicId = Regex.Match(v.Html, "href='/forumindetail/(\\d+)'>" + topic).Groups[1].Value;
            Assert.NotEqual("", topicId);

            Assert.Equal("1", v.Call("comment", "topicid=" + topicId, "text=Con afinador"));
            v.Get("/forumindetail/" + topicId);
            Assert.Equal(topic, v.Text("txtDiscussionTopicTitle"));
            // Takes the first comment_id on the page, which is the only comment in this fresh
            // topic.
            string comment = Regex.Match(v.Html, "comment_id='(\\d+)'").Groups[1].Value;
            Assert.Equal("1", v.Call("reply", "commentid=" + comment, "text=Gracias"));
            Assert.Contains("\"Description\":\"Gracias\"", v.Call("replies", "commentid=" + comment));
            // After one reply, the detail page counts "1 respuestas".
            Assert.Contains("1 respuestas", v.Get("/forumindetail/" + topicId).Html);
        }

        [Fact]
        public void CartChecksOutAFreeCourseAtOnceAndAPaidOneThroughThePaymentServiceUnpaid()
        {
            string teacherEmail, studentEmail;
            int teacher = User("Ven", "Dedor", out teacherEmail), student = User("Com", "Prador", out studentEmail);
            int paid = Course(teacher, Unique("Fotos pro"), 2, 30m, "Luz");
            int gone = Course(teacher, Unique("Borrado"), 2, 10m, "Nada");
            SiteClient v = new SiteClient(Site);
            v.Call("cartadd", "courseid=" + paid);
            v.Call("cartadd", "courseid=" + gone);
            // 30 + 10 = 40 in the anonymous visitor's cart.
            Assert.Equal("40", v.Get("/cart").Text("spanTotalPrice"));
            Assert.Equal("1", v.Call("cartremove", "courseid=" + gone));
            v.Call("cartadd", "courseid=" + gone);
            // The course is re-added and then deleted, and the total drops to 30, so the cart
            // total leaves out courses that no longer exist.
            new BLCourse().DeleteCourse(gone);
            Assert.Equal("30", v.Get("/cart").Text("spanTotalPrice"));

            // Anonymous: checkout asks to sign in first.
            Assert.Equal("/login?redirect=/cart", new Uri(new Uri(Site), v.Get("/handlers/learner.ashx?action=pay").Location).PathAndQuery);
            SiteClient member = SignedIn(studentEmail);
            member.Call("cartadd", "courseid=" + paid);
            member.Get("/handlers/learner.ashx?action=pay");
            // Signed in, checkout redirects to the payment service on port 8091; the reference
            // code is taken from that address's query.
            Assert.StartsWith("http://127.0.0.1:8091/", member.Location);
            string reference = Regex.Match(member.Location, "referenceCode=([^&]*)").Groups[1].Value;
            member.Get(member.Location);
            // Following the payment service's redirect comes back with polResponseCode=5. The
            // response page shows the error block with the same reference, and no learning row is
            // created for the paid course.
            Assert.StartsWith(Site + "/checkoutresponse?polResponseCode=5", member.Location);
            member.Get(member.Location);
            Assert.Contains("display:block", member.Tag("errordiv"));
            Assert.Equal(reference, member.Text("spnRefNo"));
            Assert.Empty(new BLCourse().LearningsData(paid, student).Tables[0].Rows);

            // Wishlist and follow each return "1"; unfollow then empties the follow rows again.
            Assert.Equal("1", member.Call("wishlist", "courseid=" + paid));
            Assert.Contains(new BLCourse().GetMyWishlist(student).Tables[0].AsEnumerable(), r => Convert.ToInt32(r["Course_Id"]) == paid);
            Assert.Equal("1", member.Call("follow", "followid=" + teacher));
            Assert.NotEmpty(new BLUsers().getfollowdetails(student, teacher).Tables[0].Rows);
            Assert.Equal("1", member.Call("unfollow", "followid=" + teacher));
            Assert.Empty(new BLUsers().getfollowdetails(student, teacher).Tables[0].Rows);
            // An anonymous wishlist call returns "login" instead of "1".
            Assert.Equal("login", new SiteClient(Site).Call("wishlist", "courseid=" + paid));
        }
    }
}
