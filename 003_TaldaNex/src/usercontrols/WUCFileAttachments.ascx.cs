/*
 * Lets a signed-in user manage a course's file attachments. BindDataAll lists the course's rows
 * from table 2 of GetMyCourses and appends twelve blank rows, with negative Ids, as slots for new
 * files. On postback, FileUpload walks those repeater rows to save new or replacement files and
 * titles, and appends result rows to the caller's report. Files are stored as
 * {email}/courses/{courseId}/{RandomId}{extension}. RemoveFile, GetAttachmentPath and the download
 * handler rebuild that path from "/Upload/" and the attachment row, so UploadFolder must map to
 * the same place.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZennoRio.classes;
using System.IO;
using BLWelbefen.classes;
using System.Configuration;
using System.Data;

namespace TaldaNex.usercontrols
{
    public partial class WUCFileAttachments : System.Web.UI.UserControl
    {
        BLVideoLessons VideoLessonBLObj = null;
        BLCourse CourseBLObj = null;

        #region [Events]

        /// <summary>
        /// A request without courseid throws here. Binding only on first load keeps the posted
        /// FileUpload controls in the repeater for FileUpload to read.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            int courseid = 0;

            Int32.TryParse(Request.QueryString["courseid"].ToString(), out courseid);
            if (!IsPostBack)
            {
                BindDataAll(courseid);

            }

        }
        #endregion [Events]

        #region [Methods]
        /// <summary>
        /// Example: 3 attachments give 3 copied rows plus 12 blanks with Ids -1 to -12, and
        /// divdatacount shows 15. With none, the 12 blanks go into an empty clone of the schema.
        /// </summary>
        public void BindDataAll(int courseid)
        {
            CourseBLObj = new BLCourse();
            DataSet ds = CourseBLObj.GetMyCourses(courseid);
            // courseid is an int, so the filter is always a plain numeric comparison.
            DataRow[] dr = ds.Tables[2].Select("Course_Id=" + courseid);

            DataTable dt = ds.Tables[2].Clone();
            if (dr.Length > 0)
                dt = GetLessonResourceTableData(dr.CopyToDataTable(), dr.Length);
            else
                dt = GetLessonResourceTableData(dt);

            rptLessonResource.DataSource = dt.DefaultView;
            rptLessonResource.DataBind();

        }

        /// <summary>
        /// Binds only the 12 blank rows, whatever the course holds.
        /// </summary>
        public void BindData(int courseid)
        {
            CourseBLObj = new BLCourse();
            DataSet ds = CourseBLObj.GetMyCourses(courseid);
            DataRow[] dr = ds.Tables[2].Select("Course_Id=" + courseid);

            DataTable dt = ds.Tables[2].Clone();
            dt = GetLessonResourceTableData(dt);

            rptLessonResource.DataSource = dt.DefaultView;
            rptLessonResource.DataBind();

        }

        /// <summary>
        /// Shows the management list when the course has attachments and hides the block otherwise.
        /// Like BindDataAll, it pads with 12 blank rows and rewrites divdatacount.
        /// </summary>
        public void BindAttachmentFile(int courseid)
        {

            CourseBLObj = new BLCourse();
            AttachmentFiles.Style.Add("display", "block");
            DataSet ds = CourseBLObj.GetMyCourses(courseid);
            DataRow[] dr = ds.Tables[2].Select("Course_Id=" + courseid);

            DataTable dt = ds.Tables[2].Clone();
            if (dr.Length > 0)
            {
                dt = GetLessonResourceTableData(dr.CopyToDataTable(), dr.Length);
                rptLessonManageResource.DataSource = dt.DefaultView;
                rptLessonManageResource.DataBind();

            }
            else
                AttachmentFiles.Style.Add("display", "none");

        }

        /// <summary>
        /// The header row is always built, but report gets text only when at least one row was
        /// attempted.
        /// </summary>
        public void FileUpload(ref string report)
        {
            string text = string.Empty;
            int ResourceCount = 0;
            VideoLessonBLObj = new BLVideoLessons();

            text = text + "<tr><td class='upload-video-result-classinfo' style='font-weight:bold'>Adjuntos </td></tr>";
            foreach (RepeaterItem ri in rptLessonResource.Items)
            {
                // Header and footer items carry no upload controls.
                if (ri.ItemType == ListItemType.Item || ri.ItemType == ListItemType.AlternatingItem)
                {
                    FileUpload FUResource = (FileUpload)ri.FindControl("FUResource");
                    TextBox txtfileTitle = (TextBox)ri.FindControl("txtfileTitle");
                    HiddenField hfFile_Id = (HiddenField)ri.FindControl("hfFile_Id");
                    int File_Id = 0;
                    int.TryParse(hfFile_Id.Value, out File_Id);
                    int course_id = 0;
                    string directory = string.Empty;
                    string randomId = string.Empty;
                    // A file and a title are both required. File_Id 0 means a new attachment and a
                    // positive one a replacement; a negative File_Id takes neither branch. An
                    // existing row with a file but no title is left alone.
                    if (FUResource.HasFile && txtfileTitle.Text != string.Empty && File_Id == 0 || FUResource.HasFile && txtfileTitle.Text != string.Empty && File_Id > 0)
                    {
                        bool saved = false;
                        // Makes up to six tries, each with a new randomId, stopping at the first
                        // SaveFile result above 0. A blocked extension stops the loop before it
                        // starts, so that row is reported with wrong.jpg.
                        for (int count = 0; count <= 5 && !saved && !IsBlockedExtension(FUResource.FileName); count++)
                        {
                            string fileName = Path.GetFileName(FUResource.FileName);
                            string fileExtension = Path.GetExtension(FUResource.FileName);
                            randomId = RandomString(12);
                            Int32.TryParse(Request.QueryString["courseid"].ToString(), out course_id);
                            directory = Server.MapPath(ConfigurationManager.AppSettings["UploadFolder"]);
                            // The folder uses the signed-in account's email, so files sit under
                            // the uploader's folder.
                            directory = directory + "/" + LoggedAccount.Email + "/courses/" + course_id;
                            if (!Directory.Exists(directory)) Directory.CreateDirectory(directory);
                            directory = directory + "/" + randomId + fileExtension;
                            int result = 0;
                            // Read before SaveFile gets the new randomId for the same File_Id,
                            // because the row is what locates the old file. GetAttachmentPath
                            // relies on VideoLessonBLObj being set at the top of this method.
                            string oldPath = File_Id > 0 ? GetAttachmentPath(File_Id) : string.Empty;
                            result = VideoLessonBLObj.SaveFile(File_Id, course_id, txtfileTitle.Text, randomId, fileName);

                            if (result > 0)
                            {
                                // The row is written first and the file saved only on success; the
                                // old file is deleted only after the new one is in place.
                                FUResource.SaveAs(directory);
                                if (oldPath != string.Empty && File.Exists(oldPath))
                                    File.Delete(oldPath);
                                ResourceCount++;
                                text = text + "<tr><td class='upload-video-result-classinfo'>Adjunto : </td><td class='upload-video-result-classtitle'>" + txtfileTitle.Text + "</td><td class='upload-video-result-status'><img src='/img/check.jpg' /></td></tr>";
                                saved = true;
                            }
                        }
                        // Failed rows still count toward ResourceCount so the failure appears in
                        // the report.
                        if (!saved)
                        {
                            ResourceCount++;
                            text = text + "<tr><td class='upload-video-result-classinfo'>Adjunto : </td><td class='upload-video-result-classtitle'>" + txtfileTitle.Text + "</td><td class='upload-video-result-status'><img src='/img/wrong.jpg' /></td></tr>";
                        }
                    }
                    else if (File_Id > 0 && !FUResource.HasFile)
                    {
                        // Title-only change for an existing attachment when no new file was
                        // chosen.
                        VideoLessonBLObj.SaveFileTitle(File_Id, txtfileTitle.Text);
                    }
                }
            }
            if (ResourceCount > 0)
                report = report + text;
        }

        /// <summary>
        /// Removes an attachment of this course: its file, then its row.
        /// </summary>
        protected void rptLessonResource_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            int courseid = 0;
            int File_Id = 0;
            Int32.TryParse(Request.QueryString["courseid"].ToString(), out courseid);
            if (e.CommandName == "removefile" && int.TryParse(e.CommandArgument.ToString(), out File_Id))
            {
                VideoLessonBLObj = new BLVideoLessons();
                DataSet ds = VideoLessonBLObj.GetAttachments(File_Id);
                // Acts only when the attachment's Course_Id matches the page's courseid. The file
                // goes first because RemoveFile finds it through the row that RemoveAttachments
                // deletes.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["Course_Id"].ToString() == courseid.ToString())
                {
                    RemoveFile(File_Id.ToString());
                    VideoLessonBLObj.RemoveAttachments(File_Id);
                }
            }
            // Rebinds in every case, whatever the command, so the list shows the current rows.
            BindDataAll(courseid);
        }

        /// <summary>
        /// Returns 1 when a file was deleted and 0 when there is no row, an empty Filename or no
        /// file on disk. The row itself is left untouched.
        /// </summary>
        public int RemoveFile(string Id)
        {
            string filename = string.Empty;
            string videoloc = string.Empty;
            string randomId = string.Empty;
            string FileName = string.Empty;
            string Email = string.Empty;

            int Resource_Id = 0;
            int Course_Id = 0;
            VideoLessonBLObj = new BLVideoLessons();
            Int32.TryParse(Id, out Resource_Id);
            DataSet ds = VideoLessonBLObj.GetAttachments(Resource_Id);
            if (ds.Tables[0].Rows.Count > 0)
            {
                filename = ds.Tables[0].Rows[0]["Filename"].ToString();
                randomId = ds.Tables[0].Rows[0]["RandomId"].ToString();
                Email = ds.Tables[0].Rows[0]["Email"].ToString();
                Int32.TryParse(ds.Tables[0].Rows[0]["Course_Id"].ToString(), out Course_Id);
                // FileName here holds the extension of the stored Filename, matching the
                // RandomId-based name given on upload.
                FileName = Path.GetExtension(filename);
                if (filename != "")
                {
                    videoloc = Server.MapPath("/Upload/" + Email + "/courses/" + Course_Id + "/" + randomId + FileName);
                    FileInfo ResourceInfo = new FileInfo(videoloc);
                    if (ResourceInfo.Exists)
                    {
                        ResourceInfo.Delete();
                        return 1;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Compared after IsBlockedExtension normalises the name, so entries are lower case and
        /// include the dot.
        /// </summary>
        private static readonly string[] _blockedExtensions = { ".aspx", ".asp", ".asa", ".ashx", ".asmx", ".axd", ".asax", ".ascx", ".master", ".cshtml", ".vbhtml", ".svc", ".soap", ".rem", ".shtml", ".shtm", ".stm", ".cer", ".cdx", ".idc", ".htr", ".php" };

        /// <summary>
        /// Trims spaces and trailing dots and lowercases, so "page.AsPx" and "page.aspx " both give
        /// ".aspx" and are blocked. Any colon in the extension is refused as well.
        /// </summary>
        private bool IsBlockedExtension(string name)
        {
            string ext = Path.GetExtension(name).Trim().TrimEnd('.', ' ').ToLowerInvariant();
            return ext.IndexOf(':') >= 0 || _blockedExtensions.Contains(ext);
        }

        /// <summary>
        /// Builds the same path as RemoveFile and returns empty when the row or its Filename is
        /// missing. Needs VideoLessonBLObj assigned first.
        /// </summary>
        private string GetAttachmentPath(int Id)
        {
            DataSet ds = VideoLessonBLObj.GetAttachments(Id);
            if (ds.Tables[0].Rows.Count == 0) return string.Empty;
            DataRow row = ds.Tables[0].Rows[0];
            string filename = row["Filename"].ToString();
            if (filename == "") return string.Empty;
            int courseId = 0;
            Int32.TryParse(row["Course_Id"].ToString(), out courseId);
            return Server.MapPath("/Upload/" + row["Email"].ToString() + "/courses/" + courseId + "/" + row["RandomId"].ToString() + Path.GetExtension(filename));
        }

        /// <summary>
        /// Pads the table to 12 rows. Blank rows get Ids counting down from -1, FileCount 0 and no
        /// CreatedDate, and divdatacount shows the final total.
        /// </summary>
        private DataTable GetLessonResourceTableData(DataTable TableOriginal)
        {
            int count = TableOriginal.Rows.Count;
            int tid = 0;
            int dataCount = 12;
            for (int rowindex = count; rowindex < dataCount; rowindex++)
            {
                tid--;
                DataRow row = TableOriginal.NewRow();
                row["Id"] = tid;
                row["Title"] = string.Empty;
                row["RandomId"] = string.Empty;
                row["FileName"] = string.Empty;
                row["CreatedDate"] = DBNull.Value;
                row["FileCount"] = 0;
                TableOriginal.Rows.Add(row);
            }
            divdatacount.InnerHtml = dataCount.ToString();
            return TableOriginal;
        }

        private DataTable GetLessonResourceTableData(DataTable TableOriginal, int DataCount)
        {
            int count = TableOriginal.Rows.Count;
            int tid = 0;
            // Callers pass DataCount equal to the rows already present, so exactly 12 blanks are
            // added.
            int dataCount = DataCount + 12;
            for (int rowindex = count; rowindex < dataCount; rowindex++)
            {
                tid--;
                DataRow row = TableOriginal.NewRow();
                row["Id"] = tid;
                row["Title"] = string.Empty;
                row["RandomId"] = string.Empty;
                row["FileName"] = string.Empty;
                row["CreatedDate"] = DBNull.Value;
                row["FileCount"] = 0;
                TableOriginal.Rows.Add(row);
            }
            divdatacount.InnerHtml = dataCount.ToString();
            return TableOriginal;
        }




        /// <summary>
        /// Status 0, 1 and 2 give the waiting, approved and rejected tags; other numbers, null and
        /// empty give "". currentIndex goes into the class name, for example approval-status-3, so
        /// each row's tag can be addressed separately.
        /// </summary>
        public string GetResourceApprovalTag(string _numericStatus, int currentIndex)
        {
            if (!string.IsNullOrEmpty(_numericStatus))
            {
                int status = Convert.ToInt32(_numericStatus);
                if (status == 0) return " <div class='approval-status-waiting approval-status-" + currentIndex + "'>A la espera de la aprobación</div>";
                if (status == 1) return " <div class='approval-status-approved  approval-status-" + currentIndex + "'>Aprobado por el administrador</div>";
                if (status == 2) return " <div class='approval-status-rejected  approval-status-" + currentIndex + "'>Aprobación rechazada por favor cargar otro video.</div>";
                return "";
            }
            return string.Empty;
        }
        #endregion [Methods]

        #region [Properties]

        /// <summary>
        /// Falls back to a fresh LoggedUserAccount when the session holds none, so Email can be
        /// read without a null check.
        /// </summary>
        private ZennoRio.classes.LoggedUserAccount LoggedAccount
        {
            get
            {
                if (Session["LoggedUserAccount"] != null)
                {
                    return (ZennoRio.classes.LoggedUserAccount)Session["LoggedUserAccount"];
                }
                else
                    return new ZennoRio.classes.LoggedUserAccount();
            }
            set
            {
                Session["LoggedUserAccount"] = value;
            }
        }

        #endregion [Properties]
        #region [RandomStringGenerator]

        /// <summary>
        /// RandomString makes 12 picks from these 36 upper-case letters and digits; _rng belongs to
        /// the control instance.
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
        #endregion [RandomStringGenerator]
    }
}
