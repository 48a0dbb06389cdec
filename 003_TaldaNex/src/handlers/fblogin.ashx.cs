using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.SessionState;
using BLWelbefen.classes;
using ZennoRio.classes;

namespace TaldaNex.handlers
{
    /// <summary>
    /// Sign-in and sign-up with Facebook. Without a code it sends the browser to the sign-in
    /// dialog at the FacebookAuthUrl setting; the dialog comes back with a code, which names the
    /// person (FaceBookUser and its friends' Facebook ids). A known e-mail signs in (UserfbLogin,
    /// the picture kept with UpdateFBimagepath); a new one is registered (UserfbRegistration) and
    /// follows the friends already registered (InsertFBFollowers). Then the page named by
    /// redirect opens.
    /// </summary>
    public class fblogin : IHttpHandler, IRequiresSessionState
    {
        BLUsers objblusers = new BLUsers();

        public void ProcessRequest(HttpContext context)
        {
            string authUrl = ConfigurationManager.AppSettings["FacebookAuthUrl"];
            string returnUrl = new flikndataservices().urlpath() + "/handlers/fblogin.ashx";
            string code = context.Request.QueryString["code"];
            string redirect = context.Request.QueryString[code == null ? "redirect" : "state"];
            if (redirect == null || !redirect.StartsWith("/"))
                redirect = "/panel/aprendo";
            if (string.IsNullOrEmpty(code))
            {
                context.Response.Redirect(authUrl + "/dialog/oauth?redirect_uri=" + HttpUtility.UrlEncode(returnUrl) + "&state=" + HttpUtility.UrlEncode(redirect));
                return;
            }

            string personJson;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(authUrl + "/me?code=" + HttpUtility.UrlEncode(code));
                request.Timeout = 30000;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    personJson = reader.ReadToEnd();
            }
            catch (WebException)
            {
                context.Response.Redirect("/login?redirect=" + HttpUtility.UrlEncode(redirect));
                return;
            }
            JavaScriptSerializer json = new JavaScriptSerializer();
            FaceBookUser fbUser = json.Deserialize<FaceBookUser>(personJson);
            Dictionary<string, object> person = json.Deserialize<Dictionary<string, object>>(personJson);
            List<string> friends = new List<string>();
            if (person.ContainsKey("Friends") && person["Friends"] is System.Collections.ArrayList)
                foreach (object friend in (System.Collections.ArrayList)person["Friends"])
                    friends.Add(friend.ToString());

            PLUsers usersPLObj = new PLUsers();
            usersPLObj.Email = fbUser.Email;
            DataSet ds = objblusers.GetfbSignInDetails(usersPLObj);
            int userId;
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["FacebookId"].ToString() == fbUser.Id)
            {
                userId = Convert.ToInt32(ds.Tables[0].Rows[0]["User_Id"]);
                if (ds.Tables[0].Rows[0]["FacebookImagepath"].ToString() != (fbUser.PictureUrl ?? string.Empty))
                    objblusers.updateprofilefbpicutre(userId, fbUser.PictureUrl);
            }
            else
            {
                string name = (fbUser.Name ?? string.Empty).Trim();
                int space = name.IndexOf(' ');
                usersPLObj.FirstName = space > 0 ? name.Substring(0, space) : name;
                usersPLObj.LastName = space > 0 ? name.Substring(space + 1) : string.Empty;
                usersPLObj.Password = new StringCryptography().GetMD5HashData(Guid.NewGuid().ToString());
                usersPLObj.FacebookId = fbUser.Id;
                usersPLObj.FacebookImagepath = fbUser.PictureUrl;
                userId = objblusers.InsertfbUser(usersPLObj);
                if (userId <= 0)
                {
                    context.Response.Redirect("/login?redirect=" + HttpUtility.UrlEncode(redirect));
                    return;
                }
                if (friends.Count > 0)
                    objblusers.InsertFBFollowers(string.Join(",", friends), userId);
                ds = objblusers.GetfbSignInDetails(usersPLObj);
            }

            DataRow row = ds.Tables[0].Rows[0];
            LoggedUserAccount account = new LoggedUserAccount();
            account.User_Id = userId;
            account.Email = row["Email"].ToString();
            account.FirstName = row["FirstName"].ToString();
            account.LastName = row["LastName"].ToString();
            account.ProfileImage = row["ProfilePhoto"].ToString();
            context.Session["LoggedUserAccount"] = account;
            context.Session["usertype"] = "user";
            context.Response.Redirect(redirect);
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
