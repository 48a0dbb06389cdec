using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using BLWelbefen.classes;
using DLWelbefen.classes;
using MySqlConnector;
using Xunit;
using ZennoRio.classes;
using ZennoRio.Enumerator;

namespace Program.Tests
{
    /// <summary>The Welbefen procedures (006_DLWelbefenclasses/database) through the 009 business layer.</summary>
    public class WelbefenDatabaseTests
    {
        static readonly StringCryptography Crypto = new StringCryptography();

        static string NewEmail(string who)
        {
            return who + "-" + Guid.NewGuid().ToString("N").Substring(0, 12) + "@example.org";
        }

        static int NewUser(string firstName, string email = null, string password = "secreto1")
        {
            PLUsers user = new PLUsers { Email = email ?? NewEmail(firstName), Password = Crypto.GetMD5HashData(password),
                FirstName = firstName, LastName = "Pérez", Createddate = DateTime.Now };
            return new BLUsers().InsertNewUser(user);
        }

        // A course proposal of the teacher; the teacher's newest course is the one just submitted.
        static int NewCourse(int teacherId, decimal price, string title = "Cocina peruana")
        {
            PLCourseProposal proposal = new PLCourseProposal { CourseName = title, CourseDescription = "Desde cero", CategoryId = 3,
                Price = price, User_Id = teacherId, Language = "Español" };
            Assert.True(new BLCourse().SubmitCourseProposal(proposal) > 0);
            return Convert.ToInt32(new BLCourse().GetMyTeachings(teacherId).Tables[0].Rows[0]["Course_Id"]);
        }

        [Fact]
        public void RegisterSignInAndEditTheProfile()
        {
            string email = NewEmail("lucia");
            int id = NewUser("Lucía", email);
            Assert.True(id > 0);
            Assert.Equal(0, NewUser("Otra", email));

            BLUsers users = new BLUsers();
            DataSet right = users.GetSignInDetails(new PLUsers { Email = email, Password = Crypto.GetMD5HashData("secreto1") });
            Assert.Equal(id, Convert.ToInt32(right.Tables[0].Rows[0]["User_Id"]));
            Assert.Equal("Lucía", right.Tables[0].Rows[0]["FirstName"]);
            Assert.Empty(users.GetSignInDetails(new PLUsers { Email = email, Password = Crypto.GetMD5HashData("otra") }).Tables[0].Rows.Cast<DataRow>());

            userprofile profile = new userprofile { PUserId = id, userFirstName = "Lucía", userLastName = "Gómez", userEmailaddress = email,
                Title = "Chef", Description = "Cocino", Country = "Perú", Language = "Español", facebookurl = "fb/lucia",
                Twitterurl = "tw/lucia", Linkedinurl = "in/lucia", city = "Lima", datemodified = DateTime.Now };
            Assert.True(users.UpdateProfileTable(profile) > 0);
            DataRow row = users.viewprofile(id).Tables[0].Rows[0];
            Assert.Equal(new object[] { "Gómez", "Chef", "Lima", "in/lucia" }, new[] { row["LastName"], row["Headline"], row["City"], row["LinkedInAccount"] });
            Assert.Equal(id, Convert.ToInt32(users.GetUserId(email).Tables[0].Rows[0]["User_Id"]));
            // @id is the output of a sign-up and the input of the PayPal actions.
            Assert.True(users.insertpaypal("pagos@example.org", id, DateTime.Now) > 0);
            Assert.Equal("pagos@example.org", users.getpaypalaccount(id).Tables[0].Rows[0]["PaypalEmail"]);

            // The seeded administrator signs in with the password hashed the same way.
            DataSet admin = new DLAdmin().GetAdminDetails(new PLAdmin { Admin_Email = "admin@welbefen.local", Admin_Password = Crypto.GetMD5HashData("Admin#Welbefen1") });
            Assert.Single(admin.Tables[0].Rows.Cast<DataRow>());
        }

