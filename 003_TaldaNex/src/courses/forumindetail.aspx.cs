/*
 * Renders one forum discussion for a logged-in user: the topic, its comments and the course
 * owner's card, plus links back to the course's community pages. Page_Load first sends anonymous
 * visitors to /login. Then, on the first load with a discussionid, it binds everything from one
 * DataSet returned by GetDiscussionDetailAndComment. That DataSet is read as three tables in fixed
 * order: topic details, comments, then course owner. The course title and classes link come
 * separately from a pipe-delimited string in Session["coursedtls"], and RebuildUrl turns names
 * into URL segments.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using System.Linq;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ZennoRio.classes;
using BLWelbefen.classes;


namespace TaldaNex.courses
{
    /// <summary>
    /// Discussion in detail view page
    /// Contains discussion topic description
    /// and comments on topic
    /// </summary>
    public partial class forumindetail : System.Web.UI.Page
    {
        #region Declaring Variable
        /// <summary>
        /// Created per request inside BindDiscussionDetailAndComments.
        /// </summary>
        private BLCommnuity CommunityBLObj = null;
        /// <summary>
        /// Stays 0 when discussionid is not an integer, and that 0 is then sent to the query and to
        /// the topic_id attribute.
        /// </summary>
        int discussionTopicId = 0;
        /// <summary>
        /// Declared here rather than in the designer part; the page binds each field to the markup
        /// element with the same id.
        /// </summary>
        protected TextBox txt_topic;
        protected TextBox txt_discription;        
        protected Button btn_newdiscussion;
        protected TextBox msgbox;
        protected System.Web.UI.HtmlControls.HtmlGenericControl coursetitle;
        protected System.Web.UI.HtmlControls.HtmlGenericControl user;
        protected System.Web.UI.HtmlControls.HtmlGenericControl star_rating;

        protected HtmlAnchor clasespage;
        protected HtmlAnchor comnuidad;
        
        protected HtmlImage userImage;
        protected HtmlGenericControl username;
        protected HtmlGenericControl course_owner_userid;
        protected HtmlAnchor classmates;
        protected HtmlAnchor forumdiscussion;
        #endregion

        #region Page Defined Method
        /// <summary>
        /// Page_Load event for page request.
        /// Call the function which intialize this.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            
            // Login is checked on every request, postbacks included, before anything else runs.
            if (IsPageValidRequest())
            {
                
                if (!IsPostBack)
                {
                    
                    // Without discussionid the page renders with only the markup defaults.
                    if (Request.QueryString["discussionid"] != null)
                    {
                        BindDiscussionDetailAndComments();
                    }
                }
            }
        }
        #endregion
        
          #region Private Method

        /// <summary>
        /// Bind discussion topic details like topic description
        /// comments for particular discussion topic.
        /// </summary>
        private void BindDiscussionDetailAndComments()
        {
            // Builds a reply-box template holding the logged-in user's picture, a text input and
            // an Enviar button wired to the client function addcomment.
            divDummyResponse.InnerHtml = "<div class=\"ia_responder\"><img src=\"/Upload/" + LoggedAccount.Email + "/profileimages/" + LoggedAccount.ProfileImage + "\"  alt=\"\" /><input type=\"text\" placeholder=\"Deja una respuesta\"  class=\"comment-response-text\"/><div class=\"new_bt green_b\" style=\"vertical-align: middle;margin-top: 8px;position:relative;\"><span class=\"add_comment_response\" onclick=\"addcomment(this);\" style=\"padding:5px;position:relative;cursor:pointer;\">Enviar</span></div></div>";
            int.TryParse(Request.QueryString["discussionid"], out discussionTopicId);
            CommunityBLObj = new BLCommnuity();
            DataSet dsDiscussionDetailAndComments = CommunityBLObj.GetDiscussionDetailAndComment(discussionTopicId);
            // The topic id goes onto the add-comment element as a topic_id attribute, even when no
            // topic row comes back.
            btnAddComment.Attributes.Add("topic_id", discussionTopicId.ToString());
            // Binding discussion topic description.
            if (dsDiscussionDetailAndComments.Tables[0].Rows.Count > 0)
            {
                DateTime dtpublishdate;
                dtpublishdate = new DateTime();
                // If CreatedDate does not parse, dtpublishdate keeps the default DateTime, which
                // is day 1 of month 1 of year 1.
                DateTime.TryParse(dsDiscussionDetailAndComments.Tables[0].Rows[0]["CreatedDate"].ToString(), out dtpublishdate);
                classmates.HRef = "/community/" + dsDiscussionDetailAndComments.Tables[0].Rows[0]["course_id"].ToString();
                // Sets the course title and classes link from session, independently of this row.
                getcoursedtls();
                comnuidad.HRef = "/community/" + dsDiscussionDetailAndComments.Tables[0].Rows[0]["course_id"].ToString();
                forumdiscussion.HRef = "/fourmdiscussion/" + dsDiscussionDetailAndComments.Tables[0].Rows[0]["course_id"].ToString();
                // Profile pictures are always addressed as /Upload/{email}/profileimages/{file},
                // for the topic owner here and for the logged-in user just below.
                imgDiscussionTopicOwnerProfile.Src = "/Upload/" + dsDiscussionDetailAndComments.Tables[0].Rows[0]["Email"].ToString() + "/profileimages/" + dsDiscussionDetailAndComments.Tables[0].Rows[0]["ProfilePhoto"].ToString();
                imglLoggedProfile_Discussion.Src = "/Upload/" + LoggedAccount.Email + "/profileimages/" + LoggedAccount.ProfileImage;
                txtDiscussionTopicTitle.InnerText = dsDiscussionDetailAndComments.Tables[0].Rows[0]["Title"].ToString();
                txtDiscussionTopicDescription.InnerText = dsDiscussionDetailAndComments.Tables[0].Rows[0]["Description"].ToString();
                lblDiscussionTopicCommentsCount.InnerHtml = dsDiscussionDetailAndComments.Tables[0].Rows[0]["CommentsCount"].ToString() + " Comentarios";
                lblDiscussionTopicOwnerProfileName.InnerText = dsDiscussionDetailAndComments.Tables[0].Rows[0]["FirstName"].ToString() + " " + dsDiscussionDetailAndComments.Tables[0].Rows[0]["LastName"].ToString();
                // A CreatedDate with day 5 and month 3 renders as "Publicado el 5 de marzo, "
                // followed by the year.
                lblDiscussionTopicPublishedDate.InnerHtml = "Publicado el " + dtpublishdate.Day + " de " + MonthArray(dtpublishdate.Month) + ", " + dtpublishdate.Year;
                // Reads Course_Id where the lines above read course_id. DataTable column lookup by
                // name falls back to a case-insensitive match, so both reach the same column.
                btnBackToCommunityList.HRef = "/fourmdiscussion/" + dsDiscussionDetailAndComments.Tables[0].Rows[0]["Course_Id"].ToString();
            }

            // Binding course discussion topic's comments.
            if (dsDiscussionDetailAndComments.Tables[1].Rows.Count > 0)
            {
                // Comments bind through the table's DefaultView; with no rows the repeater is left
                // unbound.
                rptDiscussionComments.DataSource = dsDiscussionDetailAndComments.Tables[1].DefaultView;
                rptDiscussionComments.DataBind();
            }
            // Table 2 holds the course owner. Their User_Id is copied into the hidden field
            // hfreceiverid so it posts back with the form.
            if (dsDiscussionDetailAndComments.Tables[2].Rows.Count > 0)
            {
                string emailid = dsDiscussionDetailAndComments.Tables[2].Rows[0]["Email"].ToString();
                string strprofileimage = dsDiscussionDetailAndComments.Tables[2].Rows[0]["Profilephoto"].ToString();
                string createdby = dsDiscussionDetailAndComments.Tables[2].Rows[0]["UserName"].ToString();
                userImage.Src = "/Upload/" + emailid + "/profileimages/" + strprofileimage;
                username.InnerText = createdby.ToString();
                course_owner_userid.InnerText = dsDiscussionDetailAndComments.Tables[2].Rows[0]["User_Id"].ToString();
                user.InnerText = "por " + createdby.ToString();
                hfreceiverid.Value = course_owner_userid.InnerText;
            }
        }
        #endregion

        /// <summary>
        /// GetCourseDetails from session is not null
        /// get courseid and course name from coursedetails
        /// </summary>

        
        public void getcoursedtls()
        {
            // The session string is split as id|name|professor. For "7|Intro Course|Main Teacher"
            // the link becomes /cursos/main-teacher/intro-course/7/clases. Fewer than three parts
            // makes the indexing throw.
            if (Session["coursedtls"] != null)
            {
                string[] firstsplit = Session["coursedtls"].ToString().Split('|');
                string coursename = firstsplit[1].ToString();

                coursetitle.InnerText = coursename;
                string professorname = firstsplit[2].ToString();
                string courseid = firstsplit[0].ToString();

                clasespage.HRef = "/cursos/" + RebuildUrl(professorname, 300) + "/" + RebuildUrl(coursename, 300) + "/" + courseid + "/clases";
            }
        }

        #region Rebuild URL method
        /// <summary>
        /// Rebuild course title 
        /// replacing special characters with empty string
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public string RebuildUrl(string title, int maxLength)
        {
            // \w matches letters of any script, digits and underscore, so accented letters survive
            // while spaces and punctuation split words. "Hola, Mundo!" gives "hola-mundo". A null
            // title throws at ToLower.
            Match match = Regex.Match(title.ToLower(), @"[\w]+");

            StringBuilder target = new StringBuilder("");
            bool reachedMaxLength = false;
            while (match.Success && !reachedMaxLength)
            {
                // The test leaves out the dash about to be added, so once the final dash is
                // trimmed the result never exceeds maxLength. With maxLength 10 and "abcd efgh
                // ijk": "abcd-" (5), then 5+4 fits giving "abcd-efgh-" (10), then 10+3 does not,
                // so the result is "abcd-efgh".
                if (target.Length + match.Value.Length <= maxLength)
                {
                    target.Append(match.Value + "-");
                }
                else
                {
                    reachedMaxLength = true;
                    // If target is empty and the first word is longer than the maximum length,
                    // Cuts the first word
                    if (target.Length == 0)
                        target.Append(match.Value.Substring(0, maxLength));
                }
                match = match.NextMatch();
            }
            // If the last character is a '-', remove it
            if (target.Length > 0 && target[target.Length - 1] == '-')
                target.Remove(target.Length - 1, 1);

            return target.ToString();
        }
        #endregion
        #region PL property
        /// <summary>
        /// Never returns null; with no account in session it hands back a new LoggedUserAccount
        /// that is not stored.
        /// </summary>
        private LoggedUserAccount LoggedAccount
        {
            get
            {
                if (Session["LoggedUserAccount"] != null)
                {
                    return (LoggedUserAccount)Session["LoggedUserAccount"];
                }
                return new LoggedUserAccount();
            }
            set
            {
                Session["LoggedUserAccount"] = value;
            }
        }
        #endregion
        #region Check Valid user
        /// <summary>
        /// Check logged valid user 
        /// otherwise redirect to home page
        /// </summary>
        /// <returns></returns>
        private bool IsPageValidRequest()
        {
            // Any User_Id above zero counts as logged in.
            if (LoggedAccount.User_Id > 0)
            {
                return true;
            }
            else
            {
                // Passing true ends the current request after the redirect, so Page_Load's binding
                // does not run for anonymous visitors.
                Response.Redirect("/login", true);
                return false;
            }
        }
        #endregion
        #region MonthArray
        /// <summary>
        /// Maps 1 to 12 to lower-case Spanish month names; any other value returns an empty string.
        /// </summary>
        public string MonthArray(int month)
        {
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
        #endregion
    }
}
