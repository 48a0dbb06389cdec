using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using BLWelbefen.classes;
using MySqlConnector;
using Xunit;
using ZennoRio.classes;

namespace Program.Tests
{
    /// <summary>
    /// Welbefen_CourseViews, Welbefen_ManageVideoLessons and Welbefen_ManageCommunity through the 009
    /// business layer against the MariaDB that scripts/db.sh starts. Users, courses, enrolments and
    /// reviews are made by the part-1 calls (Seed); every test makes its own rows.
    /// </summary>
    public class WelbefenCourseViewsTests
    {
        /// <summary>
        /// Rows the tests need that other procedures own, made through the part-1 business-layer calls;
        /// a new category by plain SQL (no call adds one), inactive so that no dropdown offers it.
        /// </summary>
        static class Seed
        {
            public static int User(string firstName, string lastName)
            {
                return new BLUsers().InsertNewUser(new PLUsers { Email = Guid.NewGuid().ToString("N") + "@example.org", Password = "x",
                    FirstName = firstName, LastName = lastName, Createddate = DateTime.Now });
            }

            public static int Category(out string name)
            {
                name = "Cat" + Guid.NewGuid().ToString("N");
                using (MySqlConnection c = new MySqlConnection(ConfigurationManager.ConnectionStrings["WelbefenDBConn"].ConnectionString))
                {
                    c.Open();
                    MySqlCommand command = new MySqlCommand("INSERT INTO Categories (CategoryName, ActiveStatus) VALUES (@name, 0); SELECT LAST_INSERT_ID()", c);
                    command.Parameters.AddWithValue("@name", name);
                    return Convert.ToInt32(command.ExecuteScalar());
                }
            }

            /// <summary>A course proposal of the teacher (its newest course), approved unless approval is 0.</summary>
            public static int Course(int teacher, string title, int category = 1, decimal price = 0m, int approval = 1)
            {
                BLCourse courses = new BLCourse();
                Assert.True(courses.SubmitCourseProposal(new PLCourseProposal { CourseName = title, CourseDescription = "Desde cero",
                    CategoryId = category, Price = price, User_Id = teacher, Language = "Español" }) > 0);
                int course = Convert.ToInt32(courses.GetMyTeachings(teacher).Tables[0].Rows[0]["Course_Id"]);
                if (approval > 0)
                    Assert.True(courses.Approval_Status(course, approval) > 0);
                return course;
            }

            public static void Enrol(int user, int course)
            {
                Assert.True(new BLCourse().InsertLearnings(user, course) > 0);
            }

            public static void Review(int user, int course, int stars)
            {
                Assert.True(new BLCourseReview().SaveCourseReview(new PLCourseReview { Course_Id = course, User_Id = user, RatingStar = stars,
                    ReviewDescription = "Muy bueno", ApprovalStatus = 1 }) > 0);
            }
        }

        static string Unique(string word) { return word + Guid.NewGuid().ToString("N").Substring(0, 8); }

        static int Save(BLVideoLessons lessons, int course, string group, string fileType, string title, string hashedId = null, string link = null, int videoId = 0)
        {
            PLVideoLesson video = new PLVideoLesson { Course_Id = course, Video_Id = videoId, Title = title, VideoGroup = group, FileType = fileType,
                Random_Id = hashedId ?? "img123456789.jpg", FileName = title + ".mp4", Duration = "120.5", hashed_Id = hashedId, thumbnail = "t.jpg", VideoLink = link };
            return fileType == "image" ? lessons.SavePromoOptionImage(video) : lessons.SaveVideo(video);
        }

        static int[] Ids(DataTable table, string column) { return table.AsEnumerable().Select(r => Convert.ToInt32(r[column])).ToArray(); }

