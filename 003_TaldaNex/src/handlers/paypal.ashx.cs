/*
 * Answers the signed-in user's PayPal address as plain text, using the LoggedUserAccount kept in
 * session and BLUsers for storage. A missing session or a User_Id of 0 or less ends at once with
 * 403, and a POST then deletes the address, saves it or ends with 400. Any request that gets past
 * those checks, GET or POST, ends by reading the address back, so a save answers with the stored
 * value.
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
    /// The PayPal account of settings/payment, where the signed-in teacher is paid: a GET answers
    /// the saved address (empty when none), a POST with email saves it, a POST with action=delete
    /// removes it.
    /// </summary>
    public class paypal : IHttpHandler, IRequiresSessionState
    {
        BLUsers objblusers = new BLUsers();

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // Expires of -1 marks the reply as already stale, so a GET after a save is fetched
            // again rather than served from cache.
            context.Response.Expires = -1;
            LoggedUserAccount account = context.Session["LoggedUserAccount"] as LoggedUserAccount;
            if (account == null || account.User_Id <= 0)
            {
                context.Response.StatusCode = 403;
                context.Response.Write("Error: login");
                return;
            }
            if (context.Request.HttpMethod == "POST")
            {
                string email = (context.Request.Form["email"] ?? string.Empty).Trim();
                // action=delete is checked first, so it wins even when an email is also sent; an
                // email without @, including an empty one, gets 400.
                if (context.Request.Form["action"] == "delete")
                    objblusers.deletepaypalaccount(account.User_Id);
                else if (email.Contains("@"))
                    objblusers.insertpaypal(email, account.User_Id, DateTime.Now);
                else
                {
                    context.Response.StatusCode = 400;
                    context.Response.Write("Error: email");
                    return;
                }
            }
            DataSet ds = objblusers.getpaypalaccount(account.User_Id);
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                context.Response.Write(ds.Tables[0].Rows[0]["PaypalEmail"].ToString());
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
