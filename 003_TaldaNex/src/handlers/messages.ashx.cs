/*
 * Serves the signed-in user's conversations as JSON; a session with no user gets 403. Each action
 * that names a conversation first checks through OtherUser that the conversation is one of the
 * user's own, in the inbox or the archive. Writing actions also need POST, and send and reply need
 * a non-empty trimmed message. Any action that yields no result, whether unknown or failing a
 * check, answers 400 with an error object. Otherwise the result is serialized, with table rows
 * flattened by Rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.SessionState;
using BLWelbefen.classes;
using ZennoRio.classes;

namespace TaldaNex.handlers
{
    /// <summary>
    /// The messages of the signed-in user for the messages page (dashboard/courses.aspx), as JSON:
    /// action=top|list&amp;type=0|1 lists the conversations (inbox 0, archive 1), action=open&amp;id=
    /// the replies of one, action=send&amp;to=&amp;message= writes to a user, action=reply&amp;id=&amp;message=
    /// answers in a conversation and action=archive&amp;id=&amp;type= moves it.
    /// </summary>
    public class messages : IHttpHandler, IRequiresSessionState
    {
        BLConversation ConversationBLObj = new BLConversation();

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "application/json";
            context.Response.Expires = -1;
            LoggedUserAccount account = context.Session["LoggedUserAccount"] as LoggedUserAccount;
            if (account == null || account.User_Id <= 0)
            {
                context.Response.StatusCode = 403;
                context.Response.Write("{\"error\":\"login\"}");
                return;
            }
            // Each of id, type and to stays 0 when absent or not a number. These three are read
            // from the query string or the form; message is read from the form only.
            int id = 0, type = 0, to = 0;
            int.TryParse(context.Request["id"], out id);
            int.TryParse(context.Request["type"], out type);
            int.TryParse(context.Request["to"], out to);
            string message = (context.Request.Form["message"] ?? string.Empty).Trim();
            object result = null;
            switch (context.Request["action"])
            {
                case "top":
                    // top differs from list only in passing 5 along with the user and type.
                    result = Rows(ConversationBLObj.GetConversationAccountListTop(account.User_Id, type, 5));
                    break;
                case "list":
                    result = Rows(ConversationBLObj.GetConversationAccountList(account.User_Id, type));
                    break;
                case "open":
                    // An id that is not among the user's conversations finds no other user, leaves
                    // result null and ends in 400.
                    if (OtherUser(account.User_Id, id) > 0)
                        result = Rows(ConversationBLObj.GetConversationReplyList(id));
                    break;
                case "send":
                    // Sending to oneself, to 0, or with a message of only spaces, which the trim
                    // leaves empty, leaves result null.
                    if (context.Request.HttpMethod == "POST" && to > 0 && to != account.User_Id && message != string.Empty)
                        result = new BLCommnuity().InsertMessage(account.User_Id, to, message);
                    break;
                case "reply":
                    // The reply is given the user and this counterpart, not the conversation id.
                    int other = OtherUser(account.User_Id, id);
                    if (context.Request.HttpMethod == "POST" && other > 0 && message != string.Empty)
                        result = ConversationBLObj.MessageReply(account.User_Id, other, message, 0, 0);
                    break;
                case "archive":
                    if (context.Request.HttpMethod == "POST" && OtherUser(account.User_Id, id) > 0)
                        result = ConversationBLObj.DoArchive(id, type);
                    break;
            }
            // Null means no branch produced a result; a 0 returned by a business call is still
            // written, as JSON 0.
            if (result == null)
            {
                context.Response.StatusCode = 400;
                context.Response.Write("{\"error\":\"request\"}");
                return;
            }
            context.Response.Write(new JavaScriptSerializer().Serialize(result));
        }

        /// <summary>
        /// The other user of one of the user's conversations (inbox or archive), or 0.
        /// </summary>
        private int OtherUser(int userId, int conversationId)
        {
            // Scans the inbox list (0), then the archive list (1), and returns the User_Id of the
            // row whose Conversation_Id matches. Each check can cost two list queries.
            for (int messageType = 0; messageType <= 1; messageType++)
            {
                DataSet ds = ConversationBLObj.GetConversationAccountList(userId, messageType);
                if (ds.Tables.Count == 0) continue;
                foreach (DataRow row in ds.Tables[0].Rows)
                    if (Convert.ToInt32(row["Conversation_Id"]) == conversationId)
                        return Convert.ToInt32(row["User_Id"]);
            }
            return 0;
        }

        /// <summary>
        /// Unlike learner's Rows, keeps every column of the first table, keyed by column name.
        /// </summary>
        private static List<Dictionary<string, object>> Rows(DataSet ds)
        {
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            if (ds.Tables.Count == 0) return rows;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                Dictionary<string, object> item = new Dictionary<string, object>();
                foreach (DataColumn column in ds.Tables[0].Columns)
                    item[column.ColumnName] = row[column] is DateTime ? ((DateTime)row[column]).ToString("yyyy-MM-dd HH:mm") : (row[column] == DBNull.Value ? null : row[column]);
                rows.Add(item);
            }
            return rows;
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