        [Fact]
        public void HomePageListsTheTopCoursesWithTheirReviewsAndTheApprovedStories()
        {
            int teacher = Seed.User("Tere", "Sa"), student = Seed.User("Estu", "Diante");
            int course = Seed.Course(teacher, Unique("Canto "));
            Seed.Enrol(student, course);
            Seed.Review(student, course, 5);
            Assert.True(new BLUsers().userfeedback(student, "Muy buena web", 1, 0, 0) > 0);
            int feedback = Convert.ToInt32(new BLAdmin().UsersFeedbackForApproval(1, 1000).Tables[0].AsEnumerable()
                .First(r => Convert.ToInt32(r["User_Id"]) == student)["Feedback_Id"]);
            Assert.True(new BLAdmin().SetApprovalStatusforrejected(feedback, 1, 1) > 0);

            DataSet home = new BLtopcourseslist().GetHomePageLoad(100000);
            Assert.Equal(2, home.Tables.Count);
            DataRow row = home.Tables[0].AsEnumerable().Single(r => Convert.ToInt32(r["Course_Id"]) == course);
            Assert.Equal(5m, row["rating"]);
            Assert.Equal(1L, row["ReviewsCount"]);
            Assert.Equal("Música", row["categoryname"]);
            Assert.Equal("Muy buena web", home.Tables[1].Rows[0]["FeedbackDescription"]);
            Assert.True((bool)home.Tables[1].Rows[0]["IsActive"]);
        }

        [Fact]
        public void CatalogueFiltersACategoryAndPagesThroughIt()
        {
            string slug;
            int category = Seed.Category(out slug);
            slug = slug.ToLower();
            int teacher = Seed.User("Pro", "Fe"), student = Seed.User("Alum", "No");
            int free = Seed.Course(teacher, Unique("Libre "), category);
            int paid = Seed.Course(teacher, Unique("Pago "), category, 25m);
            int popular = Seed.Course(teacher, Unique("Popular "), category, 10m);
            Seed.Course(teacher, Unique("Pendiente "), category, 0m, 0);
            Seed.Enrol(student, popular);
            new BLCourse().CourseDetails(paid);
            new BLCourse().CourseDetails(paid);
            BLtopcourseslist list = new BLtopcourseslist();

            DataSet page1 = list.SortingList("CourseListViewByCategory", slug, 1, 2), page2 = list.SortingList("CourseListViewByCategory", slug, 2, 2);
            Assert.Equal(2, page1.Tables[0].Rows.Count);
            Assert.Single(page2.Tables[0].Rows);
            Assert.Equal(3L, page1.Tables[0].Rows[0]["RecordCount"]);
            Assert.Equal(new[] { free, paid, popular }, Ids(page1.Tables[0], "Course_Id").Concat(Ids(page2.Tables[0], "Course_Id")).OrderBy(i => i));

            Assert.Equal(paid, Ids(list.SortingList("Mostviewed", slug, 1, 6).Tables[0], "Course_Id")[0]);
            Assert.Equal(popular, Ids(list.SortingList("GetPopularCourses", slug, 1, 6).Tables[0], "Course_Id")[0]);
            Assert.Equal(new[] { free }, Ids(list.SortingList("GetFreeCourses", slug, 1, 6).Tables[0], "Course_Id"));
            Assert.Equal(new[] { paid, popular }, Ids(list.SortingList("GetPaidCourses", slug, 1, 6).Tables[0], "Course_Id"));
            Assert.Equal(new[] { popular, paid, free }, Ids(list.SortingList("GetNewCourses", slug, 1, 6).Tables[0], "Course_Id"));

            // The ...All actions ignore "todos" and take every category.
            Assert.Contains(free, Ids(list.SortingList("GetFreeCoursesAll", "todos", 1, 100000).Tables[0], "Course_Id"));
            Assert.DoesNotContain(free, Ids(list.SortingList("GetPaidCoursesAll", "todos", 1, 100000).Tables[0], "Course_Id"));
            DataTable all = list.top12courseslist("CourseListViewByPages", 1, 6).Tables[0];
            Assert.Equal(Math.Min(6, Convert.ToInt32(all.Rows[0]["RecordCount"])), all.Rows.Count);
        }

        [Fact]
        public void ASearchIsLoggedWithItsTypeAndFindsCoursesAndProfiles()
        {
            string word = Unique("Ukelele");
            int teacher = Seed.User(word, "Maestro");
            int course = Seed.Course(teacher, "Curso de " + word);
            BLtopcourseslist list = new BLtopcourseslist();

            Assert.True(list.SaveSearchWord(word, "10.0.0.7", "Anonymous") > 0);
            DataRow logged = new BLAdmin().Get_SearchPageWise("GetSearchPageWise", 1, 10).Tables[0].AsEnumerable().First(r => (string)r["SearchText"] == word);
            Assert.Equal("10.0.0.7", logged["IP Address"]);
            Assert.Equal("course", logged["SearchType"]);
            Assert.Equal(new[] { course }, Ids(list.searchlist("GetsearchList", word, 1, 6).Tables[0], "Course_Id"));
            Assert.Equal(new[] { teacher }, Ids(list.searchlist("GetsearchListProfile", word, 1, 6).Tables[0], "User_Id"));
        }

