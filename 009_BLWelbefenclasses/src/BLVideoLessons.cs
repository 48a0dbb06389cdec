/*
 * Business-layer wrapper over DLWelbefen.classes.DLVideoLessons for lessons, attachments,
 * approvals, watch progress and notes. Most methods create a new data-layer object, forward their
 * arguments unchanged, turn any exception into an empty DataSet or 0, and clear VideoLessonsDLObj
 * in finally. InsertAttachmentsDownloadHistory swallows errors and returns nothing. The four note
 * methods at the end have no try block, so their exceptions reach the caller and the field keeps
 * the last data-layer object.
 */
using System;
using System.Data;
using System.Linq;
using ZennoRio.classes;


namespace BLWelbefen.classes
{
    public class BLVideoLessons
    {
         // initialize PL/DL objects    
        DLWelbefen.classes.DLVideoLessons VideoLessonsDLObj = null;

        /// <summary>
        /// This metod is to retrieve information from VideoLesson column in table VIDEOLESSONS
        /// </summary>
        /// <param name="videolesson_Id">videolesson_Id is the Id of the video lesson</param>
        /// <param name="user_Id">user id</param>
        /// <returns>Dataset</returns>
        public DataSet VideoLessons(int videolesson_Id, int user_Id)
        {
            // Lesson id comes first and user id second, both passed on unchanged; an exception
            // becomes an empty DataSet with no tables, so check Tables.Count before indexing.
            try
            {
                VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
                return VideoLessonsDLObj.VideoLessons(videolesson_Id, user_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                VideoLessonsDLObj = null;
            }
        }

        /// <summary>
        /// This metod is to retrieve all the videolessons which are Approved
        /// </summary>
        /// <param name="videolesson_Id">videolesson_Id is the Id of the video lesson</param>
        /// <returns>Dataset</returns>
        public DataSet ApprovedVideoLessons(int videolesson_Id)
        {
            // Takes only the lesson id; whether rows are limited to approved lessons is decided by
            // DLVideoLessons.ApprovedVideoLessons, since nothing here filters.
            try
            {
                VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
                return VideoLessonsDLObj.ApprovedVideoLessons(videolesson_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                VideoLessonsDLObj = null;
            }
        }

        /// <summary>
        /// This method is updating the uploaded video File Loation Path into Database
        /// and also the video title.         
        /// </summary>
        /// <param name="VideoLessonPLObj">PLVideoLesson</param>
        /// <returns>in order to know if it was successful or not. 0 for fail, 1 for success</returns>
        public int SaveVideo(PLVideoLesson VideoLessonPLObj)
        {
            // Returns the data layer's int status, and any exception also produces 0, so that
            // value cannot be told apart from a failure code.
            try
            {
                VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
                return VideoLessonsDLObj.SaveVideo(VideoLessonPLObj);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                VideoLessonsDLObj = null;
            }
        }

        /// <summary>
        /// This method is updating the uploaded attachments info
        /// </summary>
        /// <param name="File_id">id of the file</param>
        /// <param name="CourseId">the id of the course</param>
        /// <param name="Title">the name the author will give to the file</param>
        /// <param name="RandomId">the guid</param>
        /// <param name="filename">the index name</param>
        /// <returns>in order to know if it was successful or not. 0 for fail, 1 for success</returns>
        public int SaveFile(int File_id, int CourseId, string Title, string RandomId, string filename)
        {
            // All five values are forwarded in signature order; RandomId and filename are passed
            // as given, with no path building or file I/O here.
            try
            {
                VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
                return VideoLessonsDLObj.SaveFile(File_id, CourseId, Title, RandomId, filename);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                VideoLessonsDLObj = null;
            }
        }

        /// <summary>
        /// This metod is to save the video titles after being uploaded
        /// </summary>
        /// <param name="video_id">Id of the video that is being modified</param>
        /// <param name="videoTitle">Tittle of the video</param>
        /// <param name="videoGroup">Video group</param>
        /// <returns>in order to know if it was successful or not. 0 for fail, 1 in db it is 2 for success</returns>
        public int SaveVideoTitle(int video_id, string videoTitle, string videoGroup)
        {
            // The data layer's code is returned unchanged, so whatever success value it uses
            // reaches the caller as-is; this method fixes only the 0 returned for exceptions.
            try
            {
                VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
                return VideoLessonsDLObj.SaveVideoTitle(video_id, videoTitle, videoGroup);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                VideoLessonsDLObj = null;
            }
        }

        /// <summary>
        /// This metod is to save the files after being uploaded
        /// </summary>
        /// <param name="Id">Id of the file that is being modified</param>
        /// <param name="Title">File name given by the instructor</param>
        /// <returns>in order to know if it was successful or not. 0 for fail, 1 for success</returns>
        public int SaveFileTitle(int Id, string Title)
        {
            // Forwards the id and the new title, returning the data layer's int, or 0 on
            // exception.
            try
            {
                VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
                return VideoLessonsDLObj.SaveFileTitle(Id, Title);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                VideoLessonsDLObj = null;
            }
        }

        /// <summary>
        /// This metodlets the author know the files/video a student has downloaded
        /// </summary>
        /// <param name="AttachmentId">User file id</param>
        /// <returns>number of times a specific file has been downloaded</returns>
        public DataSet GetAttachments(int AttachmentId)
        {
            // This overload takes a single attachment id; the string overload further down takes
            // id text plus a course id and calls a different data-layer overload.
            try
            {
                VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
                return VideoLessonsDLObj.GetAttachments(AttachmentId);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                VideoLessonsDLObj = null;
            }
        }

        /// <summary>
        /// This method lets the author know the amount of downloads he has in their course filtered by course
        /// </summary>
        /// <param name="courseId">current course id</param>
        /// <returns>number of time course file has been downloded</returns>
        public DataSet GetAttachmentsByCourse(int courseId)
        {
            // Forwards the course id to DLVideoLessons.GetAttachmentsByCourse; an exception gives
            // an empty DataSet with no tables.
            try
            {
                VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
                return VideoLessonsDLObj.GetAttachmentsByCourse(courseId);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                VideoLessonsDLObj = null;
            }
        }

        /// <summary>
        /// This method is to remove the chosen file
        /// </summary>
        /// <param name="AttachmentId">course file id in the database</param>
        /// <returns>1 for success 0 for false</returns>
        public int RemoveAttachments(int AttachmentId)
        {
            // Only the data-layer call is made, so no file is deleted from disk here; 0 comes back
            // on exception.
            try
            {
                VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
                return VideoLessonsDLObj.RemoveAttachments(AttachmentId);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                VideoLessonsDLObj = null;
            }
        }

        /// <summary>
        /// This method is to retrieve all the pendings videolessons
        /// </summary>
        /// <param name="course_Id">course id</param>
        /// <returns>Dataset</returns>
        public DataSet PendingVideos(int course_Id)
        {
            // Returns the DataSet from DLVideoLessons.PendingVideos for the course, or an empty
            // one if anything throws.
            try
            {
                VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
                return VideoLessonsDLObj.PendingVideos(course_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                VideoLessonsDLObj = null;
            }
        }

        /// <summary>
        /// This method is to update the approval status
        /// </summary>
        /// <param name="approveIds">video ids</param>
        /// <param name="approvalstatus">0 for pending,1 for rejected,2 for aproved</param>
        /// <returns>1 for success, 0 for false</returns>
        public int UpdateApprovalStatus(string approveIds, int approvalstatus)
        {
            // approveIds is passed through as text without parsing, so its format must match what
            // DLVideoLessons.UpdateApprovalStatus expects; the status value is not range-checked.
            try
            {
                VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
                return VideoLessonsDLObj.UpdateApprovalStatus(approveIds, approvalstatus);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                VideoLessonsDLObj = null;
            }
        }

        /// <summary>
        /// This method is to update the approval status
        /// </summary>
        /// <param name="approveIds">attachment ids</param>
        /// <param name="approvalstatus">0 for pending,1 for rejected,2 for aproved</param>
        /// <returns>1 for success, 0 for false</returns>
        public int UpdateAttachmentsApprovalStatus(string approveIds, int approvalstatus)
        {
            // Same shape as UpdateApprovalStatus but sent to the attachments update, so video
            // approvals and attachment approvals need separate calls.
            try
            {
                VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
                return VideoLessonsDLObj.UpdateAttachmentsApprovalStatus(approveIds, approvalstatus);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                VideoLessonsDLObj = null;
            }
        }

        /// <summary>
        /// This method is to retrieve the selected videos to approve/reject
        /// </summary>
        /// <param name="approveIds">video ids</param>
        /// <param name="course_id">course id</param>
        /// <returns>Dataset</returns>
        public DataSet GetVideos(string approveIds, string course_id)
        {
            // course_id arrives as a string here, unlike the int course ids elsewhere in this
            // class, and is forwarded without conversion.
            try
            {
                VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
                return VideoLessonsDLObj.GetVideos(approveIds, course_id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                VideoLessonsDLObj = null;
            }
        }//end function

        /// <summary>
        /// This method is to retrieve the selected files to approve/reject
        /// </summary>
        /// <param name="approveIds">attachments ids</param>
        /// <param name="course_id">course id</param>
        /// <returns>Dataset</returns>
        public DataSet GetAttachments(string approveIds, string course_id)
        {
            // Overload chosen by two string arguments; both are forwarded unparsed to the matching
            // DLVideoLessons.GetAttachments overload.
            try
            {
                VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
                return VideoLessonsDLObj.GetAttachments(approveIds, course_id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                VideoLessonsDLObj = null;
            }
        }//end function

        /// <summary>
        /// This method is to retrieve all the available videolessons in an array
        /// </summary>
        /// <param name="course_Id">course Id</param>
        /// <returns>Dataset</returns>
        public DataSet GetApprovedVideosList(int course_Id)
        {
            // Returns the data layer's DataSet for the course, or an empty DataSet on exception,
            // so callers must check for tables before reading rows.
            try
            {
                VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
                return VideoLessonsDLObj.GetApprovedVideosList(course_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                VideoLessonsDLObj = null;
            }
        }
        /// <summary>
        /// This method is to insert the duration of the video the student has watched
        /// </summary>
        /// <param name="durationcompleted">duration completed as string that represent a miliseconds</param>
        /// <param name="video_Id">video id</param>
        /// <param name="user_Id">user id for the student</param>
        /// <returns>1 for success, 0 for false</returns>
        public int InsertVideoDuration(string durationcompleted, int video_Id, int user_Id)
        {
            // The duration stays a string and is neither parsed nor validated here; argument order
            // is duration, video id, user id.
            try
            {
                VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
                return VideoLessonsDLObj.InsertVideoDuration(durationcompleted, video_Id, user_Id);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                VideoLessonsDLObj = null;
            }
        }
        /// <summary>
        /// This method is to delete a video record
        /// </summary>
        /// <param name="video_id">video id</param>
        /// <returns>1 for success, 0 for false</returns>
        public int DeleteVideoInfo(int video_id)
        {
            // Forwards the video id to DLVideoLessons.DeleteVideoInfo and returns its int, or 0 if
            // anything throws.
            try
            {
                VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
                return VideoLessonsDLObj.DeleteVideoInfo(video_id);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                VideoLessonsDLObj = null;
            }
        }

        /// <summary>
        /// This metod is to retrieve the information from data of the video lesson
        /// </summary>
        /// <param name="video_id">video lesson id</param>
        /// <returns>Dataset</returns>
        public DataSet GetVideoInfo(int video_id)
        {
            // Forwards the video id to DLVideoLessons.GetVideoInfo; an exception gives an empty
            // DataSet with no tables.
            try
            {
                VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
                return VideoLessonsDLObj.GetVideoInfo(video_id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                VideoLessonsDLObj = null;
            }
        }

        /// <summary>
        /// Returns nothing and swallows every exception, so a failed history insert never
        /// interrupts the caller and is never reported.
        /// </summary>
        public void InsertAttachmentsDownloadHistory(int FileId, int UserId)
        {
            try
            {
                VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
                VideoLessonsDLObj.InsertAttachmentsDownloadHistory(FileId, UserId);
            }
            catch { }
            finally
            {
                VideoLessonsDLObj = null;
            }
        }
        /// <summary>
        /// This method is to save the nucleus image which has the logo, name and date
        /// </summary>
        /// <param name="VideoLessonPLObj">saves the promo option image path on the db</param>
        public int SavePromoOptionImage(PLVideoLesson VideoLessonPLObj)
        {
            // Returns the data layer's int, or 0 on any exception while saving the image path.
            try
            {
                VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
                return VideoLessonsDLObj.SavePromoOptionImage(VideoLessonPLObj);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                VideoLessonsDLObj = null;
            }
        }

        /// <summary>
        /// This method is to save a student nootes
        /// </summary>
        /// <param name="lesson_id">video lesson id</param>
        /// <param name="notes">notes text</param>
        /// <param name="user_id">student id</param>
        /// <param name="note_id">note id</param>
        /// <returns>1 for success,0 for false </returns>
        public int SaveNote(int lesson_id, string notes,int user_id,int note_id)
        {
            // Has no try/catch, so data-layer exceptions reach the caller, and with no finally
            // VideoLessonsDLObj keeps this object afterwards; how note_id is treated is decided by
            // DLVideoLessons.SaveNote.
            VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
            return VideoLessonsDLObj.SaveNote(lesson_id, notes, user_id,note_id);
        }
        /// <summary>
        /// This method is to get the student notes of a video lesson
        /// </summary>
        /// <param name="lesson_id">video lesson id</param>
        /// <param name="user_id">student id</param>
        /// <returns>Dataset</returns>
        public DataSet GetNotes(int lesson_id, int user_id)
        {
            // Lookup by lesson and user; as with the other note methods, exceptions propagate
            // instead of becoming an empty DataSet.
            VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
            return VideoLessonsDLObj.GetNotes(lesson_id,user_id);
        }
        /// <summary>
        /// This method is to retrieve a note text
        /// </summary>
        /// <param name="note_id">the note id to retrieve text from</param>
        /// <returns>Dataset</returns>
        public DataSet GetNotes(int note_id)
        {
            // Single-note lookup by note id, told apart from the two-argument overload only by
            // parameter count.
            VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
            return VideoLessonsDLObj.GetNotes(note_id);
        }
        /// <summary>
        /// This method is to delete a note information
        /// </summary>
        /// <param name="note_id">the note id to be deleted from the database</param>
        /// <returns>1 for success,0 for false</returns>
        public int DeleteNote(int note_id)
        {
            // Returns the data layer's int directly, and any exception from the delete propagates
            // to the caller.
            VideoLessonsDLObj = new DLWelbefen.classes.DLVideoLessons();
            return VideoLessonsDLObj.DeleteNote(note_id);
        }
    }
}
