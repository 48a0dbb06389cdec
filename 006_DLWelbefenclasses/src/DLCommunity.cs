using System;
using System.Linq;
using DBMaster;
using System.Configuration;
using System.Data;
using ZennoRio.classes;

namespace DLWelbefen.classes
{
    /// <summary>
    /// Wraps the community actions of the Welbefen_ManageCommunity procedure, plus message sending
    /// through Welbefen_Conversations. Each public method makes one stored-procedure call on the
    /// shared dbManager.
    /// </summary>
    public class DLCommunity
    {
        IDBManager dbManager = null;
        public DLCommunity()
        {
            // One manager per instance, bound to SQL Server. Every method below opens it and
            // disposes it in its finally block.
            dbManager = new DBManager(DataProvider.SqlServer);
            // If the WelbefenDBConn entry is missing, the indexer returns null and this line throws.
            // The failure then surfaces at construction, outside any method's catch.
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["WelbefenDBConn"].ConnectionString.ToString();
        }

        /// <summary>
        /// This method is used for get all User enrolled in a perticular course.
        /// </summary>
        /// <param name="course_Id"> course id of the course for which all user has to be fetched.</param>
        /// <param name="pagesize"> Page size of the grid (how many records has to be fetched at a time).</param>
        /// <param name="pageindex">Page index of th grid (from which offset records has to be fetched)</param>
        /// <returns>Dataset filled with all enrolled users</returns>
        public DataSet GetEnrolledUser(int course_Id, int pagesize, int pageindex,int current_User_Id)
        {
            // The single procedure branches on @ActionName, and this action name is what separates
            // the plain list from the search overload. Any failure yields null rather than an
            // exception, so callers must check for null before reading Tables.
            try
            {
                dbManager.Open();
                // Keep this count equal to the number of AddParameters calls below, which fill
                // indexes 0 to 4.
                dbManager.CreateParameters(5);
                dbManager.AddParameters(0, "@ActionName", "GetEnrolledUser");
                dbManager.AddParameters(1, "@Course_Id", course_Id);
                // Page index is added before page size here, but the method takes pagesize first.
                // Callers must pass them in the signature's order.
                dbManager.AddParameters(2, "@PageIndex", pageindex);
                dbManager.AddParameters(3, "@PageSize", pagesize);
                dbManager.AddParameters(4, "@User_Id", current_User_Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageCommunity");
            }
            catch
            {
                return null;

            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// This method is used for get all User enrolled in a perticular course.
        /// </summary>
        /// <param name="course_id"> course id of the course for which all user has to be fetched.</param>
        /// <param name="pagesize"> Page size of the grid (how many records has to be fetched at a time).</param>
        /// <param name="pageindex">Page index of th grid (from which offset records has to be fetched)</param>
        /// <param name="searchtext"> the text through which record has to be searched (will be used in where clause of the query)</param>
        /// <returns>Dataset filled with all enrolled users</returns>
        public DataSet GetEnrolledUser(int course_id, int pagesize, int pageindex, string searchtext,int current_User_Id)
        {
            // Same paging as the overload above with searchtext added. GetEnrolledUserViaSearch is
            // a separate branch of the procedure, and a failure again returns null.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(6);
                dbManager.AddParameters(0, "@ActionName", "GetEnrolledUserViaSearch");
                dbManager.AddParameters(1, "@Course_Id", course_id);
                dbManager.AddParameters(2, "@PageIndex", pageindex);
                dbManager.AddParameters(3, "@PageSize", pagesize);
                dbManager.AddParameters(4, "@searchtext", searchtext);
                dbManager.AddParameters(5, "@User_Id", current_User_Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageCommunity");
            }
            catch
            {
                return null;

            }
            finally
            {
                dbManager.Dispose();
            }

        }

        /// <summary>
        /// This method is used for Insert Message send by a particular user (sender) to another user (receiver).
        /// </summary>
        /// <param name="userid">User id of the sender of the message.</param>
        /// <param name="receiverid">User id of the receiver of the message.</param>
        /// <returns>Returns number of records updated.</returns>
        public int InsertMessage(int userid, int receiverid, string message)
        {
            // Goes to Welbefen_Conversations, not the community procedure. Returns the affected-row
            // count, or 0 on any exception, so 0 cannot tell a failed insert from one that touched
            // no rows.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", "SendMessage");
                // userid fills @User_Id_One and receiverid fills @User_Id_Two, so swapping the
                // arguments swaps these two values.
                dbManager.AddParameters(1, "@User_Id_One", userid);
                dbManager.AddParameters(2, "@User_Id_Two", receiverid);
                // The message body is sent as @Reply_Message.
                dbManager.AddParameters(3, "@Reply_Message", message);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_Conversations");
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
        /// This method is used for save discussion topic
        /// </summary>
        /// <param name="userid">User id of the user for which discussion is to be saved.</param>
        /// <param name="courseid">Course id for which discussion is to be saved.</param>
        /// <param name="topic">Topic of the discussion forum.</param>
        /// <param name="discription">Description oof the topic.</param>
        /// <returns>Returns number of records updated (0 or 1).</returns>
        public int savediscussion(int userid, int courseid, string topic, string discription)
        {
            // Saves a topic for the given course, with topic sent as @Title and discription as
            // @MessageText. Exceptions are swallowed and reported as 0.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(5);
                dbManager.AddParameters(0, "@ActionName", "SaveDiscussion");
                dbManager.AddParameters(1, "@User_Id", userid);
                dbManager.AddParameters(2, "@Course_Id", courseid);
                dbManager.AddParameters(3, "@Title", topic);
                dbManager.AddParameters(4, "@MessageText", discription);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageCommunity");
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
        /// This method is used for get Discussion topics
        /// </summary>
        /// <param name="course_Id">Course id for which topics has to be fetched.</param>
        /// <param name="pagesize">Page size of the grid (to fetch that many records from db).</param>
        /// <param name="pageindex">Page index of the grid (from which offset records has to be fetched.).</param>
        /// <returns>Dataset containing discussion topics</returns>
        public DataSet GetDiscussionTopics(int course_Id, int pagesize, int pageindex)
        {
            // Paged like GetEnrolledUser but with no user id, and null on failure.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", "GetDiscussionTopics");
                dbManager.AddParameters(1, "@Course_Id", course_Id);
                dbManager.AddParameters(2, "@PageIndex", pageindex);
                dbManager.AddParameters(3, "@PageSize", pagesize);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageCommunity");
            }
            catch
            {
                return null;

            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// This method is used for get discussion topic detail  for a particular discussion topic.
        /// </summary>
        /// <param name="discussiontopic_id">Discussion topic id for which detail has to be fetch.</param>
        /// <returns>Dataset filled with discussion topic detail.</returns>
        public DataSet GetDiscussionDetailAndComment(int discussiontopic_id)
        {
            // One call keyed by @DiscussionTopic_Id, the same key AddComment writes with. Returns
            // null on failure, like the other reads in this class.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetDiscussionDetailAndComment");
                dbManager.AddParameters(1, "@DiscussionTopic_Id", discussiontopic_id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageCommunity");
            }
            catch
            {
                return null;

            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// This method is for get response of  a comment.
        /// </summary>
        /// <param name="comment_id">Comment id for which response has to be fetched.</param>
        /// <returns>Dataset filled with comment response.</returns>
        public DataSet GetCommentResponse(int comment_id)
        {
            // Keyed by @comment_id in lower case, the same name AddCommentResponse sends.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetCommentResponse");
                dbManager.AddParameters(1, "@comment_id", comment_id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_ManageCommunity");
            }
            catch
            {
                return null;

            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// This method is used for post response to a particular comment.
        /// </summary>
        /// <param name="comment_id">Comment id of comment for which response has to be posted.</param>
        /// <param name="Description">Response of which has to be posted.</param>
        /// <param name="approvalStatus">Boolean value  to determine whether post needs approval or not.</param>
        /// <param name="userId">User id of the user who is posting the response (to check whether this user has admin rights to approve the response immidiately)</param>
        /// <returns>number of records affected.(1 or 0)</returns>
        public int AddCommentResponse(int comment_id, string Description, int approvalStatus, int userId)
        {
            // approvalStatus is an int passed straight through, not a bool. What it and userId
            // decide is left to the procedure. Returns 0 on any exception.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(5);
                dbManager.AddParameters(0, "@ActionName", "AddCommentResponse");
                dbManager.AddParameters(1, "@comment_id", comment_id);
                dbManager.AddParameters(2, "@Description", Description);
                dbManager.AddParameters(3, "@ApprovalStatus", approvalStatus);
                dbManager.AddParameters(4, "@User_Id", userId);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageCommunity");
            }
            catch
            {
                return 0;

            }
            finally
            {
                dbManager.Dispose();
            }

        }

        /// <summary>
        /// This method is used for save comment to a particular topic.
        /// </summary>
        /// <param name="topic_id">Topic id of the forum for which comment has to be saved.</param>
        /// <param name="commentText">Comment which has to be saved.</param>
        /// <param name="approvalStatus">Boolean value  to determine whether post needs approval or not.</param>
        /// <param name="userId">User id of the user who is posting the response (to check whether this user has admin rights to approve the response immidiately).</param>
        /// <returns>number of records affected.(1 or 0)</returns>
        public int AddComment(int topic_id, string commentText, int approvalStatus, int userId)
        {
            // Same shape as AddCommentResponse, but the target is a discussion topic, sent as
            // @DiscussionTopic_Id. Returns 0 on any exception.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(5);
                dbManager.AddParameters(0, "@ActionName", "AddComment");
                dbManager.AddParameters(1, "@DiscussionTopic_Id", topic_id);
                dbManager.AddParameters(2, "@Description", commentText);
                dbManager.AddParameters(3, "@ApprovalStatus", approvalStatus);
                dbManager.AddParameters(4, "@User_Id", userId);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_ManageCommunity");
            }
            catch
            {
                return 0;

            }
            finally
            {
                dbManager.Dispose();
            }

        }
    }
}