        [Fact]
        public void ForgotPasswordTokenLeadsToANewPassword()
        {
            string email = NewEmail("mario");
            int id = NewUser("Mario", email);
            BLUsers users = new BLUsers();
            string token = Guid.NewGuid().ToString("N");
            Assert.True(users.InsertPasswordTokenData(new PLUsers { UserId = id, TokenData = token, ExpirtyDate = DateTime.Now.AddHours(1) }) > 0);
            string expired = Guid.NewGuid().ToString("N");
            users.InsertPasswordTokenData(new PLUsers { UserId = id, TokenData = expired, ExpirtyDate = DateTime.Now.AddHours(-1) });

            Assert.Equal(id, Convert.ToInt32(users.GetForgotUser_Id(token).Tables[0].Rows[0]["User_Id"]));
            Assert.Equal(0, users.GetForgotUser_Id(expired).Tables[0].Rows.Count);

            Assert.True(users.UpdateUserPwd(new PLUsers { UserId = id, Password = Crypto.GetMD5HashData("nueva123"), ModifiedDate = DateTime.Now }) > 0);
            Assert.Equal(1, users.GetSignInDetails(new PLUsers { Email = email, Password = Crypto.GetMD5HashData("nueva123") }).Tables[0].Rows.Count);
            Assert.Equal(0, users.GetSignInDetails(new PLUsers { Email = email, Password = Crypto.GetMD5HashData("secreto1") }).Tables[0].Rows.Count);
            Assert.Equal(0, users.GetForgotUser_Id(token).Tables[0].Rows.Count);
        }

        [Fact]
        public void CourseProposalIsApprovedAndEdited()
        {
            int teacher = NewUser("Teresa");
            int course = NewCourse(teacher, 19.90m);
            BLCourse courses = new BLCourse();
            DataRow mine = courses.GetMyTeachings(teacher).Tables[0].Rows[0];
            Assert.Equal(new object[] { "Cocina", "0", "Teresa" }, new object[] { mine["CategoryName"], mine["ApprovalStatus"].ToString(), mine["FirstName"] });

            Assert.True(courses.Approval_Status(course, 1) > 0);
            // An edit sends the course id as text and the editor's own id, which must not take the course over.
            PLCourseProposal edit = new PLCourseProposal { CourseId = course.ToString(), CourseName = "Cocina criolla", CourseDescription = "Nueva",
                CategoryId = 4, Price = 25m, User_Id = 999999, Language = "Inglés", Approvalstatus = 1 };
            Assert.True(courses.UpdateCourseProposal(edit) > 0);
            DataRow row = courses.GetCourse(course).Tables[0].Rows[0];
            Assert.Equal(new object[] { "Cocina criolla", "Negocios", "25.00", "Inglés", teacher, 1 },
                new object[] { row["Title"], row["CategoryName"], row["TicketPrice"].ToString(), row["Language"], Convert.ToInt32(row["User_Id"]), Convert.ToInt32(row["ApprovalStatus"]) });
            Assert.Equal(new[] { "Música", "Fotografía", "Cocina", "Negocios" },
                courses.GetCategory(Category.Active).Tables[0].AsEnumerable().Select(r => (string)r["CategoryName"]).ToArray());
        }

        [Fact]
        public void WishlistAndEnrolment()
        {
            int course = NewCourse(NewUser("Teo"), 0m);
            int other = NewCourse(NewUser("Tania"), 0m);
            int student = NewUser("Sara");
            BLCourse courses = new BLCourse();

            Assert.True(courses.InsertWishlist(student, course) > 0);
            Assert.Equal(course, Convert.ToInt32(courses.GetMyWishlist(student).Tables[0].Rows[0]["Course_Id"]));
            Assert.True(courses.RemoveWishlist(student, course) > 0);
            Assert.Equal(0, courses.GetMyWishlist(student).Tables[0].Rows.Count);

            Assert.True(courses.InsertLearnings(student, course) > 0);
            Assert.Equal(0, courses.InsertLearnings(student, course));
            Assert.Equal(2, courses.InsertLearnings(student, course + "," + other).Tables[0].Rows.Count);
            Assert.Equal(new[] { course, other }.OrderBy(i => i),
                courses.GetMyLearnings(student).Tables[0].AsEnumerable().Select(r => Convert.ToInt32(r["Course_Id"])).OrderBy(i => i));
        }