        [Fact]
        public void CourseDetailShowsPromoLessonsAndTheEnrolledFreeAndCartStates()
        {
            int teacher = Seed.User("Doc", "Ente"), student = Seed.User("Apren", "Diz");
            int course = Seed.Course(teacher, Unique("Fotos "), 2);
            BLVideoLessons lessons = new BLVideoLessons();
            Assert.True(Save(lessons, course, "PROMO", "video", "Promo", "promohash") > 0);
            Assert.True(Save(lessons, course, "PROMO", "image", "Imagen") > 0);
            Save(lessons, course, "LESSON", "video", "Clase 1", "hash1");
            DataTable media = new BLCourse().GetMyCourses(course).Tables[1];
            Assert.True(lessons.UpdateApprovalStatus(string.Join(",", Ids(media, "Video_Id")), 1) > 0);
            Seed.Enrol(student, course);

            DataSet detail = new BLCourse().CourseDetails(course);
            Assert.Equal(3, detail.Tables.Count);
            Assert.Equal(new[] { "image", "video" }, detail.Tables[0].AsEnumerable().Select(r => (string)r["FileType"]));
            Assert.Equal("img123456789.jpg", detail.Tables[0].Rows[0]["Random_Id"]);
            Assert.Equal("promohash", detail.Tables[0].Rows[1]["PromoVideoRandom_Id"]);
            Assert.Equal("0.00", detail.Tables[0].Rows[0]["TicketPrice"].ToString());
            Assert.Equal("Fotografía", detail.Tables[1].Rows[0]["CategoryName"]);
            Assert.Equal("hash1", detail.Tables[2].Rows[0]["hashed_Id"]);
            Assert.Equal("02:00", detail.Tables[2].Rows[0]["VideoDuration"]);
            Assert.Equal(1L, detail.Tables[2].Rows[0]["StudentEnrolled"]);
            Assert.Equal(3, new BLCourse().ApprovedCourseDetails(course).Tables.Count);

            Assert.NotEmpty(new BLCourse().LearningsData(course, student).Tables[0].Rows);
            Assert.Empty(new BLCourse().LearningsData(course, teacher).Tables[0].Rows);

            DataTable cart = new BLCourse().GetCartCourseDetails(new List<string> { course.ToString() }, true);
            Assert.Equal("Doc Ente", cart.Rows[0]["AuthorName"]);
            Assert.Equal("0.00", cart.Rows[0]["Price"]);
            Assert.EndsWith("/" + Ids(detail.Tables[2], "Video_Id")[0] + "/clases", (string)cart.Rows[0]["CourseUrl"]);
        }

