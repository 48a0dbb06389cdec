/*
 * Wraps the Welbefen_Conversations stored procedure for messaging: listing a user's conversations
 * (all of them or a top count), reading the replies in one conversation, archiving a conversation
 * and posting a reply between two users. Every method follows the same sequence on the instance's
 * dbManager: Open, CreateParameters with the slot count, AddParameters by index with @ActionName
 * in slot 0 to choose the operation, execute, then Dispose in finally. Exceptions are caught and
 * replaced by the fallback value, so callers get no error detail.
 */
using System;
using System.Configuration;
using DBMaster;
using System.Data;
using DLWelbefen.interfaces;
using ZennoRio.classes;
namespace DLWelbefen.classes
{
    /// <summary>
    /// Messaging calls, all run against Welbefen_Conversations. Reads return an empty DataSet on
    /// failure, and writes return 0.
    /// </summary>
    public class DLConversation
    {

        /// <summary>
        /// One manager per instance. Each method calls Open before use and Dispose in finally, and
        /// the next method called on the same instance calls Open again on this same object.
        /// </summary>
        IDBManager dbManager = null;

        public DLConversation()
        {
            dbManager = new DBManager(DataProvider.SqlServer);
            // The connection string is read once, when the instance is built. A later change to
            // configuration reaches only objects created after that change.
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["WelbefenDBConn"].ConnectionString.ToString();
        }

        /// <summary>
        /// Lists the conversations of one user, filtered by message type. The DataSet from the
        /// procedure is passed back unchanged.
        /// </summary>
        public DataSet GetConversationAccountList(int Fetchable_User_Id, int MessageType)
        {
            try
            {
                dbManager.Open();
                // The count given to CreateParameters must cover the indices used below, here
                // slots 0 to 2.
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "ListMessage");
                dbManager.AddParameters(1, "@Fetchable_User_Id", Fetchable_User_Id);
                dbManager.AddParameters(2, "@MessageType", MessageType);

                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_Conversations");


            }
            catch (Exception ex)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// The parameters sent here are those of GetConversationAccountList and the count of
        /// conversations to keep; the action name differs.
        /// </summary>
        public DataSet GetConversationAccountListTop(int Fetchable_User_Id, int MessageType,int TopCount)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", "ListMessageTop");
                dbManager.AddParameters(1, "@Fetchable_User_Id", Fetchable_User_Id);
                dbManager.AddParameters(2, "@MessageType", MessageType);
                dbManager.AddParameters(3, "@TopCount", TopCount);

                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_Conversations");


            }
            catch (Exception ex)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// Reads the messages of a single conversation. Only the conversation id is sent, with no
        /// user or message type filter.
        /// </summary>
        public DataSet GetConversationReplyList(int Conversation_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetMessages");
                dbManager.AddParameters(1, "@Conversation_Id", Conversation_Id);


                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_Conversations");


            }
            catch (Exception ex)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }


        /// <summary>
        /// Archives one conversation for the given message type and returns the ExecuteNonQuery
        /// result.
        /// </summary>
        public int DoArchive(int conversation_id,int messagetype)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "DoArchive");
                dbManager.AddParameters(1, "@Conversation_Id", conversation_id);
                dbManager.AddParameters(2, "@MessageType", messagetype);



                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_Conversations");


            }
            catch (Exception ex)
            {
                // A 0 here cannot be told apart from a call that itself returned 0.
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }


        /// <summary>
        /// Posts a reply between two users. No conversation id is sent, so only the two user ids,
        /// the read status and the message type go with the text.
        /// </summary>
        public int MessageReply(int One_User_id,int Two_User_Id,string ReplyMessage,int readStatus,int messageType)
        {
            
            try
            {
                dbManager.Open();
                // Six slots are used: the action name plus five values, at indices 0 to 5.
                dbManager.CreateParameters(6);
                dbManager.AddParameters(0, "@ActionName", "MessageReply");
                dbManager.AddParameters(1, "@User_Id_One", One_User_id);
                dbManager.AddParameters(2, "@User_Id_Two", Two_User_Id);
                dbManager.AddParameters(3, "@Reply_Message", ReplyMessage);
                dbManager.AddParameters(4, "@ReadStatus", readStatus);
                dbManager.AddParameters(5, "@MessageType", messageType);


              return  dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_Conversations");


            }
            catch (Exception ex)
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