        [Fact]
        public void OrderPaymentAndRefundAreListedPerCourseAndTeacher()
        {
            int teacher = NewUser("Tomás");
            int course = NewCourse(teacher, 30m);
            int student = NewUser("Sofía");
            string reference = new BLCourseOrders().CreateOrder(student, "VISA", DateTime.Now, new List<string> { course.ToString() }, 1, "tx-1");
            using (MySqlConnection c = new MySqlConnection(ConfigurationManager.ConnectionStrings["WelbefenDBConn"].ConnectionString))
            {
                c.Open();
                MySqlCommand q = new MySqlCommand("SELECT CourseIds FROM Orders WHERE RandomOrderId = @r", c);
                q.Parameters.AddWithValue("@r", reference);
                Assert.Equal(course.ToString(), q.ExecuteScalar());
            }
            // A declined order records no payment.
            new BLCourseOrders().CreateOrder(NewUser("Rita"), "VISA", DateTime.Now, new List<string> { course.ToString() }, 6, "tx-2");
            Assert.False(string.IsNullOrEmpty(new BLCourseOrders().GetResponseDescription("6")));

            BLAdmin admin = new BLAdmin();
            DataTable byCourse = admin.PaymentHistoryByCourse(course).Tables[0];
            Assert.Equal("30.00", byCourse.Rows.Cast<DataRow>().Single()["Paidamount"].ToString());
            Assert.Single(admin.PaymentHistoryByTeacher(teacher).Tables[0].Rows.Cast<DataRow>());
            Assert.True(admin.PaymentHistory().Tables.Count >= 3);
            Assert.Equal(student, Convert.ToInt32(admin.GetSubscribedUsers(course).Rows.Cast<DataRow>().Single()["User_Id"]));

            Assert.True(admin.SaveRefundDetails("10.00", "Transferencia", "REF-1", "Curso duplicado", DateTime.Today, student, course) > 0);
            Assert.Equal("10.00", admin.RefundHistory("course", course).Tables[0].Rows.Cast<DataRow>().Single()["RefundAmount"].ToString());
            Assert.Single(admin.RefundHistory("teacher", teacher).Tables[0].Rows.Cast<DataRow>());
            DataRow paged = admin.RefundHistory("coursewithpage", course, 1, 10).Tables[0].Rows[0];
            Assert.Equal(1, Convert.ToInt32(paged["RecordCount"]));
            int paymentId = Convert.ToInt32(paged["PaymentHistoryId"]);
            Assert.Equal("Transferencia", admin.GetRefundDetailsForEdit(paymentId).Tables[0].Rows[0]["ModeOfPayment"]);
            admin.DeleteRefundDetails(paymentId);
            Assert.Equal(0, admin.RefundHistory("course", course).Tables[0].Rows.Count);
        }

        [Fact]
        public void CourseReviewIsShownOnlyOnceApproved()
        {
            int course = NewCourse(NewUser("Toño"), 10m);
            int student = NewUser("Silvia");
            BLCourseReview reviews = new BLCourseReview();
            Assert.True(reviews.SaveCourseReview(new PLCourseReview { Course_Id = course, User_Id = student, ReviewDescription = "Muy bueno", RatingStar = 4, ApprovalStatus = 0 }) > 0);
            Assert.Equal(0, reviews.GetTop6CourseReviews(new PLCourseReview { Course_Id = course }).Tables[0].Rows.Count);

            DataRow pending = reviews.GetCourseReviews(new PLCourseReview { Course_Id = course, ApprovalStatus = 0 }).Tables[0].Rows.Cast<DataRow>().Single();
            int reviewId = Convert.ToInt32(pending["CourseReview_Id"]);
            Assert.True(reviews.SetApprovalStatus(new PLCourseReview { CourseReview_Id = reviewId, ApprovalStatus = 1, ApprovedDate = DateTime.Now }) > 0);

            DataRow shown = reviews.GetTop6CourseReviews(new PLCourseReview { Course_Id = course }).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "Silvia", 4, 1 }, new object[] { shown["RPFirstName"], Convert.ToInt32(shown["RatingStar"]), Convert.ToInt32(shown["CoureReviewsCount"]) });
            Assert.Equal(0, reviews.GetCourseReviews(new PLCourseReview { Course_Id = course, ApprovalStatus = 0 }).Tables[0].Rows.Count);
            Assert.Equal(4, reviews.GetRatingInfo(student, course));
        }

        [Fact]
        public void ConversationIsStartedAnsweredAndArchived()
        {
            int ana = NewUser("Ana"), beto = NewUser("Beto");
            Assert.True(new BLCommnuity().InsertMessage(ana, beto, "Hola") > 0);
            BLConversation conversations = new BLConversation();
            Assert.True(conversations.MessageReply(beto, ana, "¿Qué tal?", 0, 0) > 0);

            DataRow listed = conversations.GetConversationAccountList(ana, 0).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { beto, "¿Qué tal?" }, new object[] { Convert.ToInt32(listed["User_Id"]), listed["Reply_Message"] });
            int conversation = Convert.ToInt32(listed["Conversation_Id"]);
            Assert.Equal(new[] { "Hola", "¿Qué tal?" },
                conversations.GetConversationReplyList(conversation).Tables[0].AsEnumerable().Select(r => (string)r["Reply_Message"]).ToArray());

            Assert.True(conversations.DoArchive(conversation, 1) > 0);
            Assert.Equal(0, conversations.GetConversationAccountList(ana, 0).Tables[0].Rows.Count);
            Assert.Single(conversations.GetConversationAccountList(beto, 1).Tables[0].Rows.Cast<DataRow>());
        }
    }
}