        [Fact]
        public void LessonsPromoMediaAndAttachmentsAreSavedListedAndRemoved()
        {
            int teacher = Seed.User("Pro", "Mo");
            int course = Seed.Course(teacher, Unique("Cocina "), 3);
            BLVideoLessons lessons = new BLVideoLessons();
            BLCourse courses = new BLCourse();

            Assert.True(Save(lessons, course, "LESSON", "video", "Clase video", "lessonhash") > 0);
            Assert.True(courses.SaveVideoLessonAsLink(new PLVideoLesson { Course_Id = course, Title = "Clase enlace", VideoLink = "https://www.youtube.com/embed/abc" }) > 0);
            Assert.True(Save(lessons, course, "PROMO", "image", "Imagen") > 0);
            Assert.True(Save(lessons, course, "PROMO", "video", "Promo", "promo1") > 0);
            // A second promo video replaces the first; the image stays apart.
            Assert.True(Save(lessons, course, "PROMO", "video", "Promo 2", "promo2") > 0);

            DataSet mine = courses.GetMyCourses(course);
            Assert.Equal(3, mine.Tables.Count);
            Assert.Equal("lessonhash", mine.Tables[1].Select("VideoGroup='LESSON' AND Title='Clase video'")[0]["hashed_Id"]);
            Assert.Equal("https://www.youtube.com/embed/abc", mine.Tables[1].Select("VideoGroup='LESSON' AND Title='Clase enlace'")[0]["VideoLink"]);
            Assert.Equal("promo2", mine.Tables[1].Select("VideoGroup='PROMO' AND FileType='video'").Single()["hashed_Id"]);
            DataRow image = mine.Tables[1].Select("VideoGroup='PROMO' AND FileType='image'").Single();
            Assert.Equal("promo2", courses.GetVideoDetail(Convert.ToInt32(mine.Tables[1].Select("FileType='video' AND VideoGroup='PROMO'")[0]["Video_Id"])).Tables[0].Rows[0]["hashed_Id"]);

            Assert.True(courses.RemovePromoVideo(course) > 0);
            Assert.True(lessons.DeleteVideoInfo(Convert.ToInt32(image["Video_Id"])) > 0);
            Assert.Empty(courses.GetMyCourses(course).Tables[1].Select("VideoGroup='PROMO'"));

            Assert.True(lessons.SaveFile(0, course, "Recetas", "abcdefghijkl", "recetas.pdf") > 0);
            DataSet files = lessons.GetAttachmentsByCourse(course);
            Assert.Equal(2, files.Tables.Count);
            int file = Convert.ToInt32(files.Tables[0].Rows[0]["Id"]);
            Assert.Equal("Recetas", files.Tables[0].Rows[0]["Title"]);
            Assert.Equal(courses.GetMyCourses(course).Tables[0].Rows[0]["Email"], files.Tables[1].Rows[0]["Email"]);
            DataRow attachment = lessons.GetAttachments(file).Tables[0].Rows[0];
            Assert.Equal("/Upload/" + files.Tables[1].Rows[0]["Email"] + "/courses/" + course + "/abcdefghijkl.pdf", attachment["FilePath"]);

            lessons.InsertAttachmentsDownloadHistory(file, teacher);
            Assert.Equal(1, lessons.GetAttachments(file).Tables[0].Rows[0]["FileCount"]);
        }

        [Fact]
        public void WatchedSecondsAndNotesAreKeptPerUserAndLesson()
        {
            int teacher = Seed.User("Pro", "Gress"), student = Seed.User("Lec", "Tor");
            int course = Seed.Course(teacher, Unique("Piano "));
            BLVideoLessons lessons = new BLVideoLessons();
            Save(lessons, course, "LESSON", "video", "Escalas", "h1");
            Save(lessons, course, "LESSON", "video", "Acordes", "h2");
            int[] videos = Ids(new BLCourse().GetMyCourses(course).Tables[1], "Video_Id");
            lessons.UpdateApprovalStatus(string.Join(",", videos), 1);

            Assert.True(lessons.InsertVideoDuration("60.25", videos[0], student) > 0);
            lessons.InsertVideoDuration("30", videos[0], student);
            DataSet lesson = lessons.VideoLessons(videos[0], student);
            Assert.Equal(2, lesson.Tables.Count);
            Assert.Equal(course, Convert.ToInt32(lesson.Tables[0].Rows[0]["Course_Id"]));
            Assert.Equal(new[] { 60.25m, 0m }, lesson.Tables[1].AsEnumerable().Select(r => r.Field<decimal>("DurationCompleted")));
            Assert.Equal(241m, lesson.Tables[1].AsEnumerable().Sum(r => r.Field<decimal>("durationdecimal")));
            Assert.Equal(0m, lessons.VideoLessons(videos[0], teacher).Tables[1].Rows[0].Field<decimal>("DurationCompleted"));

            Assert.True(lessons.SaveNote(videos[0], "Practicar do mayor", student, 0) > 0);
            DataRow note = lessons.GetNotes(videos[0], student).Tables[0].Rows[0];
            Assert.True(lessons.SaveNote(videos[0], "Practicar re mayor", student, Convert.ToInt32(note["Note_Id"])) > 0);
            Assert.Equal("Practicar re mayor", lessons.GetNotes(Convert.ToInt32(note["Note_Id"])).Tables[0].Rows[0]["Note"]);
            Assert.True(lessons.DeleteNote(Convert.ToInt32(note["Note_Id"])) > 0);
            Assert.Empty(lessons.GetNotes(videos[0], student).Tables[0].Rows);
        }

