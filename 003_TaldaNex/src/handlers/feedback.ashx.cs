using System;
using System.Web;
using System.Web.SessionState;
using BLWelbefen.classes;
using ZennoRio.classes;

namespace TaldaNex.handlers
{
    /// <summary>
    /// A testimonial of the signed-in user (UsersFeedback): a POST with description and
    /// isteacher=1 for a teacher's. It waits for the administrator's approval.
    /// </summary>
    public class feedback : IHttpHandler, IRequiresSessionState
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            context.Response.Expires = -1;
            LoggedUserAccount account = context.Session["LoggedUserAccount"] as LoggedUserAccount;
            string description = (context.Request.Form["description"] ?? string.Empty).Trim();
            if (account == null || account.User_Id <= 0)
            {
                context.Response.StatusCode = 403;
                context.Response.Write("Error: login");
                return;
            }
            if (context.Request.HttpMethod != "POST" || description == string.Empty
                || new BLUsers().userfeedback(account.User_Id, description, 1, 0, context.Request.Form["isteacher"] == "1" ? 1 : 0) <= 0)
            {
                context.Response.StatusCode = 400;
                context.Response.Write("Error: request");
                return;
            }
            context.Response.Write("¡Gracias! Tu opinión será publicada cuando la aprobemos.");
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
