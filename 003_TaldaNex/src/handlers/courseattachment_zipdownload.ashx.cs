/*
 * Streams a ZIP archive of every stored attachment of one course to a logged-in user. The course
 * id comes from the "id" query value, and the session must hold a LoggedUserAccount with a
 * non-zero User_Id, or the request is redirected to /login. ProcessRequest reads the owner's email
 * and the course title from the second table of GetAttachmentsByCourse, then walks the first
 * table. It maps each attachment row to a file under the owner's upload folder, logs a download
 * for each file that exists and adds it to the archive. RemoveSpace turns the course title into
 * the archive and folder name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZennoRio.classes;
using System.Web;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using BLWelbefen.classes;
using System.Web.SessionState;
using Ionic.Zip;

namespace TaldaNex.handlers
{
    /// <summary>
    /// IRequiresSessionState gives the handler read and write access to session state, which it
    /// needs to read the LoggedUserAccount entry.
    /// </summary>
    public class courseattachment_zipdownload : IHttpHandler, IRequiresSessionState
    {
        /// <summary>
        /// Business-layer object, created in each request by ProcessRequest and used both to read
        /// the attachment list and to write download history rows.
        /// </summary>
        BLWelbefen.classes.BLVideoLessons VideoLessonsBLObj = null;

        /// <summary>
        /// Does nothing when the "id" query value is absent. When table 0 has no rows, no ZIP is
        /// written and the response is left as it is.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            if (context.Request.QueryString["id"] != null)
            {
                string AttachmentFileName = string.Empty;
                string AttachmentFullPath = string.Empty;
                string AttachmentRandomId = string.Empty;
                string FileExtension = string.Empty;
                string DBFileName = string.Empty;
                string AttachmentTitle = string.Empty;
                string ownerEmail = string.Empty;
                int courseId = 0;
                int attachmentId = 0;
                int downloadUserId = 0;

                // A non-numeric id leaves courseId at 0, and that 0 is still passed to the query
                // below.
                Int32.TryParse(context.Request.QueryString["id"].ToString(), out courseId);
                LoggedUserAccount account = context.Session["LoggedUserAccount"] as LoggedUserAccount;
                if (account == null || account.User_Id == 0)
                {
                    // The true argument ends the response at this point, so nothing below runs for
                    // anonymous users.
                    context.Response.Redirect("/login", true);
                    return;
                }
                downloadUserId = account.User_Id;

                VideoLessonsBLObj = new BLVideoLessons();
                // Table 0 holds one row per attachment (Filename, RandomId, Title, id). Table 1
                // holds the course row whose Email and Title are read below.
                DataSet ds = VideoLessonsBLObj.GetAttachmentsByCourse(courseId);

                string packageNameText = string.Empty;
                string inPackageName = string.Empty;
            
                // When table 1 is empty, ownerEmail and both names stay empty, so the disk paths
                // below miss the owner folder and the download name is empty.
                if(ds.Tables[1].Rows.Count>0)
                {
                ownerEmail = ds.Tables[1].Rows[0]["Email"].ToString();
                // For example, the title "Intro to C# 101" becomes "intro-to-c-101.zip", because
                // '#' is not a word character.
                packageNameText = string.Format("{0}.zip", RemoveSpace(ds.Tables[1].Rows[0]["Title"].ToString(), 250));
                inPackageName = RemoveSpace(ds.Tables[1].Rows[0]["Title"].ToString(), 250);
                }
                if (ds.Tables[0].Rows.Count > 0)
                {
                    using (ZipFile zip = new ZipFile()) { 

                    // Entry names that cannot be written in the default encoding are stored with
                    // the alternate encoding; plain ASCII names are left as they are.
                    zip.AlternateEncodingUsage = ZipOption.AsNecessary; 

                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            DBFileName = dr["Filename"].ToString();
                            AttachmentRandomId = dr["RandomId"].ToString();
                            AttachmentTitle = dr["Title"].ToString();
                            FileExtension = Path.GetExtension(DBFileName);
                            Int32.TryParse(dr["id"].ToString(), out attachmentId);
                            // Rows with an empty Filename are skipped. Their attachmentId is still
                            // parsed, but it is not used.
                            if (DBFileName != "")
                            {
                                // Files are stored by RandomId, not by their uploaded name, and
                                // keep only the extension of Filename. For example, Filename
                                // "notes.pdf" with RandomId "r1" maps to
                                // /Upload/{email}/courses/{courseId}/r1.pdf.
                                AttachmentFileName = context.Server.MapPath("/Upload/" + ownerEmail + "/courses/" +
                                    courseId + "/" + AttachmentRandomId + FileExtension);

                                FileInfo fileInfo = new FileInfo(AttachmentFileName);
                                if (fileInfo.Exists)
                                {
                                    // A history row is written only for files found on disk, once
                                    // per file per download.
                                    VideoLessonsBLObj.InsertAttachmentsDownloadHistory(attachmentId, downloadUserId);
                                    // The second argument is the folder inside the archive, so
                                    // every file lands under one folder named after the title
                                    // slug.
                                    zip.AddFile(AttachmentFileName, inPackageName);
                                }
                            }
                        }

                            context.Response.Clear();
                            // With buffering off, the archive is sent to the client as it is
                            // written instead of being held whole in memory.
                            context.Response.BufferOutput = false;
                            context.Response.ContentType = "application/zip";
                            context.Response.AddHeader("content-disposition", "attachment; filename=" + packageNameText);
                            // DotNetZip reads the files from disk during Save, not during AddFile.
                            zip.Save(context.Response.OutputStream);
                            // Ends the request so no further page output is added after the binary
                            // archive.
                            context.Response.End();

                        }
                    
                }
            }
        }

        /// <summary>
        /// Builds a lowercase hyphen-joined slug from the runs of word characters in title. A title
        /// with no word characters gives "". Unlike RebuildUrl, a null title throws.
        /// </summary>
        public string RemoveSpace(string title, int maxLength)
        {
            // max lengt for URL no space

            Match m = Regex.Match(title.ToLower(), @"[\w]+");
            StringBuilder url = new StringBuilder("");
            bool overflowFlag = false;
            while (m.Success && !overflowFlag)
            {
                // The check counts the word but not its trailing hyphen, and the final hyphen is
                // trimmed, so the result stays within maxLength. For example, "a b c" with
                // maxLength 3 builds "a-b-", stops at "c" (4+1 > 3) and returns "a-b".
                if (url.Length + m.Value.Length > maxLength)
                {
                    overflowFlag = true;
                    // Only a first word longer than maxLength is cut; once some text is built, an
                    // oversized word just ends the loop.
                    if (url.Length == 0)
                        url.Append(m.Value.Substring(0, maxLength));
                }
                else
                {
                    url.Append(m.Value + "-");
                }
                m = m.NextMatch();
            }

            if (url.Length > 0 && url[url.Length - 1] == '-')
                url.Remove(url.Length - 1, 1);

            return (url.ToString());
        }

        /// <summary>
        /// Maps a file extension to a MIME type by exact, case-sensitive match; ".PDF" or any
        /// unlisted extension falls back to application/octet-stream.
        /// </summary>
        private string GetContentType(string file_extention)
        {
            switch (file_extention)
            {
                case ".txt": return "text/plain";
                case ".doc": return "application/ms-word";
                case ".docx": return "application/ms-word";
                case ".pdf": return "application/pdf";
                case ".ppt": return "application/mspowerpoint";
                case ".pptx": return "application/mspowerpoint";
                case ".xls": return "application/vnd.ms-excel";
                case ".xlsx": return "application/vnd.ms-excel";
                default: return "application/octet-stream";
            }
        }

        /// <summary>
        /// False makes ASP.NET create a new handler for each request, so the VideoLessonsBLObj
        /// field is never shared between requests.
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
