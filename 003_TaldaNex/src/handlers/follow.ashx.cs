/*
 * Toggles a follow between the signed-in user and the posted followerid, and answers in plain
 * text. A request with no session user gets 403. A request that is not a POST, has a missing or
 * unparsable id, or names the user's own id gets 400. Otherwise BLUsers is asked whether a follow
 * row exists, and that answer decides between deleting and inserting.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using BLWelbefen.classes;
using ZennoRio.classes;

namespace TaldaNex.handlers
{
    /// <summary>
    /// Follow button of profile/viewprofile: a POST with followerid makes the signed-in user follow
    /// that user, or stop following when already following. Answers the button's new text.
    /// </summary>
    public class follow : IHttpHandler, IRequiresSessionState
    {
        /// <summary>
        /// IsReusable is false, so each request gets a new handler and with it a new BLUsers.
        /// </summary>
        BLUsers objblusers = new BLUsers();

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // Expires -1 marks the answer as already expired, so a cached copy of the old button
            // text is not shown after a toggle.
            context.Response.Expires = -1;
            LoggedUserAccount account = context.Session["LoggedUserAccount"] as LoggedUserAccount;
            int followerId = 0;
            // A missing or non-numeric followerid leaves 0, which the request check below turns
            // into a 400.
            int.TryParse(context.Request.Form["followerid"], out followerId);
            // The login check runs first, so an anonymous caller gets 403 even for a malformed
            // request.
            if (account == null || account.User_Id <= 0)
            {
                context.Response.StatusCode = 403;
                context.Response.Write("Error: login");
                return;
            }
            if (context.Request.HttpMethod != "POST" || followerId <= 0 || followerId == account.User_Id)
            {
                context.Response.StatusCode = 400;
                context.Response.Write("Error: request");
                return;
            }
            DataSet ds = objblusers.getfollowdetails(account.User_Id, followerId);
            // Any row in the first table counts as an existing follow; the text written is what
            // the button shows next.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                objblusers.DeleteFollowers(account.User_Id, followerId);
                context.Response.Write("Seguir");
            }
            else
            {
                objblusers.InsertFollowers(account.User_Id, followerId);
                context.Response.Write("Siguiendo");
            }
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
