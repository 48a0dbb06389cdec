using System;
using System.Data;
using DBMaster;
using System.Configuration;
using ZennoRio.classes;

namespace DLWelbefen.classes
{
    /// <summary>
    /// Data access for lesson and promo videos, attachments and their approval, watch progress,
    /// download history and notes. Unlike DLCommunity, failed reads here return an empty DataSet
    /// rather than null.
    /// </summary>
    public class DLVideoLessons
    {
        IDBManager dbManager = null;
        public DLVideoLessons()
        {
            // Same setup as DLCommunity: one manager per instance, opened and disposed by each
            // method.
            dbManager = new DBManager(DataProvider.SqlServer);
            // Throws at construction if WelbefenDBConn is missing from configuration.
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["WelbefenDBConn"].ConnectionString.ToString();
        }

        /// <summary>
        /// This method is used for get video lessons on the VideoLessons.aspx
        /// </summary>
        /// <param name="videolesson_Id">video lesson id for which video lesson detail has to be fetched.</param>
        /// <param name="user_Id">User Id of the user (to check whether this user has already seen this lesson or not)</param>
        /// <returns>Dataset filled with video lessons detail.</returns>
        public DataSet VideoLessons(int videolesson_Id, int user_Id)
        {
            // Reads from Welbefen_CourseViews rather than Welbefen_ManageVideoLessons. On failure the
            // DataSet has no tables, so callers reading Tables[0] must check Tables.Count first.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "VideoLessons");
                dbManager.AddParameters(1, "@Video_Id", videolesson_Id);
                dbManager.AddParameters(2, "@User_Id", user_Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// This method is used for get approved video lessons to be displayed on index.aspx
        /// </summary>
        /// <param name="videolesson_Id">video lesson id for which video lesson detail has to be fetched.</param>
        /// <returns>Dataset filled with video lessons detail.</returns>
        public DataSet ApprovedVideoLessons(int videolesson_Id)
        {
            // Same procedure as VideoLessons but with a different action and no user id.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetApprovedVideoLessons");
                dbManager.AddParameters(1, "@Video_Id", videolesson_Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// This method is used for get attachments.
        /// </summary>
        /// <param name="AttachmentId">Attachment id for which attachment has to be fetched.</param>
        /// <returns>Dataset filled with attachments</returns>
        public DataSet GetAttachments(int AttachmentId)
        {
            // Looks up one attachment by file id, sent as @File_Id. The overload taking two
            // strings further down uses a different action.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetAttachments");
                dbManager.AddParameters(1, "@File_Id", AttachmentId);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// This method is used for get attachments.
        /// </summary>
        /// <param name="courseId">Course id for which all attachment has to be fetched.</param>
        /// <returns>Dataset filled with attachments</returns>
        public DataSet GetAttachmentsByCourse(int courseId)
        {
            // All attachments for one course, or an empty DataSet on failure.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetAttachmentsByCourse");
                dbManager.AddParameters(1, "@Course_Id", courseId);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// This method is used for Remove attachments.
        /// </summary>
        /// <param name="AttachmentId">Attachment id which has to be removed.</param>
        /// <returns>Returns number of records updated. </returns>
        public int RemoveAttachments(int AttachmentId)
        {
            // Returns rows affected, or 0 when the call throws. The caller sees the same value in
            // both cases.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "RemoveAttachments");
                dbManager.AddParameters(1, "@File_Id", AttachmentId);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// This method is used for save Promotional video (Intro Video) and lesson video of a course.
        /// </summary>
        /// <param name="VideoLessonPLObj">Video lesson object holding the video details and the course id for which video has to be saved.</param>
        /// <returns>Returns the number of record updated</returns>
        public int SaveVideo(PLVideoLesson VideoLessonPLObj)
        {
            // A negative id is clamped to 0 before it reaches the procedure, so -1 is sent as 0.
            // The assignment sets the property on VideoLessonPLObj itself.
            if (VideoLessonPLObj.Video_Id < 0)
                VideoLessonPLObj.Video_Id = 0;

            try
            {
                dbManager.Open();
                // Twelve slots: the action name at index 0 plus eleven video fields at indexes 1
                // to 11.
                dbManager.CreateParameters(12);
                // VideoGroup is a string compared with the enum member's name, exactly and
                // case-sensitively. Only a value equal to the PROMO name takes the promo branch.
                // Anything else, including null, is saved as a lesson video.
                if (VideoLessonPLObj.VideoGroup == Enum.GetName(typeof(ZennoRio.Enumerator.VideoGroup), ZennoRio.Enumerator.VideoGroup.PROMO))
                {
                    dbManager.AddParameters(0, "@ActionName", "SavePromoVideo");
                }
                else
                {
                    dbManager.AddParameters(0, "@ActionName", "SaveLessonVideo");
                }
                dbManager.AddParameters(1, "@Video_Id", VideoLessonPLObj.Video_Id);
                dbManager.AddParameters(2, "@Title", VideoLessonPLObj.Title);
                dbManager.AddParameters(3, "@Random_Id", VideoLessonPLObj.Random_Id);
                dbManager.AddParameters(4, "@FileName", VideoLessonPLObj.FileName);
                dbManager.AddParameters(5, "@VideoGroup", VideoLessonPLObj.VideoGroup);
                dbManager.AddParameters(6, "@Duration", VideoLessonPLObj.Duration);
                dbManager.AddParameters(7, "@hashed_Id", VideoLessonPLObj.hashed_Id);
                dbManager.AddParameters(8, "@thumbnail", VideoLessonPLObj.thumbnail);
                dbManager.AddParameters(9, "@VideoLink", VideoLessonPLObj.VideoLink);
                dbManager.AddParameters(10, "@Course_Id", VideoLessonPLObj.Course_Id);
                dbManager.AddParameters(11, "@FileType", VideoLessonPLObj.FileType);
               
                // 0 on any exception, the same value as a save that touched no rows.
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// This method is used for save video titile.
        /// </summary>
        /// <param name="video_id">Video id of the video</param>
        /// <param name="videoTitle">Title to be saved.</param>
        /// <param name="videoGroup">Video group to which video belongs (intro video or lesson video)</param>
        /// <returns>Returns number of record updated (1 or 0).</returns>
        public int SaveVideoTitle(int video_id, string videoTitle, string videoGroup)
        {
            // videoGroup is sent as a plain string here, with no comparison against the enum name
            // as in SaveVideo. Returns 0 on failure.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", "SaveVideoTitle");
                dbManager.AddParameters(1, "@Video_Id", video_id);
                dbManager.AddParameters(2, "@Title", videoTitle);
                dbManager.AddParameters(3, "@VideoGroup", videoGroup);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// This method is used form save file (attachments
        /// </summary>
        /// <param name="File_id">File id of the file which has to be saved.</param>
        /// <param name="CourseId">Course id the attachment belongs.</param>
        /// <param name="Title">Title of the file</param>
        /// <param name="RandomId">Random id generated for the file.</param>
        /// <param name="filename">File name of the file to be saved</param>
        /// <returns>Returns number of records updated.</returns>
        public int SaveFile(int File_id, int CourseId, string Title, string RandomId, string filename)
        {
            // File_id is the first argument but fills the last slot, index 5. Returns 0 on
            // failure.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(6);
                dbManager.AddParameters(0, "@ActionName", "SaveFile");
                dbManager.AddParameters(1, "@Course_Id", CourseId);
                dbManager.AddParameters(2, "@Title", Title);
                dbManager.AddParameters(3, "@Random_Id", RandomId);
                dbManager.AddParameters(4, "@FileName", filename);
                dbManager.AddParameters(5, "@File_Id", File_id);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// This method is used form save file title 
        /// </summary>
        /// <param name="Id">File id of the file for which title has to be saved.</param>
        /// <param name="Title">Title of the file</param>
        /// <returns>Returns number of records updated.</returns>
        public int SaveFileTitle(int Id, string Title)
        {
            // Changes only the title of an existing file, keyed by @File_Id.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "SaveFileTitle");
                dbManager.AddParameters(1, "@File_Id", Id);
                dbManager.AddParameters(2, "@Title", Title);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// This method is used to fetch list of Approved Video lessons and attachments.
        /// </summary>
        /// <param name="course_Id">Course id of the course for which approved video lessons and attachments has to be fetched.</param>
        /// <returns>Dataset containing Approved Video lessons and Attachments</returns>
        public DataSet GetApprovedVideosList(int course_Id)
        {
            // Sends action ApprovedVideolessons to Welbefen_CourseViews. ApprovedVideoLessons sends a
            // different action, GetApprovedVideoLessons, to the same procedure. The two names
            // differ only in prefix and case, so copy them exactly.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "ApprovedVideolessons");
                dbManager.AddParameters(1, "@Course_Id", course_Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// This method is used for get pending videos (waiting for approval.
        /// </summary>
        /// <param name="course_Id">Course id of the course for which pending videos has to be fetched.</param>
        /// <returns>Dataset containing pending videos</returns>
        public DataSet PendingVideos(int course_Id)
        {
            // Videos awaiting approval for one course, or an empty DataSet on failure.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "PendingVideos");
                dbManager.AddParameters(1, "@Course_Id", course_Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// This method is used for update or approve to approve or reject lesson video or attachment.
        /// </summary>
        /// <param name="approveIds">comma seperated ids of the videos to be approved.</param>
        /// <param name="approvalstatus">Approval status set to approve or reject (either true or false).</param>
        /// <returns> Returns number of record afftected</returns>
        public int UpdateApprovalStatus(string approveIds, int approvalstatus)
        {
            // approveIds is one comma-separated string, such as "4,9,15", and splitting it is left
            // to the procedure. approvalstatus is an int flag for approve or reject. Returns 0 on
            // failure.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "UpdateApprovalStatus");
                dbManager.AddParameters(1, "@ApprovalIdsList", approveIds);
                dbManager.AddParameters(2, "@ApprovalStatus", approvalstatus);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// This method is used for update or approve to approve or reject attachment video or attachment.
        /// </summary>
        /// <param name="approveIds">comma seperated ids of the file to be approved.</param>
        /// <param name="approvalstatus">Approval status set to approve or reject (either true or false).</param>
        /// <returns>Returns number of record afftected</returns>
        public int UpdateAttachmentsApprovalStatus(string approveIds, int approvalstatus)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "UpdateAttachmentsApprovalStatus");
                // Attachments use @AttachmentsApprovalIdsList, not @ApprovalIdsList. The action
                // name also differs; otherwise this matches UpdateApprovalStatus.
                dbManager.AddParameters(1, "@AttachmentsApprovalIdsList", approveIds);
                dbManager.AddParameters(2, "@ApprovalStatus", approvalstatus);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// This method is used for get Video Lesson.
        /// </summary>
        /// <param name="approveIds">Comma seperated video lesson id of video lesson to be fetched.</param>
        /// <param name="course_id">Course id of the course for which video lesson has to be fetched.</param>
        /// <returns>Dataset filled with video lessons</returns>
        public DataSet GetVideos(string approveIds, string course_id)
        {
            // course_id is a string here, unlike the int course ids elsewhere. Both it and
            // approveIds go to the procedure as given.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "GetVideos");
                dbManager.AddParameters(1, "@ApprovalIdsList", approveIds);
                dbManager.AddParameters(2, "@Course_Id", course_id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// This method is used for get attachments.
        /// </summary>
        /// <param name="approveIds">Comma seperated attachment ids of attachment to be fetched.</param>
        /// <param name="course_id">Course id of the course for which attachments has to be fetched.</param>
        /// <returns>Dataset filled with attachments.</returns>
        public DataSet GetAttachments(string approveIds, string course_id)
        {
            // Same inputs as GetVideos, but with action GetAttachmentsApproval. It is not the
            // single-id GetAttachments action.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "GetAttachmentsApproval");
                dbManager.AddParameters(1, "@ApprovalIdsList", approveIds);
                dbManager.AddParameters(2, "@Course_Id", course_id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// This method is used for Insert Video duration which has actually been played by user.
        /// </summary>
        /// <param name="durationcompleted">Video duration completed (in milliseconds).</param>
        /// <param name="video_Id">Video id of the video.</param>
        /// <param name="user_Id">User Id of the user.</param>
        /// <returns>Returns number of record affected.</returns>
        public int InsertVideoDuration(string durationcompleted, int video_Id, int user_Id)
        {
            // The completed duration travels as a string and is not parsed here. Returns 0 on
            // failure.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", "InsertVideoDuration");
                dbManager.AddParameters(1, "@Duration", durationcompleted);
                dbManager.AddParameters(2, "@Video_Id", video_Id);
                dbManager.AddParameters(3, "@User_Id", user_Id);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// Delete Video
        /// </summary>
        public int DeleteVideoInfo(int video_id)
        {
            // Keyed by @video_id in lower case, the same name GetVideoInfo uses. Returns 0 when
            // the call throws.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "DeleteVideoInfo");
                dbManager.AddParameters(1, "@video_id", video_id);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// This method is used for get video Information like duration,random id , for a particular video.
        /// </summary>
        /// <param name="video_id">Video id of the video.</param>
        /// <returns>Dataset filled with video information.</returns>
        public DataSet GetVideoInfo(int video_id)
        {
            // Empty DataSet on failure.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetVideoInfo");
                dbManager.AddParameters(1, "@video_id", video_id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// This method is used for insert attachments into frequency table of attachments downloaded.
        /// </summary>
        /// <param name="FileId">File id of the attachment to be inserted.</param>
        /// <param name="UserId">User id of the user who has downloaded the ojbect.</param>
        public void InsertAttachmentsDownloadHistory(int FileId, int UserId)
        {
            // Returns nothing and swallows every exception. A failed history insert never
            // interrupts or reports back to the caller.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "InsertAttachmentsDownloadHistory");
                dbManager.AddParameters(1, "@File_Id", FileId);
                dbManager.AddParameters(2, "@User_Id", UserId);
                dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch{}
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// This method is used for save promotional video option image.
        /// </summary>
        /// <param name="VideoLessonPLObj">Video lesson object holding the promotional video details and the course id for which image has to be saved.</param>
        /// <returns>Returns number of record updated.</returns>
        public int SavePromoOptionImage(PLVideoLesson VideoLessonPLObj)
        {
            // Same clamp as SaveVideo: a negative id is sent as 0.
            if (VideoLessonPLObj.Video_Id < 0)
                VideoLessonPLObj.Video_Id = 0;

            try
            {
                dbManager.Open();
                dbManager.CreateParameters(12);
                // Only the PROMO group sets an action name here. It is SavePromoVideo, the same
                // action SaveVideo sends for promo videos.
                if (VideoLessonPLObj.VideoGroup == Enum.GetName(typeof(ZennoRio.Enumerator.VideoGroup), ZennoRio.Enumerator.VideoGroup.PROMO))
                {
                    dbManager.AddParameters(0, "@ActionName", "SavePromoVideo");
                }
                dbManager.AddParameters(1, "@Video_Id", VideoLessonPLObj.Video_Id);
                dbManager.AddParameters(2, "@Title", VideoLessonPLObj.Title);
                dbManager.AddParameters(3, "@Random_Id", VideoLessonPLObj.Random_Id);
                dbManager.AddParameters(4, "@FileName", VideoLessonPLObj.FileName);
                dbManager.AddParameters(5, "@VideoGroup", VideoLessonPLObj.VideoGroup);
                dbManager.AddParameters(6, "@Duration", VideoLessonPLObj.Duration);
                dbManager.AddParameters(7, "@hashed_Id", VideoLessonPLObj.hashed_Id);
                dbManager.AddParameters(8, "@thumbnail", VideoLessonPLObj.thumbnail);
                dbManager.AddParameters(9, "@VideoLink", VideoLessonPLObj.VideoLink);
                dbManager.AddParameters(10, "@Course_Id", VideoLessonPLObj.Course_Id);
                dbManager.AddParameters(11, "@FileType", VideoLessonPLObj.FileType);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// this method is used for save or update notes
        /// </summary>
        public int SaveNote(int lesson_id, string notes, int user_id, int note_id)
        {
            // One SaveNotes action serves both saving and updating, and note_id is sent either
            // way. The empty catch falls through to the return 0 after finally.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(5);
                dbManager.AddParameters(0, "@ActionName", "SaveNotes");
                dbManager.AddParameters(1, "@Lesson_Id", lesson_id);
                dbManager.AddParameters(2, "@User_Id", user_id);
                dbManager.AddParameters(3, "@Note", notes);
                dbManager.AddParameters(4, "@Note_Id", note_id);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch
            {

            }
            finally
            {
                dbManager.Dispose();
            }
            // Reached only when the call throws, because success returns from inside try.
            return 0;
        }

        /// <summary>
        /// This method is used for Fetch notes for user
        /// </summary>
        public DataSet GetNotes(int lesson_id, int user_id)
        {
            // Notes for one user on one lesson. An exception ends at the empty DataSet returned
            // after finally.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "SelectNotesForUser");
                dbManager.AddParameters(1, "@Lesson_Id", lesson_id);
                dbManager.AddParameters(2, "@User_Id", user_id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch
            {

            }
            finally
            {
                dbManager.Dispose();
            }
            return new DataSet();
        }

        /// <summary>
        /// This method is used fro get notes for update
        /// </summary>
        public DataSet GetNotes(int note_id)
        {
            // A single note fetched by @note_id for editing, with the same empty-DataSet fallback.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "SelectNoteForUpdate");
                dbManager.AddParameters(1, "@note_id", note_id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch
            {

            }
            finally
            {
                dbManager.Dispose();
            }
            return new DataSet();
        }

        /// <summary>
        /// This method is used fro delete notes
        /// </summary>
        public int DeleteNote(int note_id)
        {
            // Returns rows deleted, or 0 from the return after finally when the call throws.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "DeleteNotes");
                dbManager.AddParameters(1, "@note_id", note_id);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageVideoLessons");
            }
            catch
            {

            }
            finally
            {
                dbManager.Dispose();
            }
            return 0;
        }

    }
}
