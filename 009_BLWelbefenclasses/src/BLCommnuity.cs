/*
 * Wraps the community data-layer class for course members, direct messages, and discussion topics,
 * comments and responses. Each method builds a fresh DLCommunity into the shared field, returns
 * the data layer's result unchanged, and clears the field in a finally block, so the field holds
 * nothing between calls. Exceptions never escape: DataSet methods then return null and int methods
 * return 0, so callers must test for those values instead of catching.
 */
using System;
using DLWelbefen.classes;
using System.Data;

namespace BLWelbefen.classes
{
    public   class BLCommnuity
    {
        /// <summary>
        /// The object created here is replaced at the start of each method before use and set to
        /// null when that method ends.
        /// </summary>
        DLCommunity CommunityDLObj = new DLCommunity();

        /// <summary>
        /// Pages through the enrolled users of a course for the given current user; page size and
        /// index pass straight to the data layer without checks.
        /// </summary>
        public DataSet GetEnrolledUser(int course_Id, int pagesize, int pageindex,int current_User_Id)
        {
            try
            {
                CommunityDLObj = new DLCommunity();
                return CommunityDLObj.GetEnrolledUser(course_Id,pagesize,pageindex, current_User_Id);
            }
            catch (Exception)
            {
                // Null rather than an empty DataSet, so binding code must check for null before
                // reading Tables.
                return null;
            }
            finally
            {
                // Runs after the return value has been computed, so clearing the field does not
                // change the result handed back.
                CommunityDLObj = null;
            }
        }

        /// <summary>
        /// Overload that adds a search string; it is forwarded as given, so a null or empty value
        /// reaches the data layer unchanged.
        /// </summary>
        public DataSet GetEnrolledUser(int course_id, int pagesize, int pageindex, string searchtext, int current_User_Id)
        {
            try
            {
                CommunityDLObj = new DLCommunity();
                return CommunityDLObj.GetEnrolledUser(course_id, pagesize, pageindex,searchtext, current_User_Id);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                CommunityDLObj = null;
            }
        }

        /// <summary>
        /// Stores a message from userid to receiverid and returns the data layer's int result, or 0
        /// if it throws.
        /// </summary>
        public int  InsertMessage(int userid,int receiverid,string message)
        {
            try
            {
                CommunityDLObj = new DLCommunity();
                return CommunityDLObj.InsertMessage(userid,receiverid,message);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                CommunityDLObj = null;
            }
        }


        /// <summary>
        /// Saves a new discussion topic under a course; 0 comes back both when the data layer
        /// returns 0 and when it throws.
        /// </summary>
        public int  savediscussion(int userid, int courseid, string topic, string discription)
        {
            try
            {
                CommunityDLObj = new DLCommunity();
                return CommunityDLObj.savediscussion(userid, courseid, topic, discription);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                CommunityDLObj = null;
            }
        }




        public DataSet GetDiscussionTopics(int course_Id, int pagesize, int pageindex)
        {
            try
            {
                CommunityDLObj = new DLCommunity();
                return CommunityDLObj.GetDiscussionTopics(course_Id,pagesize,pageindex);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                CommunityDLObj = null;
            }
        }


        /// <summary>
        /// Whatever tables the data layer builds for this topic are returned as they are; null is
        /// returned only if that call throws.
        /// </summary>
        public DataSet GetDiscussionDetailAndComment(int discussiontopic_id)
        {
            try
            {
                CommunityDLObj = new DLCommunity();
                return CommunityDLObj.GetDiscussionDetailAndComment(discussiontopic_id);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                CommunityDLObj = null;
            }
        }


        public DataSet GetCommentResponse(int comment_id)
        {
            try
            {
                CommunityDLObj = new DLCommunity();
                return CommunityDLObj.GetCommentResponse(comment_id);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                CommunityDLObj = null;
            }
        }

        /// <summary>
        /// Adds a response to a comment; the approval status passes through untouched, so the set
        /// of valid values is decided outside this class.
        /// </summary>
        public int AddCommentResponse(int comment_id, string Description, int approvalStatus,int userId)
        {
            try
            {
                CommunityDLObj = new DLCommunity();
                return CommunityDLObj.AddCommentResponse(comment_id, Description,approvalStatus,userId);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                CommunityDLObj = null;
            }
        }

        public int AddComment(int topic_id, string commentText, int approvalStatus, int userId)
        {
            try
            {
                CommunityDLObj = new DLCommunity();
                return CommunityDLObj.AddComment(topic_id, commentText, approvalStatus,userId);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                CommunityDLObj = null;
            }
        }
    }
}
