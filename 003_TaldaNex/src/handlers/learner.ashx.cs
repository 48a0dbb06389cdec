/*
 * Dispatches on the action value. Value and Id read it from the query string or the form alike,
 * turning a missing value into an empty string and an unparsable id into 0. Search, the cart and
 * pay run without a signed-in user; every other action needs one, else the answer is 403 with
 * "login". A string result is written as plain text and anything else as JSON. A back value
 * starting with '/' replaces the answer with a redirect, even after a 403. The cart is a session
 * list of course ids under CartData, which Pay reads.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.SessionState;
using BLWelbefen.classes;
using ZennoRio.classes;

namespace TaldaNex.handlers
{
    /// <summary>
    /// The learner's calls that the pages' scripts make (the search box, cart, free enrolment,
    /// payment request, wishlist, follow, rating and review, lesson progress and notes, forum
    /// comments): each action calls the business-layer method of the same job and answers its
    /// result as text or JSON; with "back" it redirects there instead.
    /// </summary>
    public class learner : IHttpHandler, IRequiresSessionState
    {
        /// <summary>
        /// Set at the start of each request. Value, Id, Session and LoggedAccount all read through
        /// it, so it must be set before any of them runs.
        /// </summary>
        HttpContext context;

        public void ProcessRequest(HttpContext context)
        {
            this.context = context;
            string action = Value("action");
            // Stays 0 only for the cart path's fallthrough; other paths overwrite it before the
            // answer is written.
            object result = 0;
            if (action == "search")
            {
                Session["SearchKeyword"] = new List<string> { Value("keyword").Trim(), Value("type") == "profile" ? "profile" : "course" };
                // Redirect with false does not end the response, so the return is what keeps a
                // body from being written after it.
                context.Response.Redirect("/courses/search", false);
                return;
            }
            else if (action == "cartadd" || action == "cartremove")
            {
                // A missing cart starts empty. Ids are stored as the parsed number's string, so
                // "007" is kept as "7" and a non-numeric id as "0".
                List<string> items = Session["CartData"] as List<string> ?? new List<string>();
                string courseId = Id("courseid").ToString();
                // Removing an absent id does nothing. Adding skips an id already present and needs
                // the course to have a row in CourseDetails' first table, so adding the same
                // course twice leaves one entry.
                if (action == "cartremove")
                    items.Remove(courseId);
                else if (!items.Contains(courseId) && new BLCourse().CourseDetails(Id("courseid")).Tables[0].Rows.Count > 0)
                    items.Add(courseId);
                Session["CartData"] = items;
                // The answer is the new count: a cart of two plus a new, existing course answers
                // JSON 3.
                result = items.Count;
            }
            else if (action == "pay")
            {
                // Pay writes its own redirect and no body, so the back and result handling below
                // is skipped.
                Pay();
                return;
            }
            else if (LoggedAccount.User_Id == 0)
            {
                context.Response.StatusCode = 403;
                result = "login";
            }
            else
                result = LoggedIn(action);

            // Only a back value starting with '/' is followed; any other value is ignored and the
            // result is written.
            if (!string.IsNullOrEmpty(Value("back")) && Value("back").StartsWith("/"))
            {
                context.Response.Redirect(Value("back"), false);
                return;
            }
            // Only string results go out as plain text; ints and the row lists from Rows are
            // serialized to JSON.
            context.Response.ContentType = result is string ? "text/plain" : "application/json";
            context.Response.Write(result is string ? (string)result : new JavaScriptSerializer().Serialize(result));
        }

        /// <summary>The actions of a signed-in learner.</summary>
        private object LoggedIn(string action)
        {
            int user = LoggedAccount.User_Id;
            BLCourse courses = new BLCourse();
            BLVideoLessons lessons = new BLVideoLessons();
            BLCommnuity community = new BLCommnuity();
            switch (action)
            {
                case "enrol":
                    // Only a free course enrols without payment.
                    DataTable course = courses.CourseDetails(Id("courseid")).Tables[0];
                    // TicketPrice is compared as a decimal: 0.00 counts as free and enrols, 9.99
                    // returns 0 without enrolling. A course with no row also returns 0.
                    if (course.Rows.Count == 0 || Convert.ToDecimal(course.Rows[0]["TicketPrice"]) != 0)
                        return 0;
                    return courses.InsertLearnings(user, Id("courseid"));
                case "wishlist":
                    return courses.InsertWishlist(user, Id("courseid"));
                case "follow":
                    // These actions read the id from followid, not followerid as follow.ashx does,
                    // and follow and unfollow are separate actions rather than a toggle.
                    return new BLUsers().InsertFollowers(user, Id("followid"));
                case "unfollow":
                    return new BLUsers().DeleteFollowers(user, Id("followid"));
                case "getrating":
                    return new BLCourseReview().GetRatingInfo(user, Id("courseid"));
                case "rate":
                    return new BLCourseReview().SaveRatingInfo(user, Id("courseid"), Id("rating"), Value("comment"));
                case "review":
                    // A new review is saved with ApprovalStatus 0. The rating goes through Id, so
                    // a non-numeric rating becomes 0.
                    return new BLCourseReview().SaveCourseReview(new PLCourseReview { Course_Id = Id("courseid"), User_Id = user,
                        RatingStar = Id("rating"), ReviewDescription = Value("comment"), ApprovalStatus = 0 });
                case "lesson":
                    // Rows keeps only those of the named columns that the result has, each as a
                    // string.
                    return Rows(lessons.GetVideoInfo(Id("videoid")), "Video_Id", "Title", "hashed_Id", "VideoLink", "Duration");
                case "progress":
                    return Progress(lessons, courses, user);
                case "notesave":
                    return lessons.SaveNote(Id("lessonid"), Value("notes"), user, Id("noteid"));
                case "notes":
                    return Rows(lessons.GetNotes(Id("lessonid"), user), "Note_Id", "Note", "CreatedDate");
                case "note":
                    // note uses the single-argument GetNotes, by note id only, while notes lists
                    // by lesson and user.
                    return Rows(lessons.GetNotes(Id("noteid")), "Note_Id", "Note", "CreatedDate");
                case "notedelete":
                    return lessons.DeleteNote(Id("noteid"));
                case "comment":
                    return community.AddComment(Id("topicid"), Value("text"), 0, user);
                case "reply":
                    return community.AddCommentResponse(Id("commentid"), Value("text"), 0, user);
                case "replies":
                    return Rows(community.GetCommentResponse(Id("commentid")), "Response_Id", "UserName", "Description", "CreatedDate");
            }
            // Any action not matched above answers 0.
            return 0;
        }

        /// <summary>
        /// Saves the seconds watched of a lesson; marks the course started, and completed once every
        /// lesson is watched to its end (a lesson with no duration, a YouTube link, once watched at all).
        /// </summary>
        private object Progress(BLVideoLessons lessons, BLCourse courses, int user)
        {
            // The seconds are passed on as the raw text. The count this call returns decides
            // whether the course status is touched and is also the answer.
            int saved = lessons.InsertVideoDuration(Value("seconds"), Id("videoid"), user);
            DataSet lesson = lessons.VideoLessons(Id("videoid"), user);
            // The status is updated only when the save reported rows and VideoLessons returned
            // exactly two tables. The first table gives the lesson's Course_Id; the second table's
            // rows carry DurationCompleted and durationdecimal.
            if (saved > 0 && lesson.Tables.Count == 2 && lesson.Tables[0].Rows.Count > 0)
            {
                int course = Convert.ToInt32(lesson.Tables[0].Rows[0]["Course_Id"]);
                // The course is marked started on every saved progress, before the completion
                // check.
                courses.CourseStartedStatus(course, user);
                // A row counts as done when its watched time is above 0 and at least its duration:
                // 120 of 120 passes, 119 of 120 fails, and 5 of a 0 duration passes. All over an
                // empty table is true.
                if (lesson.Tables[1].AsEnumerable().All(r => r.Field<decimal>("DurationCompleted") > 0
                        && r.Field<decimal>("DurationCompleted") >= r.Field<decimal>("durationdecimal")))
                    courses.CourseCompletedStatus(course, user);
            }
            return saved;
        }

        /// <summary>
        /// Sends a paid cart to the payment service (a setting names it), which returns the buyer to
        /// the PayU return page with the result.
        /// </summary>
        private void Pay()
        {
            List<string> items = Session["CartData"] as List<string>;
            // A guest, or a missing or empty cart, is sent to log in, with redirect=/cart to come
            // back to the cart.
            if (LoggedAccount.User_Id == 0 || items == null || items.Count == 0)
            {
                context.Response.Redirect("/login?redirect=/cart", false);
                return;
            }
            DataTable cart = new BLCourse().GetCartCourseDetails(items, false);
            // Price is a string column parsed with the invariant culture, so "19.99" adds as 19.99
            // whatever the server culture. The total is written back the same way.
            decimal amount = cart.AsEnumerable().Sum(r => decimal.Parse(r.Field<string>("Price"), System.Globalization.CultureInfo.InvariantCulture));
            // The reference is the first eight hex digits of a new GUID in upper case, e.g.
            // 3F2A9C1B.
            string reference = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            // The return address keeps the scheme, host and port of this request.
            string returnUrl = context.Request.Url.GetLeftPart(UriPartial.Authority) + "/checkoutresponse";
            // Only the email and the return address are URL-encoded; the reference and the amount
            // hold no characters that need it.
            context.Response.Redirect(ConfigurationManager.AppSettings["PaymentUrl"]
                + "?referenceCode=" + reference + "&amount=" + amount.ToString(System.Globalization.CultureInfo.InvariantCulture)
                + "&currency=USD&buyerEmail=" + HttpUtility.UrlEncode(LoggedAccount.Email)
                + "&responseUrl=" + HttpUtility.UrlEncode(returnUrl), false);
        }

        /// <summary>
        /// Flattens the first table into dictionaries of the named columns. A null or table-less
        /// set gives an empty list, and a column the table lacks is left out of each row.
        /// </summary>
        private List<Dictionary<string, string>> Rows(DataSet ds, params string[] columns)
        {
            List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
            if (ds != null && ds.Tables.Count > 0)
                foreach (DataRow row in ds.Tables[0].Rows)
                    rows.Add(columns.Where(c => row.Table.Columns.Contains(c)).ToDictionary(c => c, c => row[c].ToString()));
            return rows;
        }

        private string Value(string name)
        {
            // HttpRequest's indexer searches the query string, form, cookies and server variables,
            // so any of them can supply an action's value.
            return context.Request[name] ?? string.Empty;
        }

        private int Id(string name)
        {
            int id;
            // A failed parse leaves 0, which every action then receives for a missing or
            // non-numeric id.
            int.TryParse(Value(name), out id);
            return id;
        }

        private HttpSessionState Session
        {
            get { return context.Session; }
        }

        private LoggedUserAccount LoggedAccount
        {
            get
            {
                // With no session account, a fresh object is returned instead of null, so callers
                // read User_Id without a null check.
                if (Session["LoggedUserAccount"] != null)
                    return (LoggedUserAccount)Session["LoggedUserAccount"];
                return new LoggedUserAccount();
            }
        }

        public bool IsReusable
        {
            get { return false; }
        }
    }
}
