/*
 * Shows the approved reviews of the course named by the courseid query value. On first load the
 * repeater gets the short list from GetTop6CourseReviews, and the view-more button appears only
 * when the reported total exceeds six. Clicking that button rebinds the repeater with
 * GetAllCourseReviews and hides the button. DoShort, RatedStarTags and RebuildUrl are public
 * helpers that return HTML snippets or slugs built from their arguments.
 */
#region References...
using System;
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
using ZennoRio.classes;
using BLWelbefen.classes;
using System.Text.RegularExpressions;
#endregion
namespace TaldaNex.usercontrols
{
    /// <summary>
    /// User control that lists the approved reviews of a course.
    /// </summary>
    public partial class WUCCourseComments : System.Web.UI.UserControl
    {
        #region Object for class

        /// <summary>
        /// Created on each bind; they hold no state between requests.
        /// </summary>
        BLWelbefen.classes.BLCourseReview CourseReviewBLObj = null;
        ZennoRio.classes.PLCourseReview CourseReviewPLObj = null;

        #endregion
        #region Page Events
        /// <summary>
        /// Page_Load Event fires when page loaded .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Bound on first load only. On postback the list is rebound only by the view-more
                // handler.
                BindCourseComments();
                
            }
        }
        #endregion

        #region User Defined Methods
        /// <summary>
        /// Binds at most the top six approved reviews for the course in the query string and sets
        /// which panels are visible.
        /// </summary>
        private void BindCourseComments()
        {
            //get Top 6 course reviews
            if (Request.QueryString["courseid"] != null)
            {
                //Get Course Id from query string
                int CourseId = 0;
                // A non-numeric courseid parses to 0 and is still queried.
                int.TryParse(Request.QueryString["courseid"].ToString(), out CourseId);
                //Assign object to PL class
                CourseReviewPLObj = new PLCourseReview();
                //assign object to BL class
                CourseReviewBLObj = new BLCourseReview();
                //Setup values to PL object
                CourseReviewPLObj.Course_Id = CourseId;
                // ApprovalStatus 1 limits the list to approved reviews.
                CourseReviewPLObj.ApprovalStatus = 1;
                //Call BL method
                DataSet dsTopSixCourseReviews = CourseReviewBLObj.GetTop6CourseReviews(CourseReviewPLObj);
                //Bind Repeater control
                rptCourseComments.DataSource = dsTopSixCourseReviews.Tables[0].DefaultView;
                rptCourseComments.DataBind();
                // There are three cases. With no rows, the empty message shows and the list and
                // button are hidden. If the CoureReviewsCount total on the first row is above six,
                // the button shows: 9 reviews give six rows plus the button. Otherwise the list
                // shows without the button.
                if(dsTopSixCourseReviews.Tables[0].Rows.Count==0)
                    {
                        DivNoComments.Style.Add("display","block");
                        rptCourseComments.Visible = false;
                        btnViewMore.Style.Add("display", "none");
                    }
                    else if (Convert.ToInt32(dsTopSixCourseReviews.Tables[0].Rows[0]["CoureReviewsCount"].ToString()) > 6)
                    {
                       
                        DivNoComments.Style.Add("display", "none");
                        rptCourseComments.Visible = true;
                        btnViewMore.Style.Add("display", "block");
                    }
                    else
                    {
                        DivNoComments.Style.Add("display", "none");
                        rptCourseComments.Visible = true;
                        btnViewMore.Style.Add("display", "none");
                    }
               

            }
        }
        /// <summary>
        /// Rewrite method for to remove charaters in URL
        /// </summary>
        /// <param name="title"></param>
        /// <param name="maxLength"></param>
        /// <returns></returns>
        public string RebuildUrl(string title, int maxLength)
        {
            //lowercase the whole string and, using regex, run a match
            //that will allow us to check for words
            Match m = Regex.Match(title.ToLower(), @"[\w]+");
            // Works like the slug builder on the other pages; a first word longer than maxLength
            // is cut to maxLength characters.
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
        /// Method to truncate length of paragraph and provide Hyperlink to more.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="substringLength"></param>
        /// <param name="coursereviewId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public string DoShort(string text, int substringLength, int coursereviewId, int userId)
        {
            // Text longer than substringLength is cut and followed by a "Ver más" anchor that
            // carries the review and user ids as attributes. For example, 250 characters with a
            // limit of 200 give the first 200 plus the link. Text at or under the limit is
            // returned unchanged.
            if (text.Length > substringLength)
                return text.Substring(0, substringLength) + "&nbsp;<a class='course-review-more-link' review-id='" + coursereviewId + "' user-id='" + userId + "'>" + "Ver más" + "</a>";
            else
                return text;
        }
        /// <summary>
        /// Method to bind star dynamically.
        /// </summary>
        /// <param name="ratingCount"></param>
        /// <returns></returns>
        public string RatedStarTags(int ratingCount)
        {
            string strStarTags = string.Empty;
            // Always produces five icons. A ratingCount of 3 gives three filled stars and two
            // outlines; 0 or less gives five outlines, and 5 or more gives five filled.
            for (int i = 1; i <= 5; i++)
            {
                if (ratingCount >= i)
                    strStarTags += "<i class='fa fa-star'></i>";
                else
                    strStarTags += "<i class='fa fa-star-o'></i>";
            }
            return strStarTags;
        }

        #endregion

        #region Event Methods
        /// <summary>
        /// Sets up the same query object as BindCourseComments but fetches all approved reviews.
        /// The view-more button is then hidden in every case, because everything is already listed.
        /// </summary>
        protected void btnViewMoreCourseReviews_Click(object sender, EventArgs e)
        {
            //get all course reviews
            if (Request.QueryString["courseid"] != null)
            {
                //Get Course Id from query string
                int CourseId = 0;
                int.TryParse(Request.QueryString["courseid"].ToString(), out CourseId);
                //Assign object to PL class
                CourseReviewPLObj = new PLCourseReview();
                //assign object to BL class
                CourseReviewBLObj = new BLCourseReview();
                //Setup values to PL object
                CourseReviewPLObj.Course_Id = CourseId;
                CourseReviewPLObj.ApprovalStatus = 1;
                //Call BL method
                DataSet dsTopSixCourseReviews = CourseReviewBLObj.GetAllCourseReviews(CourseReviewPLObj);
                //Bind Repeater control
                rptCourseComments.DataSource = dsTopSixCourseReviews.Tables[0].DefaultView;
                rptCourseComments.DataBind();
                if (dsTopSixCourseReviews.Tables[0].Rows.Count == 0)
                {
                    DivNoComments.Style.Add("display", "block");
                    rptCourseComments.Visible = false;
                    btnViewMore.Style.Add("display", "none");
                }
                else
                {

                    DivNoComments.Style.Add("display", "none");
                    rptCourseComments.Visible = true;
                    btnViewMore.Style.Add("display", "none");
                }

            }
        }
        #endregion
    }
}