        [Fact]
        public void PendingVideosAreListedForTheAdministratorAndApproved()
        {
            int teacher = Seed.User("Pen", "Diente");
            int course = Seed.Course(teacher, Unique("Jazz "));
            BLVideoLessons lessons = new BLVideoLessons();
            Save(lessons, course, "PROMO", "video", "Promo", "ph");
            Save(lessons, course, "LESSON", "video", "Clase", "lh");

            DataSet pending = lessons.PendingVideos(course);
            Assert.Equal(2, pending.Tables.Count);
            Assert.Equal("ph", pending.Tables[0].Rows[0]["hashed_Id"]);
            Assert.Equal("lh", pending.Tables[1].Rows[0]["hashed_Id"]);
            Assert.Contains(course, Ids(new BLAdmin().GetPendingVideos(1, 100000).Tables[0], "Course_Id"));

            string ids = pending.Tables[0].Rows[0]["Video_Id"] + "," + pending.Tables[1].Rows[0]["Video_Id"];
            Assert.Equal(2, lessons.UpdateApprovalStatus(ids, 1));
            Assert.Empty(lessons.PendingVideos(course).Tables[1].Rows);
            Assert.DoesNotContain(course, Ids(new BLAdmin().GetPendingVideos(1, 100000).Tables[0], "Course_Id"));
            DataSet approved = lessons.ApprovedVideoLessons(Convert.ToInt32(pending.Tables[1].Rows[0]["Video_Id"]));
            Assert.Equal(2, approved.Tables.Count);
            Assert.Equal("lh", approved.Tables[1].Rows.Cast<DataRow>().Single()["hashed_Id"]);
        }

        [Fact]
        public void ClassmatesAreListedAndSearchedAndTheForumTakesTopicsCommentsAndReplies()
        {
            int teacher = Seed.User("Due", "Ño"), me = Seed.User("Yo", "Mismo"), mate = Seed.User("Compa", Unique("Ñero"));
            int course = Seed.Course(teacher, Unique("Baile "));
            Seed.Enrol(me, course);
            Seed.Enrol(mate, course);
            BLCommnuity community = new BLCommnuity();

            DataSet classmates = community.GetEnrolledUser(course, 10, 1, me);
            Assert.Equal(new[] { mate }, Ids(classmates.Tables[0], "User_Id"));
            Assert.Equal("Due Ño", classmates.Tables[1].Rows[0]["UserName"]);
            Assert.Single(community.GetEnrolledUser(course, 10, 1, "compa", me).Tables[0].Rows);
            Assert.Empty(community.GetEnrolledUser(course, 10, 1, "nadie", me).Tables[0].Rows);

            Assert.True(community.savediscussion(me, course, "Dudas", "¿Cómo se empieza?") > 0);
            DataSet topics = community.GetDiscussionTopics(course, 10, 1);
            Assert.Equal(2, topics.Tables.Count);
            int topic = Convert.ToInt32(topics.Tables[0].Rows[0]["DiscussionTopic_Id"]);
            Assert.IsType<DateTime>(topics.Tables[0].Rows[0]["CreatedDate"]);

            Assert.True(community.AddComment(topic, "Con calma", 1, mate) > 0);
            DataSet detail = community.GetDiscussionDetailAndComment(topic);
            Assert.Equal(3, detail.Tables.Count);
            Assert.Equal("¿Cómo se empieza?", detail.Tables[0].Rows[0]["Description"]);
            Assert.Equal(1L, detail.Tables[0].Rows[0]["CommentsCount"]);
            Assert.Equal(course, Convert.ToInt32(detail.Tables[0].Rows[0]["course_id"]));
            Assert.Equal(teacher, Convert.ToInt32(detail.Tables[2].Rows[0]["User_Id"]));

            int comment = Convert.ToInt32(detail.Tables[1].Rows[0]["Comment_Id"]);
            Assert.True(community.AddCommentResponse(comment, "Gracias", 1, me) > 0);
            Assert.Equal("Gracias", community.GetCommentResponse(comment).Tables[0].Rows[0]["Description"]);
        }
    }
}
