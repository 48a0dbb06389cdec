/*
 * Streams a course attachment as a file download to a signed-in user or admin. ProcessRequest
 * reads the numeric id from the query string and sends a session holding neither account to
 * /login. It then looks up the attachment row through BLVideoLessons, whose owner email, course id
 * and random id locate the stored file under /Upload, while its title plus the stored extension
 * name the download. When the file exists, a download-history record is written before the bytes
 * are sent, and GetContentType picks the MIME type from the extension.
 */
using System;
using System.Web;
using BLWelbefen.classes;
using System.Data;
using System.IO;

namespace TaldaNex.handlers
{
    public class AttachmentsDownload : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        BLVideoLessons VideoLessonsBLObj = null;

        public void ProcessRequest(HttpContext context)
        {
            if (context.Request.QueryString["id"] != null)
            {
                string filename = string.Empty;
                string videoloc = string.Empty;
                string FileExt = string.Empty;
                string randomId = string.Empty;
                string FileName = string.Empty;
                string Email = string.Empty;
                string Admin = string.Empty;
                int resource_id = 0;
                int Userid = 0;
                // An id that doesn't parse leaves resource_id at 0, and 0 is still passed to
                // GetAttachments.
                Int32.TryParse(context.Request.QueryString["id"].ToString(), out resource_id);
                ZennoRio.classes.LoggedUserAccount account = context.Session["LoggedUserAccount"] as ZennoRio.classes.LoggedUserAccount;
                ZennoRio.classes.LoggedAdminUserAccount admin = context.Session["LoggedAdminUserAccount"] as ZennoRio.classes.LoggedAdminUserAccount;
                if (account != null)
                    Userid = account.User_Id;
                // The request goes on when either a user or an admin with a nonzero id is in the
                // session; with only an admin, Userid stays 0 and the history insert records that
                // 0.
                if (Userid == 0 && (admin == null || admin.AdminUser_Id == 0))
                {
                    context.Response.Redirect("/login", true);
                    return;
                }
                int Course_Id = 0;
                VideoLessonsBLObj = new BLVideoLessons();
                DataSet ds = VideoLessonsBLObj.GetAttachments(resource_id);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    filename = ds.Tables[0].Rows[0]["Filename"].ToString();
                    randomId = ds.Tables[0].Rows[0]["RandomId"].ToString();
                    FileName = ds.Tables[0].Rows[0]["Title"].ToString();
                    Email = ds.Tables[0].Rows[0]["Email"].ToString();
                    Int32.TryParse(ds.Tables[0].Rows[0]["Course_Id"].ToString(), out Course_Id);
                    // The extension comes from the stored Filename, but the file on disk is named
                    // by RandomId: Filename report.pdf, RandomId AB12 and course 7 map to
                    // .../courses/7/AB12.pdf.
                    FileExt = Path.GetExtension(filename);
                    if (filename != "")
                    {
                        videoloc = context.Server.MapPath("/Upload/" + Email + "/courses/" + Course_Id + "/" + randomId + FileExt);

                            FileInfo ResourceInfo = new FileInfo(videoloc);
                            // A missing file ends the request with an empty response and no
                            // history entry.
                            if (ResourceInfo.Exists)
                            {
                                   
                                VideoLessonsBLObj.InsertAttachmentsDownloadHistory(resource_id, Userid);
                                context.Response.Clear();
                                // The whole file is read into memory; Content-Length comes from
                                // FileInfo, so both agree unless the file changes in between.
                                byte[] ResourceBinaryData = File.ReadAllBytes(videoloc);
                                context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + FileName + FileExt + "\"");
                                context.Response.AddHeader("Content-Length", ResourceInfo.Length.ToString());
                                context.Response.ContentType = GetContentType(FileExt);
                                context.Response.BufferOutput = true;
                                context.Response.OutputStream.Write(ResourceBinaryData, 0, ResourceBinaryData.Length);
                                context.Response.End();
                            }
                    }
                }
            }
        }

        private string GetContentType(string file_extention)
        {
            // Matching is case-sensitive, so ".PDF" falls through to octet-stream.
            switch (file_extention)
            {
                case ".txt":
                    return "text/plain";
                case ".doc":
                    return "application/ms-word";
                case ".docx":
                    return "application/ms-word";
                case ".pdf":
                    return "application/pdf";
                case ".ppt":
                    return "application/mspowerpoint";
                case ".pptx":
                    return "application/mspowerpoint";
                case ".xls":
                    return "application/vnd.ms-excel";
                case ".xlsx":
                    return "application/vnd.ms-excel";

                default:
                    return "application/octet-stream";
            }
        }

        /// <summary>
        /// With false, ASP.NET creates a new handler for each request, so the VideoLessonsBLObj
        /// field is not shared between requests.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
