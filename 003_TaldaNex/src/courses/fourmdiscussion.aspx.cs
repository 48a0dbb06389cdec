/*
 * Shows a signed-in user the discussion topics of one course and lets them post a new topic. On
 * first load the course id comes from the query string and is kept, together with the user id, in
 * hidden fields. btn_newdiscussion_Click relies on those fields because page fields start fresh on
 * every postback. BindDiscussionTopics fills the header links, reads the course title and classes
 * link from the coursedtls session string through getcoursedtls, and loads a two-table DataSet.
 * The first table holds the topics, reshaped for display; the second holds the course owner's
 * profile.
 */
#region References...
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using BLWelbefen;
using ZennoRio;
using ZennoRio.classes;
using BLWelbefen.classes;
#endregion
namespace TaldaNex.courses
{
    /// <summary>
    /// This class contains methods to display 
    /// fourm discussion topics.
    /// </summary>
    public partial class fourmdiscussion : System.Web.UI.Page
    {
        #region Global Declarations
        /// <summary>
        /// Created inside each method that needs it. The page object is new on every request, so
        /// none of these fields carries a value between postbacks.
        /// </summary>
        BLCommnuity CommunityBLObj = null;
        /// <summary>
        /// Topics are always requested six at a time, starting from page 1.
        /// </summary>
        int pageSize = 6;
        int pageIndex = 1;
        /// <summary>
        /// Set from the query string on first load and from hfcourseid on postback.
        /// </summary>
        int course_id = 0;
        int current_User_Id = 0;
        #endregion
        /// <summary>
        /// Page_Load event occurs as the server control is loaded into the Page object.
        /// This is the first event in the page life cycle that is common to all controls.
        /// Here we bind discussion topics and course details of our choice.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirects to /login and ends the response when no user is in session.
            if (IsPageValidRequest())
            {
                if (!IsPostBack)
                {
                    // Without a courseid nothing is bound and the hidden fields stay empty, so a
                    // later new-topic post would read course 0.
                    if (Request.QueryString["courseid"] != null)
                    {
                        //collecting from Course id from querystring
                        int.TryParse(Request.QueryString["courseid"], out course_id);
                        // The course and user ids are kept in hidden fields so
                        // btn_newdiscussion_Click can recover them on postback.
                        hfcourseid.Value = course_id.ToString();
                        hfuserid.Value = LoggedAccount.User_Id.ToString();
                        //Calling method with course id to bind discussion topics
                        BindDiscussionTopics(course_id, pageSize, pageIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Here we bind discussion topics by calling BLCommunity 
        /// and a stored procedure which gives data accordingly.
        /// In this event,we bind a Repeater control for discussion topics.
        /// </summary>
        /// <param name="course_id"></param>
        /// <param name="pagesize"></param>
        /// <param name="pageindex"></param>
        private void BindDiscussionTopics(int course_id, int pagesize, int pageindex)
        {
            //Create Object for BL Class
            CommunityBLObj = new BLCommnuity();
            //collection current User Id
            current_User_Id = LoggedAccount.User_Id;
            // The classmates link points to the community page for this course.
            classmates.HRef = "/community/" + course_id.ToString();
            //setting requested url
            comnuidad.HRef = Request.RawUrl;
            // Fills the course title and classes link from session before the topics are loaded.
            getcoursedtls();
            //Calling Bl Class with course_id and for pagingIndex
            DataSet dsDiscussionTopics = CommunityBLObj.GetDiscussionTopics(course_id,pagesize,pageindex);
            // The DataSet is expected to hold two tables. When the second has a row, its Email,
            // Profilephoto, UserName and User_Id fill the owner block. The photo path is /Upload/
            // followed by the owner's e-mail and the profileimages folder, and hfreceiverid
            // receives the owner id.
            if (dsDiscussionTopics.Tables[0].Rows.Count > 0)
            {
                div_dicussiontopicsnone.Style.Add("display", "none");
                div_dicussiontopics.Style.Add("display", "block");
                rpt_dicussiontopics.DataSource = null;
                //if dataset not empty or contains datatable rows
                if (dsDiscussionTopics.Tables[0].Rows.Count > 0)
                {
                    //Add one column Named 'TopicUrl' with '#' symbol.
                    dsDiscussionTopics.Tables[0].Columns.Add(new DataColumn("topicurl"));
                    dsDiscussionTopics.Tables[0].Columns.Add(new DataColumn("date"));
                    for (int i = 0; i <= dsDiscussionTopics.Tables[0].Rows.Count - 1; i++)
                    {
                        dsDiscussionTopics.Tables[0].Rows[i]["topicurl"] = "#";
                        // CreatedDate is overwritten with a short display string below, so its
                        // value is first saved in thistopicdate.
                        DateTime thistopicdate = Convert.ToDateTime(dsDiscussionTopics.Tables[0].Rows[i]["CreatedDate"]);
                        dsDiscussionTopics.Tables[0].Rows[i]["CreatedDate"] = thistopicdate.ToString("dd MMM,yyyy");
                        // Day 5 and month 12 give "5 de diciembre, " followed by the four-digit
                        // year; MonthArray supplies the month name.
                        dsDiscussionTopics.Tables[0].Rows[i]["date"] = thistopicdate.Day + " de " + MonthArray(thistopicdate.Month) + ", " + thistopicdate.Year;
                        // A null or empty comment count is shown as 0.
                        if (string.IsNullOrEmpty(dsDiscussionTopics.Tables[0].Rows[i]["comments"].ToString()))
                            dsDiscussionTopics.Tables[0].Rows[i]["comments"] = "0";
                    }
                }
                //bind Dynamic Control with dataset
                rpt_dicussiontopics.DataSource = dsDiscussionTopics.Tables[0].DefaultView;
                rpt_dicussiontopics.DataBind();
            }
            else
            {
                // With no topics the repeater is not rebound, and the fixed message is shown
                // instead.
                rpt_dicussiontopics.DataSource = dsDiscussionTopics.Tables[0].DefaultView;
                div_dicussiontopics.Style.Add("display", "none");
                div_dicussiontopicsnone.Style.Add("display", "block");
                div_dicussiontopicsnone.InnerHtml = "<div style='text-align:center;height:110px;line-height:110px;'>Usted no se ha inscrito en las clases todavía.</div>";
            }
            //second method
            if (dsDiscussionTopics.Tables[1].Rows.Count > 0)
            {
                //email
                string Email = dsDiscussionTopics.Tables[1].Rows[0]["Email"].ToString();
                //profile image
                string Profilephoto = dsDiscussionTopics.Tables[1].Rows[0]["Profilephoto"].ToString();
                //username
                string Username = dsDiscussionTopics.Tables[1].Rows[0]["UserName"].ToString();
                //bind email and profile image
                userImage.Src = "/Upload/" + Email + "/profileimages/" + Profilephoto;
                //bind username
                username.InnerText = Username.ToString();
                //bind user id
                course_owner_userid.InnerText = dsDiscussionTopics.Tables[1].Rows[0]["User_Id"].ToString();
                // bind by user
                user.InnerText = "por " + Username.ToString();
                //collect into hidden field
                hfreceiverid.Value = course_owner_userid.InnerText;
            }
        }
        /// <summary>
        /// This method is to display course  details by splitting with pipe(|) and setting to controlls.
        /// </summary>
        public void getcoursedtls()
        {

            // coursedtls is a pipe-separated string read as id, classroom name and course name;
            // with fewer than three parts the indexing throws. For example, "42|Grupo A|Curso X"
            // gives /cursos/curso-x/grupo-a/42/clases.
            if (Session["coursedtls"] != null)
            {
               //collecting session data
                string[] strcoursedetails = Session["coursedtls"].ToString().Split('|');
                //splitting traindata(class room name)
                string trainingdata = strcoursedetails[1].ToString();
                //course title
                coursetitle.InnerText = trainingdata;
                //Splitting  coursedtl(course name)
                string coursedtl = strcoursedetails[2].ToString();
                //Course id
                string courseid = strcoursedetails[0].ToString();
                //While redirecting setting url
                clasespage.HRef = "/cursos/" + RebuildUrl(coursedtl, 300) + "/" + RebuildUrl(trainingdata, 300) + "/" + courseid + "/clases";
            }
        }
      /// <summary>
      /// object to manage loggegd user house.
      /// 
      /// </summary>
        private LoggedUserAccount LoggedAccount
        {
            // Never returns null. With no session entry, a new LoggedUserAccount is returned.
            get
            {
                //Getting Value
                if (Session["LoggedUserAccount"] != null)
                {
                    return (LoggedUserAccount)Session["LoggedUserAccount"];
                }
                else
                    return new LoggedUserAccount();
            }
            // Writes under the same key that the getter and the signup page use.
            set
            {
                //Setting Value
                Session["LoggedUserAccount"] = value;
            }
        }
        /// <summary>
        /// Method to check user ,for valid request
        /// </summary>
        /// <returns></returns>
        private bool IsPageValidRequest()
        {
            //Check if the current user is logged in or not            
            if (LoggedAccount.User_Id > 0)
            {
                //logged in...allow the user to access...no redirect required.
                return true;
            }
            else
            {
                // Ends the response, so Page_Load binds nothing for anonymous visitors.
                Response.Redirect("/login", true);
                return false;
            }
        }
        /// <summary>
        /// Error rewrite methods.
        /// </summary>
        /// <param name="title"></param>
        /// <param name="maxLength"></param>
        /// <returns></returns>
        public string RebuildUrl(string title, int maxLength)
        {
            //lowercase the whole string and, using regex, run a match
            //that will allow us to check for words
            Match m = Regex.Match(title.ToLower(), @"[\w]+");
            // Works like the slug builder on the admin page; "Grupo A" with maxLength 300 gives
            // grupo-a.
            StringBuilder sb = new StringBuilder("");
            bool isClipped = false;
            //loop through our matches, adding each to our string builder, ensuring we
            //only add up to maxLength chars
            while (m.Success && (!isClipped))
            {
                if ((sb.Length + (m.Value.Length)) <= maxLength)
                {
                    sb.Append(m.Value + "-");
                }
                else
                {
                    isClipped = true;
                    //if we fail at the first word (i.e. not able to append anything to sb)
                    //in the string, just add the maximum number of chars from the first word
                    if (sb.Length == 0) sb.Append(m.Value.Substring(0, maxLength));
                }
                m = m.NextMatch();
            }
            //quick compatibility check, do we end in a "-"? in that case, remove it
            if (sb.Length > 0 && sb[sb.Length - 1] == '-') sb.Remove(sb.Length - 1, 1);
            //return our converted url
            return sb.ToString();
        }
        /// <summary>
        /// To Save discussion that is create with new topic with description.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btn_newdiscussion_Click(object sender, EventArgs e)
        {
            current_User_Id = LoggedAccount.User_Id;
            // The course id comes back from the hidden field set on first load, and is 0 if that
            // field was never set.
            int.TryParse(hfcourseid.Value, out course_id);
            string topic = txt_topic.Text;
            string description = txt_discription.Text;
            //Create Object for BL Class
            CommunityBLObj = new BLCommnuity();
            int result = 0;
            // The topic and description are passed as typed, without trimming.
            result = CommunityBLObj.savediscussion(current_User_Id, course_id, topic, description);
             // Only a positive result reloads page 1 of the topics; otherwise the list is left as
             // it was.
             if (result > 0)
            BindDiscussionTopics(course_id, pageSize, pageIndex);
        }
        /// <summary>
        /// Month Array to give date AS  '5 De Diciembre'
        /// </summary>
        /// <param name="month"></param>
        /// <returns></returns>
        public string MonthArray(int month)
        {
            // Maps 1 to 12 to lowercase Spanish month names; any other value gives an empty
            // string.
            switch (month)
            {
                case 1:
                    return "enero";
                case 2:
                    return "febrero";
                case 3:
                    return "marzo";
                case 4:
                    return "abril";
                case 5:
                    return "mayo";
                case 6:
                    return "junio";
                case 7:
                    return "julio";
                case 8:
                    return "agosto";
                case 9:
                    return "septiembre";
                case 10:
                    return "octubre";
                case 11:
                    return "noviembre";
                case 12:
                    return "diciembre";
                default:
                    return "";
            }
        }

    }
}
