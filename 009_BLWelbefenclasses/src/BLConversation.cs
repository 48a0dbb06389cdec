/*
 * Wraps DLConversation for listing conversations, reading replies, archiving and replying. Each
 * method creates a new data-layer object in the shared field, forwards its arguments, and nulls
 * the field in finally. Failures are swallowed: list methods return a new empty DataSet instead of
 * null, and int methods return 0.
 */
using System;
using System.Data;
using DLWelbefen.classes;

namespace BLWelbefen.classes
{
    public class BLConversation
    {
        DLConversation ConversationDLObj = null;

        public BLConversation()
        { 
        }

        /// <summary>
        /// Lists conversations for one user, filtered by a message type; the type value is passed
        /// through without validation.
        /// </summary>
        public DataSet GetConversationAccountList(int Fetchable_User_Id, int MessageType)
        {
            try
            {
                ConversationDLObj = new DLConversation();
                return ConversationDLObj.GetConversationAccountList(Fetchable_User_Id,MessageType);
            }
            catch (Exception)
            {
                // An empty DataSet has no tables, so code that indexes Tables[0] still fails;
                // check Tables.Count first.
                return new DataSet();
            }
            finally
            {
                ConversationDLObj = null;
            }
        }


        /// <summary>
        /// Same as the unbounded list, but also forwards TopCount so the data layer can limit the
        /// rows.
        /// </summary>
        public DataSet GetConversationAccountListTop(int Fetchable_User_Id, int MessageType, int TopCount)
        {
            try
            {
                ConversationDLObj = new DLConversation();
                return ConversationDLObj.GetConversationAccountListTop(Fetchable_User_Id, MessageType,TopCount);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                ConversationDLObj = null;
            }
        }

        public DataSet GetConversationReplyList(int Conversation_Id)
        {
            try
            {
                ConversationDLObj = new DLConversation();
                return ConversationDLObj.GetConversationReplyList(Conversation_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                ConversationDLObj = null;
            } 

        }


        /// <summary>
        /// Archives a conversation for a message type and returns the data layer's int, or 0 on any
        /// exception.
        /// </summary>
        public  int DoArchive(int conversation_id, int messagetype)
        { 
        try
            {
                ConversationDLObj = new DLConversation();
                return ConversationDLObj.DoArchive(conversation_id, messagetype);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                ConversationDLObj = null;
            }
        }

        /// <summary>
        /// Sends a reply between two users; readStatus and messageType go through unchanged, and
        /// the result is the data layer's int or 0 on any exception.
        /// </summary>
        public int MessageReply(int One_User_id, int Two_User_Id, string ReplyMessage, int readStatus,int messageType)
        {
            try
            {
                ConversationDLObj = new DLConversation();
                return ConversationDLObj.MessageReply(One_User_id,Two_User_Id,ReplyMessage,readStatus,messageType);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                ConversationDLObj = null;
            }
        }

    }
}
