/*
 * Lists the courses the logged-in user teaches and lets courses without approved videos be
 * deleted. For each bound course, the page looks up its approved videos. With some, its links lead
 * to the course dashboard; with none, they lead to the application page and the delete item
 * appears. The delete command first sends a DELETE for every lesson video to the configured video
 * service, retrying failed calls, then deletes the course through BLCourse and rebinds the list.
 * Rejected courses get a status note.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BLWelbefen.classes;
using ZennoRio.classes;
using System.Web.Script.Serialization;
using System.IO;
using System.Net;
using System.Data;
using System.Text.RegularExpressions;

namespace TaldaNex.dashboard
{
    public partial class teaching : System.Web.UI.Page
    {
        BLCourse CourseBLObj = null;
        PLVideoLesson VideoLessonPLObj = null;
        BLVideoLessons VideoLessonBLObj = null;
        /// <summary>
        /// Counts video deletions in this request whose response deserialized to a non-null
        /// MediaInfo.
        /// </summary>
        int filedeletedCount = 0;

        /// <summary>
        /// Same guard and first-request binding as the taking page; postback commands rebind in
        /// rptMyTeachingCourses_ItemCommand.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "Cursos Que Estoy Enseñando - Welbefen";
            if (IsPageValidRequest())
            {
                if (!IsPostBack)
                {
                    HtmlGenericControl button = (HtmlGenericControl)Master.FindControl("editdiv");
                    button.Visible = true;
                    BindTeachingCourses();
                }
            }
        }

        private void BindTeachingCourses()
        {
            CourseBLObj = new BLCourse();
            DataSet dsSubscribedCourses = CourseBLObj.GetMyTeachings(LoggedAccount.User_Id);
            if (dsSubscribedCourses.Tables[0].Rows.Count > 0)
            {
                divTeachingCourses.Style.Add("display", "none");
                rptMyTeachingCourses.DataSource = dsSubscribedCourses.Tables[0].DefaultView;
                rptMyTeachingCourses.DataBind();
            }
            else
            {
                // The empty table is still bound, so after the last course is deleted the repeater
                // drops the items restored from the previous request.
                rptMyTeachingCourses.DataSource =dsSubscribedCourses.Tables[0].DefaultView;
                rptMyTeachingCourses.DataBind();
                divTeachingCourses.Style.Add("display", "block");
                divTeachingCourses.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;width:570px;'>Aún no ha creado ningún curso.</div>";
            }
        }

        /// <summary>
        /// Runs once per course row and makes one GetApprovedVideosList call per row.
        /// </summary>
        protected void rptMyTeachingCourses_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                DataRowView drv = e.Item.DataItem as DataRowView;
                int courseid = Convert.ToInt32(drv.Row["Course_Id"].ToString());

                BLVideoLessons blVideo = new BLVideoLessons();
                Label courseStatusInfo = e.Item.FindControl("Course_StatusInfo") as Label;
                LinkButton lnk_btncourse = e.Item.FindControl("lnk_btncourse") as LinkButton;
                LinkButton lnkcoursetitle = e.Item.FindControl("lnkcoursetitle") as LinkButton;
                HtmlGenericControl liDelete = e.Item.FindControl("liDelete") as HtmlGenericControl;
                DataSet ds = blVideo.GetApprovedVideosList(courseid);

                string CategoryName = drv.Row["CategoryName"].ToString();
                string Coursetitle=drv.Row["Title"].ToString();
                // Slug of the course title. For example, "Pan Casero" with id 7 in category
                // "Cocina" leads to /dashboard/Cocina/pan-casero/7; the category is used as
                // stored, not slugged.
                string Courseurl = RebuildUrl(Coursetitle,300);
                string CourseTeachername=drv.Row["FirstName"].ToString() + drv.Row["LastName"].ToString();
                string CourseApprovalStatus = drv.Row["ApprovalStatus"].ToString();
                // Delete stays hidden unless the course has no approved videos. A null dataset
                // leaves both links with their markup values and delete hidden.
                liDelete.Visible = false;
                if (ds != null)
                {

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        lnk_btncourse.Text = "Ver Curso";
                        lnk_btncourse.Attributes["href"] = "/dashboard/" + CategoryName + "/" + Courseurl + "/" + courseid;
                        lnkcoursetitle.Attributes["href"] = "/dashboard/" + CategoryName + "/" + Courseurl + "/" + courseid;
                    }
                    else
                    {
                        lnk_btncourse.Text = "Ver aplicación";
                        lnkcoursetitle.Attributes["href"] = "/cursos/applications/" + courseid;
                        lnk_btncourse.Attributes["href"] = "/cursos/applications/" + courseid;
                        liDelete.Visible = true;
                    }
                }
                if (CourseApprovalStatus != null)
                {
                    // ApprovalStatus "2" adds the rejection note in orange; other values leave the
                    // label untouched.
                    if (CourseApprovalStatus == "2")
                    {
                        courseStatusInfo.Text = "El Curso ha sido rechazada. ";
                        courseStatusInfo.Style.Add("color", "#EE7C4A");
                    }
                }
            }
        }

        /// <summary>
        /// CommandName is compared in lowercase, so "Delete_Event" also matches. CommandArgument
        /// must be the numeric course id, or int.Parse throws.
        /// </summary>
        protected void rptMyTeachingCourses_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                if (e.CommandName.ToLower() == "delete_event")
                {
                    DeleteCourse(int.Parse(e.CommandArgument.ToString()));
                    // Rebinds even when DeleteCourse deleted no rows, so the list reflects the
                    // database after every delete command.
                    BindTeachingCourses();
                }
            }
        }

        /// <summary>
        /// Same mapping as the taking page; unknown categories fall back to "Rmaleta".
        /// </summary>
        public string GetCategoryLogo(string categoryname)
        {
            string sCategoryLogo = categoryname;
            switch (sCategoryLogo)
            {
                case "Música":
                    return "Raudifono";
                case "Fotografía":
                    return "Rcamara";
                case "Cocina":
                    return "Rolla";
                case "Negocios":
                    return "Rmaleta";
                default:
                    return "Rmaleta";
            }
        }

        /// <summary>
        /// Same slug rules as the other pages; here it is applied to the course title with a limit
        /// of 300.
        /// </summary>
        public string RebuildUrl(string title, int maxLength)
        {
            // Split on [ ] + - % ' .
            // e.g. " this's" + "% sale" = "this-s-sale"
            //      "this is" = "this-is" because "-" is added even if maxlength is hit.
            //      " x " = "x" because "-" is not added after last word.
            Match m = Regex.Match(title.ToLower(), @"[\w]+");
            StringBuilder sb = new StringBuilder("");
            bool maxLengthHit = false;
            while (m.Success && !maxLengthHit)
            {
                if (sb.Length + m.Value.Length <= maxLength)
                {
                    sb.Append(m.Value + "-");
                }
                else
                {
                    maxLengthHit = true;
                    // Handle a single word longer than maxLength
                    if (sb.Length == 0)
                        sb.Append(m.Value.Substring(0, maxLength));
                }
                m = m.NextMatch();
            }
            // Remove trailing '-'
            if (sb.Length > 0 && sb[sb.Length - 1] == '-')
                sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }

        private bool IsPageValidRequest()
        {
            if (LoggedAccount.User_Id > 0)
                return true;
            else
            {                
                // The redirect ends the response, so Page_Load never sees the false return.
                Response.Redirect("/login", true);
                return false;
            }

        }

        private LoggedUserAccount LoggedAccount
        {
            get
            {
                if (Session["LoggedUserAccount"] != null)
                {
                    return (LoggedUserAccount)Session["LoggedUserAccount"];
                }
                else
                    return new LoggedUserAccount();
            }
            set
            {
                Session["LoggedUserAccount"] = value;
            }
        }

        /// <summary>
        /// Removes every lesson video from the remote service before the database delete; the
        /// outcome of the remote calls never stops the course deletion.
        /// </summary>
        private void DeleteCourse(int Course_Id)
        {
            CourseBLObj = new BLCourse();
            DataSet dsVideos = CourseBLObj.GetVideosLessons(Course_Id);
            string account_id = string.Empty;
            string projectId = string.Empty;
            string uploadBackupPath = string.Empty;
            string file_ext = string.Empty;
            if (dsVideos.Tables.Count > 0)
            {
                foreach (DataRow drvideo in dsVideos.Tables[0].Rows)
                {
                    // Sends one DELETE per lesson row, identified by its hashed_Id. The contact_id
                    // and name fields are filled from the still-empty projectId and file_ext
                    // locals.
                    POSTHttpWebRequestDeleteMediaFile("YOUR_WISTIA_API_PASSWORD", "YOUR_WISTIA_PROJECT_ID", projectId, file_ext, drvideo["hashed_Id"].ToString());
                }
                // A positive row count from BLCourse.DeleteCourse triggers a rebind; zero leaves
                // the list for the caller's rebind.
                if (CourseBLObj.DeleteCourse(Course_Id) > 0)
                {
                    BindTeachingCourses();
                }
            }
            else
            {
                // When no video table comes back, the course row is deleted directly.
                if (CourseBLObj.DeleteCourse(Course_Id) > 0)
                {
                    BindTeachingCourses();
                }
            }
        }

        /// <summary>
        /// Builds a multipart/form-data body once and sends it with an HTTP DELETE to
        /// {VideoServiceUrl}/v1/medias/{hashedId}.json.
        /// </summary>
        private void POSTHttpWebRequestDeleteMediaFile(string apiPassword, string projectId, string contactId, string name, string hashedId)
        {
            // The boundary is a run of dashes plus the current tick count in hex, so it differs on
            // each call.
            string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append("--" + boundary + "\r\n");
            sb.Append("Content-Disposition: form-data; name=\"api_password\"\r\n\r\n");
            sb.Append(apiPassword);

            sb.Append("\r\n--" + boundary + "\r\n");
            sb.Append("Content-Disposition: form-data; name=\"project_id\"\r\n\r\n");
            sb.Append(projectId);

            sb.Append("\r\n--" + boundary + "\r\n");
            sb.Append("Content-Disposition: form-data; name=\"contact_id\"\r\n\r\n");
            sb.Append(contactId);

            sb.Append("\r\n--" + boundary + "\r\n");
            sb.Append("Content-Disposition: form-data; name=\"name\"\r\n\r\n");
            sb.Append(name);

            sb.Append("\r\n--" + boundary + "\r\n");
            // The file part has an empty filename and no content; only its headers are written
            // before the closing boundary.
            sb.AppendFormat("Content-Disposition: form-data; name=\"file\"; filename=\"{0}\"\r\nContent-Type: application/octet-stream\r\n\r\n", "");
            byte[] data = null;
            using (MemoryStream ms = new MemoryStream())
            {
                byte[] formItemBytes = System.Text.Encoding.UTF8.GetBytes(sb.ToString());
                ms.Write(formItemBytes, 0, formItemBytes.Length);

                // The closing delimiter is the boundary followed by "--", as multipart/form-data
                // requires.
                formItemBytes = System.Text.Encoding.UTF8.GetBytes("\r\n--" + boundary + "--");
                ms.Write(formItemBytes, 0, formItemBytes.Length);

                data = ms.ToArray();
            }
            HttpWebResponse resp = null;
            int tries = 0;
            // tries runs from 0 through 5, allowing at most six attempts. Any exception, including
            // an error status thrown by GetResponse, counts as a failure, and the request is built
            // again from scratch.
            while (tries <= 5)
            {
                try
                {
                    // Turning off Expect: 100-continue (process-wide through ServicePointManager,
                    // and on this request) sends the body at once instead of waiting for an
                    // interim server reply.
                    ServicePointManager.Expect100Continue = false;
                    HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(System.Configuration.ConfigurationManager.AppSettings["VideoServiceUrl"] + "/v1/medias/" + hashedId + ".json");
                    request.Method = "DELETE";
                    request.Expect = string.Empty;
                    // Headers are cleared before ContentType and ContentLength are set, so only
                    // those and the framework's own headers are sent.
                    request.Headers.Clear();
                    request.ContentType = "multipart/form-data; boundary=" + boundary;
                    request.ContentLength = data.Length;
                    Stream requestStream = request.GetRequestStream();
                    requestStream.Write(data, 0, data.Length);
                    requestStream.Flush();
                    requestStream.Close();
                    resp = (HttpWebResponse)request.GetResponse();
                    break;
                }
                catch
                {
                    tries++;
                    
                }
            }
            // When all six attempts fail, resp stays null and the method returns without telling
            // DeleteCourse.
            if (resp != null)
            {
                using (StreamReader sr = new StreamReader(resp.GetResponseStream()))
                {
                    string result = sr.ReadToEnd();
                    JavaScriptSerializer json = new JavaScriptSerializer();
                    // A response body that deserializes to a non-null MediaInfo counts as a
                    // successful delete.
                    MediaInfo MediaObj = json.Deserialize<MediaInfo>(result);
                    VideoLessonBLObj = new BLVideoLessons();
                    VideoLessonPLObj = new PLVideoLesson();
                    if (MediaObj != null)
                    {
                        filedeletedCount++;
                    }
                }
            }
        }
    }
}
