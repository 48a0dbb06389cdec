/*
 * Accepts an uploaded promo image for a course and answers with the saved file's URL path as plain
 * text. The request must carry a file, a courseid that GetMyCourses shows the signed-in user owns,
 * and an image extension from a fixed list. A 12-character random id is registered with
 * SavePromoImage, whose returned row supplies the owner's email, and the file is saved as that id
 * plus the extension under the UploadFolder setting's email/courses/promoimages directory. Any
 * exception is answered as "Error: " plus its message.
 */
using System;
using System.Web;
using System.IO;
using System.Configuration;
using System.Data;
using BLWelbefen.classes;

namespace TaldaNex.handlers
{
    public class promoimage : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        #region [Constructor]

        BLCourse CourseBLObj = null;

        #endregion [Constructor]

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            context.Response.Expires = -1;
            try
            {
                string destinationurl = string.Empty;
                string newdestinationurl = string.Empty;
                int courseId = 0;


                // A missing courseid makes ToString throw, which the catch turns into an error
                // text.
                Int32.TryParse(context.Request.QueryString["courseid"].ToString(), out courseId);
                ZennoRio.classes.LoggedUserAccount account = context.Session["LoggedUserAccount"] as ZennoRio.classes.LoggedUserAccount;
                DataSet dsCourse = new BLCourse().GetMyCourses(courseId);

                // If any of these conditions fails, nothing is written, so the client gets an
                // empty 200 response.
                if (context.Request.Files.Count > 0 && account != null && dsCourse.Tables.Count > 0 && dsCourse.Tables[0].Rows.Count > 0
                    && dsCourse.Tables[0].Rows[0]["User_Id"].ToString() == account.User_Id.ToString())
                {
                    HttpPostedFile postedFile = context.Request.Files[0];
                    string fileName = postedFile.FileName;
                    string fileExt = Path.GetExtension(fileName);
                    string[] allowedExts = { ".jpg", ".jpeg", ".jpe", ".jfif", ".png", ".gif", ".bmp", ".webp" };
                    // The check lowercases the extension, but the original casing is what is
                    // stored and saved: photo.PNG passes and is saved with .PNG.
                    if (string.IsNullOrEmpty(fileExt) || Array.IndexOf(allowedExts, fileExt.ToLowerInvariant()) < 0)
                    {
                        context.Response.StatusCode = 400;
                        context.Response.Write("Error: invalid file type");
                        return;
                    }


                    string randomId = RandomString(12);
                    CourseBLObj = new BLCourse();
                    DataSet ds = CourseBLObj.SavePromoImage(courseId, randomId, fileExt);
                    // Without a returned row the file is not saved and the body stays empty.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        string _memberEmailid = ds.Tables[0].Rows[0]["Email"].ToString();
                        destinationurl = context.Server.MapPath(ConfigurationManager.AppSettings["UploadFolder"]);
                        destinationurl = destinationurl + "/" + _memberEmailid + "/courses/promoimages";
                        if (!Directory.Exists(destinationurl)) Directory.CreateDirectory(destinationurl);
                        destinationurl = destinationurl + "/" + randomId + fileExt;

                        postedFile.SaveAs(destinationurl);

                        context.Response.StatusCode = 200;

                        // The disk path was built from MapPath of the setting, while this URL
                        // reuses the raw setting, so both name the same file only when the setting
                        // is a site path.
                        newdestinationurl = ConfigurationManager.AppSettings["UploadFolder"] + "/" + _memberEmailid + "/courses/promoimages/" + randomId + fileExt;
                        context.Response.Write(newdestinationurl);


                    }
                }
            }
            catch (Exception ex)
            {
                context.Response.Write("Error: " + ex.Message);

            }
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
        #region [RandomString]
        /// <summary>
        /// 36 symbols give 36^12 possible ids of length 12; since IsReusable is false, each request
        /// gets its own Random instance.
        /// </summary>
        private const string _chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890";
        private readonly Random _rng = new Random();
        private string RandomString(int size)
        {
            char[] _buffer = new char[size];
            for (int i = 0; i < size; i++)
            {
                _buffer[i] = _chars[_rng.Next(_chars.Length)];
            }
            return new string(_buffer);
        }
        #endregion [RandomString]
    }
}
