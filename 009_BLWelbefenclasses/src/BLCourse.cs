/*
 * Sits between the pages and the course data layer. Nearly every public method creates a new
 * DLWelbefen.classes.DLCourse, passes its arguments on unchanged and returns that result. Any
 * exception is turned into a fallback: an empty DataSet, 0, or null for the string-list
 * InsertLearnings. The shared CourseDLObj field holds the data-layer object only for one call and
 * is set back to null in each finally block. GetCartCourseDetails is the one method with logic of
 * its own: it looks up each cart id, builds display rows with a fallback profile image and a
 * course link, and uses RebuildUrl to turn category and title text into hyphenated URL segments.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Text;
using System.Web;
using ZennoRio.classes;
using ZennoRio.Enumerator;

namespace BLWelbefen.classes
{
    /// <summary>
    /// CourseDLObj is assigned at the start of each wrapper and cleared in its finally, so it
    /// carries no state from one method call to the next.
    /// </summary>
    public class BLCourse
    {
     
        // initialize PL/DL objects    
        DLWelbefen.classes.DLCourse CourseDLObj = null;
        
        /// <summary>
        /// Needs no setup, because every method builds its own data-layer object before using it.
        /// </summary>
        public BLCourse()
        {
           
        }

        /// <summary>
        /// Retrieves Categories in the Dataset
        /// </summary>
        /// <param name="category">Category</param>
        /// <returns>Dataset result</returns>
        public DataSet GetCategory(Category category)
        {
            // Any exception, from creating the data-layer object or from the query, becomes an
            // empty DataSet with no tables, so callers must check Tables.Count before reading
            // Tables[0].
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();                
                // The Category object is forwarded as-is, and any filtering by its fields happens
                // in DLCourse.GetCategory.
                return CourseDLObj.GetCategory(category);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                // Runs on success and on failure alike, after the return value has already been
                // evaluated, so clearing the field does not change what the caller receives.
                CourseDLObj = null;
            }
        }

        /// <summary>
        /// Method to save the Course Proposal Form PLCourseProposal
        /// </summary>
        /// <param name="CourseProposalPLObj">course proposal</param>
        /// <returns>ID of the course proposal, 0 for failed</returns>
        public int SubmitCourseProposal(PLCourseProposal CourseProposalPLObj)
        {
            // The data layer's int passes through untouched, and any thrown exception also
            // produces 0, so a caller cannot tell a 0 from the data layer apart from a crash.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();                      
                return CourseDLObj.SubmitCourseProposal(CourseProposalPLObj);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                CourseDLObj = null;
            }
        }

        /// <summary>
        /// Method to get the Course details
        /// </summary>
        /// <param name="course_Id">course Id</param>
        /// <returns>Course details in a Dataset</returns>
        public DataSet CourseDetails(int course_Id)
        {
            // The id is not validated here, so zero or negative ids go straight to the data layer;
            // its result comes back, or an empty DataSet on exception.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.CourseDetails(course_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                CourseDLObj = null;
            }
        }

        /// <summary>
        /// Method to get the Course details which are Approved
        /// </summary>
        /// <param name="course_Id">course Id</param>
        /// <returns>Approved course details, empty dataset for failed</returns>
        public DataSet ApprovedCourseDetails(int course_Id)
        {
            // Differs from CourseDetails only in which data-layer query runs, since nothing in
            // this method filters rows by approval.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.ApprovedCourseDetails(course_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                CourseDLObj = null;
            }
        }

        /// <summary>
        /// Method to get the a course by id
        /// </summary>
        /// <param name="course_Id">course Id</param>
        /// <returns>A course by Id</returns>
        public DataSet GetCourse(int course_Id)
        {
            // Same shape as CourseDetails but calls DLCourse.GetCourse, and an empty DataSet again
            // stands for any exception.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.GetCourse(course_Id);
            }   
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                CourseDLObj = null;
            }
        }

        /// <summary>
        /// This method will retrieve a list of all courses user has learned
        /// </summary>
        /// <param name="User_Id">user id</param>
        /// <returns>List of courses in a Dataset ordered by CreatedDateTime</returns>
        public DataSet GetMyLearnings(int User_Id)
        {
            // Any ordering or filtering of the returned rows is done by the data layer; nothing
            // here sorts them.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.GetMyLearnings(User_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                CourseDLObj = null;
            }
        }

        /// <summary>
        /// Returns whatever DLCourse.GetMyTeachings yields for the user id, or an empty DataSet if
        /// creating the data-layer object or running the query throws.
        /// </summary>
        public DataSet GetMyTeachings(int User_Id)
        {
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.GetMyTeachings(User_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                CourseDLObj = null;
            }
        }

        /// <summary>
        /// This method will insert learning's info
        /// </summary>
        /// <param name="userId">user Id</param>
        /// <param name="courseId">course Id</param>
        /// <returns>in order to know if it was successful or not. 0 for fail, 1 for success</returns>
        public int InsertLearnings(int userId, int courseId)
        {
            // This overload takes a single course id and returns an int status, where 0 covers
            // both a failure code from the data layer and any caught exception.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.InsertLearnings(userId, courseId);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                CourseDLObj = null;
            }
        }

        /// <summary>
        /// This method will insert learnings
        /// </summary>
        /// <param name="UserId">user Id</param>
        /// <param name="CourseIdsList">List of course Ids is a string ex: 1,2,3,4</param>
        /// <returns>List of courses in a Dataset</returns>
        public DataSet InsertLearnings(int UserId, string CourseIdsList)
        {
            // Unlike the other DataSet-returning methods, this overload catches everything and
            // returns null rather than an empty DataSet, so callers must null-check before
            // touching Tables.
            try
            {
                // The comma-separated id string is passed on exactly as received, with no
                // splitting, trimming or validation in this layer.
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.InsertLearnings(UserId, CourseIdsList);
            }
            catch
            {
                return null;
            }
            finally
            {
                CourseDLObj = null;
            }
        }

        /// <summary>
        /// This method is to grab the learning happening in the course
        /// </summary>
        /// <param name="course_Id">course id</param>
        /// <param name="user_Id">user id</param>
        /// <returns>Data in a Dataset</returns>
        public DataSet LearningsData(int course_Id, int user_Id)
        {
            // Course id comes first and user id second, matching the data-layer call; swapping
            // them at a call site still compiles because both are int.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.LearningsData(course_Id, user_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                CourseDLObj = null;
            }
        }

        /// <summary>
        /// This method is updating the uploaded video File Loation Path into Database
        /// and also the video title.         
        /// </summary>
        /// <param name="VideoLessonPLObj">obj PLVideoLesson</param>
        /// <returns>in order to know if it was successful or not. 0 for fail, 1 for success</returns>
        public int SaveVideoLessonAsLink(PLVideoLesson VideoLessonPLObj)
        {
            // The PLVideoLesson object goes to the data layer as-is, and any exception raised
            // while saving it becomes 0.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.SaveVideoLessonAsLink(VideoLessonPLObj);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                CourseDLObj = null;
            }
        }

        /// <summary>
        /// This method is deleting the Course by assigning IsActive ='0' in Course Table.         
        /// </summary>
        /// <param name="Course_Id">Course_Id</param>
        /// <returns>in order to know if it was successful or not. 0 for fail, 1 for success</returns>
        public int DeleteCourse(int Course_Id)
        {
            // The inner catch swallows the exception and leaves both try blocks, so control
            // reaches the final return 0 after the outer finally. The net effect matches the other
            // wrappers: the data-layer result on success, 0 on any exception.
            try{
                try
                {
                    CourseDLObj = new DLWelbefen.classes.DLCourse();
                    return CourseDLObj.DeleteCourse(Course_Id);
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                // Runs on both paths, including after a successful return from inside the inner
                // try.
                CourseDLObj = null;
            }
            // Reached only when the data-layer call threw, because a successful call returns from
            // inside the inner try.
            return 0;
        }

        /// <summary>
        /// This method is to grab all the course per author
        /// </summary>
        /// <param name="courseid">course id</param>
        /// <returns>Data in a Dataset</returns>
        public DataSet GetMyCourses(int courseid)
        {
            // The single int is forwarded unchanged to DLCourse.GetMyCourses, which decides which
            // records it selects.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.GetMyCourses(courseid);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                CourseDLObj = null;
            }
        }

        /// <summary>
        /// This method is to get choosen course attachments
        /// </summary>
        /// <param name="courseid">course id</param>
        /// <returns>Data in a Dataset</returns>
        public DataSet GetMyAttachments(int courseid)
        {
            // Forwards the course id to DLCourse.GetMyAttachments; an exception gives an empty
            // DataSet with no tables.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.GetMyAttachments(courseid);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                CourseDLObj = null;
            }
        }

        /// <summary>
        /// This method is to save a course promo image
        /// </summary>
        /// <param name="courseid">course id</param>
        /// <param name="file_randomid">guid</param>
        /// <param name="file_extension">filename</param>
        /// <returns>Data in a Dataset</returns>
        public DataSet SavePromoImage(int courseid, string file_randomid, string file_extension)
        {
            // The random id and the extension are forwarded as separate strings; no file name is
            // built and no file is touched here, only the data-layer call is made.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.SavePromoImage(courseid, file_randomid, file_extension);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                CourseDLObj = null;
            }
        }
        
        /// <summary>
        /// This method is updating the uploaded video File Loation Path into Database
        /// and also the video title.         
        /// </summary>
        /// <param name="_plVideoLesson">PLVideoLesson</param>
        /// <returns>Dataset</returns>
        public DataSet SaveVideo(PLVideoLesson _plVideoLesson)
        {
            // Takes the same PLVideoLesson input as SaveVideoLessonAsLink but calls
            // DLCourse.SaveVideo and returns a DataSet, giving an empty DataSet on exception
            // instead of 0.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.SaveVideo(_plVideoLesson);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                CourseDLObj = null;
            }
        }

        /// <summary>
        /// This method is to remove promo video
        /// </summary>
        /// <param name="courseid">course id</param>
        /// <returns>1 for success, 0 for false</returns>
        public int RemovePromoVideo(int courseid)
        {
            // Returns the data layer's int, or 0 if anything throws.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.RemovePromoVideo(courseid);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                CourseDLObj = null;
            }
        }

        /// <summary>
        /// This method is to save a course videolesson
        /// </summary>
        /// <param name="courseid">course id</param>
        /// <param name="video_id">video id</param>
        /// <param name="video_title">video title</param>
        /// <param name="file_randomid">random id (guid)</param>
        /// <param name="file_extension">extension of the file video</param>
        /// <returns>Dataset</returns>
        public DataSet SaveVideoLesson(int courseid, int video_id, string video_title, string file_randomid, string file_extension)
        {
            // All five values reach the data layer in signature order; video_id and file_randomid
            // are not checked here, so any behaviour that depends on their values lives in
            // DLCourse.SaveVideoLesson.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.SaveVideoLesson(courseid, video_id, video_title, file_randomid, file_extension);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                CourseDLObj = null;
            }
        }

        /// <summary>
        /// This metod is to delete the chosen video
        /// </summary>
        /// <param name="video_id">video id (item to delete from the database)</param>
        /// <returns>1 for success, 0 for false</returns>
        public int DeleteVideoLesson(int video_id)
        {
            // Only the database call is made, so no video file on disk is removed by this method;
            // 0 is returned on exception.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.DeleteVideoLesson(video_id);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                CourseDLObj = null;
            }
        }

        /// <summary>
        /// This method is to retrieve the information of a chosen VideoLesson
        /// </summary>
        /// <param name="video_Id">id of the video lesson</param>
        /// <returns>hash id of the videolesson</returns>
        public DataSet GetVideoHashIdList(int video_Id)
        {
            // Forwards the video id to DLCourse.GetVideoHashIdList; an exception gives an empty
            // DataSet.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.GetVideoHashIdList(video_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                CourseDLObj = null;
            }
        }

        /// <summary>
        /// This method is to update the approval status
        /// </summary>
        /// <param name="courseid">course id of currrent course</param>
        /// <param name="Approval_Status">0 for pending,1 for rejected,2 for aproved</param>
        /// <returns>1 for success, 0 for false</returns>
        public int Approval_Status(int courseid, int Approval_Status)
        {
            // The method and its second parameter share the name Approval_Status; inside the body
            // the name refers to the int parameter, and the call is resolved on CourseDLObj. The
            // status value is not range-checked, so values other than the three listed codes reach
            // the data layer unchanged.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.Approval_Status(courseid, Approval_Status);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                CourseDLObj = null;
            }
        }

        /// <summary>
        /// This method is to get all videolessons for a specific course
        /// </summary>
        /// <param name="Course_Id">course id</param>
        /// <returns>Dataset</returns>
        public DataSet GetVideosLessons(int Course_Id)
        {
            // Forwards the course id to DLCourse.GetVideosLessons and returns its DataSet, or an
            // empty one on exception.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.GetVideosLessons(Course_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                CourseDLObj = null;
            }
        }
        /// <summary>
        /// This method is to retrieve the information of a chosen VideoLesson
        /// </summary>
        /// <param name="video_Id">id of the video lesson</param>
        /// <returns>Dataset</returns>
        public DataSet GetVideoDetail(int video_Id)
        {
            // Forwards the video id to DLCourse.GetVideoDetail; an exception gives an empty
            // DataSet with no tables.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.GetVideoDetail(video_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                CourseDLObj = null;
            }
        }

        /// <summary>
        /// This method is to retrieve the course in the cart
        /// </summary>
        /// <param name="strCartItems">List of course Ids</param>
        /// <returns>Datatable</returns>
        public DataTable GetCartCourseDetails(List <string> strCartItems, bool isSuccess)
        {
            // An empty list yields null rather than an empty table, and this method has no
            // try/catch, so a null list or any later failure propagates to the caller.
            if (strCartItems.Count > 0)
            {

                // Comes from the static CommonConfig.RootPath, read from the UploadFolder app
                // setting, and prefixes the tutor image path below.
                string rootPath =  CommonConfig.RootPath;

                // All six columns are strings, including the id and the price, so callers receive
                // text rather than typed values.
                DataTable dt = new DataTable();
                dt.Columns.Add("CourseId", typeof(string));
                dt.Columns.Add("CourseTitle", typeof(string));
                dt.Columns.Add("AuthorName", typeof(string));
                dt.Columns.Add("Price", typeof(string));
                dt.Columns.Add("ImageUrl", typeof(string));
                dt.Columns.Add("CourseUrl", typeof(string));

                // One data-layer object serves the whole loop, with one lookup per cart entry.
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                for (int i = 0; i < strCartItems.Count; i++)
                {
                    // int.Parse throws FormatException for a non-numeric entry such as "abc",
                    // which aborts the whole table. Ids whose lookup returns no rows are skipped,
                    // so the table can have fewer rows than the cart list.
                    DataTable cartDetails = CourseDLObj.GetCartCourseDetails(int.Parse(strCartItems[i]));
                    if (cartDetails.Rows.Count == 0)
                        continue;

                    string courseUrl = null;
                    // Only the first row of each lookup is used. ToString turns a DBNull value
                    // into an empty string instead of throwing.
                    string courseID = cartDetails.Rows[0]["Course_Id"].ToString();
                    string courseTitle = cartDetails.Rows[0]["Title"].ToString();
                    string authorName = cartDetails.Rows[0]["Name"].ToString();
                    string coursePrice = cartDetails.Rows[0]["TicketPrice"].ToString();
                    string courseImage = cartDetails.Rows[0]["ProfilePhoto"].ToString();
                    string authorEmail = cartDetails.Rows[0]["Email"].ToString();
                    string courseCategory = cartDetails.Rows[0]["CategoryName"].ToString();
                    // Default picture, kept when the course has no ProfilePhoto value or the
                    // expected file is not on disk.
                    string tutorImageUrl = "/img/profileimage.jpg";
                    string videoId = cartDetails.Rows[0]["Video_Id"].ToString();
                    // isSuccess chooses the lesson link over the course page. Example: category
                    // "Web Design", title "Intro to C#!", video id 12 and course id 7 give
                    // "/cursos/web-design/intro-to-c/12/clases" when true and
                    // "/cursos/web-design/intro-to-c/7" when false.
                    if (isSuccess)
                    {
                        courseUrl = "/cursos/" + RebuildUrl(courseCategory, 300) + '/' + RebuildUrl(courseTitle, 300) + '/' + videoId + "/clases";
                    }
                    else
                    {
                        courseUrl = "/cursos/" + RebuildUrl(courseCategory, 300) + '/' + RebuildUrl(courseTitle, 300) + '/' + courseID;
                    }


                    // A DBNull photo has already become string.Empty through ToString, so it skips
                    // the file check and keeps the default image.
                    if (courseImage != string.Empty)
                    {
                        // Built as root/email/profileimages/file, a virtual path that MapPath
                        // turns into a physical one for the existence check.
                        string fileTutorImage = rootPath + "/" + authorEmail + "/profileimages/" + courseImage;

                        // Needs a live HttpContext; outside an ASP.NET request HttpContext.Current
                        // is null and this line throws.
                        if (System.IO.File.Exists(HttpContext.Current.Server.MapPath(fileTutorImage)))
                        {
                            // Stores the virtual path, not the mapped physical one, so the value
                            // can be used directly in page markup.
                            tutorImageUrl = fileTutorImage;
                        }
                    }
                    
                    // Values must follow the column order added above, with ImageUrl getting the
                    // tutor image path and CourseUrl the link chosen above.
                    dt.Rows.Add(
                        courseID,
                        courseTitle,
                        authorName,
                        coursePrice,
                        tutorImageUrl,
                        courseUrl
                    );
                }//end for

                return dt;

            }//end if
            else
                return null;
        }//end get cart course details


        /// <summary>
        /// Builds a URL slug: it lowercases the text, joins its runs of word characters with
        /// hyphens, stops at the first word that would push the length past maxLength, and trims
        /// the trailing hyphen, so the result never exceeds maxLength. Example with maxLength 10
        /// and "Hello, Big World": "hello-" (6), then 6+3=9 fits giving "hello-big-", then "world"
        /// would need 15 so the loop stops, and the result is "hello-big". A null title throws
        /// NullReferenceException.
        /// </summary>
        public string RebuildUrl(string title, int maxLength)
        {
            // \w matches letters (Unicode ones included), digits and underscore, so spaces and
            // punctuation only separate words; ToLower uses the current culture.
            System.Text.RegularExpressions.Match re = System.Text.RegularExpressions.Regex.Match(title.ToLower(), @"[\w]+");
            var newurl = new System.Text.StringBuilder("");
            // first acts as a stop flag, so the loop ends when matches run out or a word no longer
            // fits, and a shorter word after a long one is never appended.
            for (bool first = false; re.Success && !first; re = re.NextMatch())
            {
                // We didn't reach the specified max length yet so far.
                if (newurl.Length + re.Value.Length <= maxLength)
                {
                    newurl.Append(re.Value + '-');
                }
                else
                {
                    first = true;
                    // When the very first word is already longer than maxLength, it is cut to
                    // exactly maxLength characters rather than leaving the slug empty; for
                    // example, maxLength 4 and "Programming" give "prog".
                    if (newurl.Length == 0)
                        newurl.Append(re.Value.Substring(0, maxLength));
                }
            }
            // Getting rid of remaining dash at the end of the string.
            if (newurl.Length > 0 && newurl[newurl.Length - 1] == '-') newurl.Remove(newurl.Length - 1, 1);
            return newurl.ToString();
        }

        /// <summary>
        /// This method is to manage wishlist products.
        /// </summary>
        /// <param name="user_Id">user Id</param>
        /// <param name="course_Id">course Id</param>
        /// <returns>in order to know if it was successful or not. 0 for fail, 1 for success</returns>
        public int InsertWishlist(int user_Id, int course_Id)
        {
            // Returns the data layer's int, or 0 if creating it or inserting throws; user id
            // first, course id second.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.InsertWishlist(user_Id, course_Id);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                CourseDLObj = null;
            }
        }
        /// <summary>
        /// This method is to manage wishlist products.
        /// </summary>
        /// <param name="user_Id">user Id</param>
        /// <param name="course_Id">course Id</param>
        /// <returns>in order to know if it was successful or not. 0 for fail, 1 for success</returns>
        public int RemoveWishlist(int user_Id, int course_Id)
        {
            // Same argument order and fallback as InsertWishlist, calling DLCourse.RemoveWishlist
            // instead.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.RemoveWishlist(user_Id, course_Id);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                CourseDLObj = null;
            }
        }
        /// <summary>
        /// This method is to retrieve the information from the wishlist
        /// </summary>
        /// <param name="user_Id">user Id</param>
        /// <param name="course_Id">course Id</param>
        /// <returns>Dataset</returns>
        public DataSet Wishlist(int user_Id, int course_Id)
        {
            // Forwards both ids to DLCourse.Wishlist; an exception gives an empty DataSet, which
            // callers see the same way as no matching row.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.Wishlist(user_Id, course_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                CourseDLObj = null;
            }
        }
        /// <summary>
        ///This method will grab the user wishlist
        /// </summary>
        /// <param name="User_Id">user id</param>
        /// <returns>List of courses in a Dataset ordered by CreatedDateTime</returns>
        public DataSet GetMyWishlist(int User_Id)
        {
            // Any ordering of the rows is decided by DLCourse.GetMyWishlist; an exception gives an
            // empty DataSet.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.GetMyWishlist(User_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                CourseDLObj = null;
            }
        }
        /// <summary>
        /// This method is to retrieve the student course status
        /// </summary>
        /// <param name="user_Id">user Id</param>
        /// <param name="course_Id">course Id</param>
        /// <returns>1 for true, 0 for false</returns>
        public int CourseStartedStatus(int course_Id, int user_Id)
        {
            // The signature takes the course id first and the user id second; 0 is returned both
            // for a 0 from the data layer and for any exception.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.CourseStartedStatus(course_Id, user_Id);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                CourseDLObj = null;
            }
        }

        /// <summary>
        /// Mirrors CourseStartedStatus, with course id first and user id second, and returns 0 on
        /// any exception, the same value a negative answer would use.
        /// </summary>
        public int CourseCompletedStatus(int course_Id, int user_Id)
        {
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.CourseCompletedStatus(course_Id, user_Id);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                CourseDLObj = null;
            }
        }

        /// <summary>
        /// Method to update the Course Proposal Form
        /// </summary>
        /// <param name="CourseProposalPLObj">course proposal</param>
        /// <returns>ID of the course edited, 0 for failed</returns>
        public int UpdateCourseProposal(PLCourseProposal CourseProposalPLObj)
        {
            // Returns the data layer's int, with 0 also standing for any exception raised during
            // the update.
            try
            {
                CourseDLObj = new DLWelbefen.classes.DLCourse();
                return CourseDLObj.UpdateCourseProposal(CourseProposalPLObj);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                CourseDLObj = null;
            }
        }
    }
}
