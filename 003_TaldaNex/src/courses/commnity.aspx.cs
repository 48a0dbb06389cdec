/*
 * Shows the students enrolled in one course, six at a time, with a name search, plus the course
 * owner's photo and name and links to the course's other pages. Visitors without a signed-in
 * account are sent to /login before anything binds. A first GET reads courseid from the query
 * string and keeps it in hfcourseid, because postbacks read the course back from there rather than
 * from the URL. Both BindEnrolledUsers overloads call GetEnrolledUser, add a profile-link column
 * to table 0 built with RebuildUrl, and fill the owner block from table 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZennoRio.classes;
using System.Web.SessionState;
using System.Web.Security;
using System.Data;
using BLWelbefen.classes;
using System.Text.RegularExpressions;

namespace TaldaNex.courses
{
    public partial class commnity : System.Web.UI.Page
    {
        #region [constructor]

        /// <summary>
        /// Created anew in each bind, so it holds no state between requests.
        /// </summary>
        BLCommnuity CommunityBLObj = null;
        /// <summary>
        /// Neither paging field is changed anywhere in this class, so every query asks for page 1
        /// with 6 rows.
        /// </summary>
        int pageSize = 6;
        int pageIndex = 1;
        int course_id = 0;
        int current_User_Id = 0;
        string searchviausername = string.Empty;

        #endregion [constructor]

        #region [Events]

        protected void Page_Load(object sender, EventArgs e)
        {
            // IsPageValidRequest ends the request for visitors without an account, so nothing
            // below runs without a positive User_Id.
            if (IsPageValidRequest())
            {
                if (!IsPostBack)
                {
                    // Without courseid no query runs and the empty-list message shows at once.
                    if (Request.QueryString["courseid"] != null)
                    {
                        // A non-numeric courseid leaves course_id at 0, and the query still runs
                        // with that value.
                        Int32.TryParse(Request.QueryString["courseid"], out course_id);
                        // The postback branch below and btn_search_Click get the course only from
                        // hfcourseid, so it must be filled on the first load.
                        hfcourseid.Value = course_id.ToString();
                        hfuserid.Value = LoggedAccount.User_Id.ToString();
                        BindEnrolledUsers(course_id, pageSize, pageIndex);
                        classmates.HRef = "/community/" + course_id.ToString();
                        forumdiscussion.HRef = "/fourmdiscussion/" + course_id.ToString();
                        // getcoursedtls takes the course from the session value, not from
                        // courseid.
                        getcoursedtls();

                    }
                    else
                    {
                        div_enrolledUsersnone.Style.Add("display", "block");
                        div_enrolledUsersnone.InnerHtml = "<div style='text-align:center;height:110px;line-height:110px;'>" + "Usted no se ha inscrito en las clases todavía." + "</div>";
                    }
                }
                else
                {
                    // Every postback passes here, including the search button's. Page_Load runs
                    // before click handlers, so btn_search_Click then reads the same text.
                    searchviausername = searchtext.Value.ToString();
                    hfsearchtext.Value = searchviausername.ToString();
                    // An empty search does nothing here; only btn_search_Click falls back to the
                    // unfiltered list.
                    if (!string.IsNullOrEmpty(searchviausername))
                    {
                        Int32.TryParse(hfcourseid.Value, out course_id);
                        BindEnrolledUsers(course_id, pageSize, pageIndex, searchviausername);

                    }
                }


            }
        }

        #endregion [Events]

        #region [Methods]
        /// <summary>
        /// Filtered variant. It forwards searchtext to GetEnrolledUser and, unlike the
        /// three-argument overload, also writes the "por" byline into user.
        /// </summary>
        private void BindEnrolledUsers(int course_id, int pagesize, int pageindex,string searchtext)
        {
            CommunityBLObj = new BLCommnuity();
            current_User_Id = LoggedAccount.User_Id;

            DataSet ds = CommunityBLObj.GetEnrolledUser(course_id, pagesize, pageindex, searchtext,current_User_Id);
            if (ds.Tables[0].Rows.Count > 0)
            {
                div_enrolledUsersnone.Style.Add("display", "none");
                div_enrolledUsers.Style.Add("display", "block");
                rpt_enrolledUsers.DataSource = null;
                if (ds.Tables[0].Rows.Count > 0)
                {
                    // The column is added before the loop so each row can take its link. Example:
                    // FirstName "Ana María", LastName "López" and User_Id 42 give
                    // /perfil/ana-maría-lópez/42.
                    ds.Tables[0].Columns.Add(new DataColumn("ProfilePageUrl"));
                    for (int i = 0; i <= ds.Tables[0].Rows.Count-1; i++)
                    {
                        string a = RebuildUrl(ds.Tables[0].Rows[i]["FirstName"].ToString(), 300);
                        string b = RebuildUrl(ds.Tables[0].Rows[i]["LastName"].ToString(), 300);
                        ds.Tables[0].Rows[i]["ProfilePageUrl"]="/perfil/"+ a + "-" + b + "/" + ds.Tables[0].Rows[i]["User_Id"].ToString();
                    }
                }
                rpt_enrolledUsers.DataSource = ds.Tables[0].DefaultView;
                rpt_enrolledUsers.DataBind();
            }
            else
            {
                // DataSource is set without DataBind, so items already rendered are not rebuilt;
                // the list is hidden and the message is shown instead.
                rpt_enrolledUsers.DataSource = ds.Tables[0].DefaultView;
                div_enrolledUsers.Style.Add("display", "none");
                div_enrolledUsersnone.Style.Add("display", "block");
                div_enrolledUsersnone.InnerHtml = "<div style='text-align:center;height:110px;line-height:110px;'>" + "Usted no se ha inscrito en las clases todavía." + "</div>";
            }
            // Only the first row of table 1 is read. The owner's user id goes into
            // course_owner_userid as text.
            if (ds.Tables[1].Rows.Count > 0)
            {
                string email = ds.Tables[1].Rows[0]["Email"].ToString();
                string Profilephoto = ds.Tables[1].Rows[0]["Profilephoto"].ToString();
                string UserName = ds.Tables[1].Rows[0]["UserName"].ToString();
                userImage.Src = "/Upload/" + email + "/profileimages/" + Profilephoto;
                username.InnerText = UserName.ToString();
                user.InnerText = "por " + UserName.ToString();
                course_owner_userid.InnerText = ds.Tables[1].Rows[0]["User_Id"].ToString();

            }


        }
        /// <summary>
        /// Unfiltered variant, used on first load and for empty searches. It takes the same steps
        /// as the overload above, but user gets no text.
        /// </summary>
        private void BindEnrolledUsers(int course_id, int pagesize, int pageindex)
        {
            CommunityBLObj = new BLCommnuity();
            current_User_Id = LoggedAccount.User_Id;
            DataSet ds = CommunityBLObj.GetEnrolledUser(course_id, pagesize, pageindex,current_User_Id);
            if (ds.Tables[0].Rows.Count > 0)
            {
                div_enrolledUsersnone.Style.Add("display", "none");
                div_enrolledUsers.Style.Add("display", "block");
                rpt_enrolledUsers.DataSource = null;
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ds.Tables[0].Columns.Add(new DataColumn("ProfilePageUrl"));
                    for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
                    {
                        string a = RebuildUrl(ds.Tables[0].Rows[i]["FirstName"].ToString(), 300);
                        string b = RebuildUrl(ds.Tables[0].Rows[i]["LastName"].ToString(), 300);
                        ds.Tables[0].Rows[i]["ProfilePageUrl"] = "/perfil/" + a + "-" + b + "/" + ds.Tables[0].Rows[i]["User_Id"].ToString();
                    }
                }
                rpt_enrolledUsers.DataSource = ds.Tables[0].DefaultView;
                rpt_enrolledUsers.DataBind();
            }
            else
            {
                rpt_enrolledUsers.DataSource = ds.Tables[0].DefaultView;
                div_enrolledUsers.Style.Add("display", "none");
                div_enrolledUsersnone.Style.Add("display", "block");
                div_enrolledUsersnone.InnerHtml = "<div style='text-align:center;height:110px;line-height:110px;'>" + "Usted no se ha inscrito en las clases todavía." + "</div>";
            }
            if (ds.Tables[1].Rows.Count > 0)
            {
                string email = ds.Tables[1].Rows[0]["Email"].ToString();
                string Profilephoto = ds.Tables[1].Rows[0]["Profilephoto"].ToString();
                string UserName = ds.Tables[1].Rows[0]["UserName"].ToString();                
                userImage.Src = "/Upload/" + email + "/profileimages/" + Profilephoto;
                username.InnerText = UserName.ToString();
                course_owner_userid.InnerText = ds.Tables[1].Rows[0]["User_Id"].ToString();
            }


        }
        /// <summary>
        /// Expects Session["coursedtls"] as id|title|category with at least three parts. Example:
        /// "17|Guitarra Básica|Música" gives /cursos/música/guitarra-básica/17/clases. Nothing
        /// changes when the value is absent.
        /// </summary>
        public void getcoursedtls()
        {
            if (Session["coursedtls"] != null)
            {
                string[] coursedtlsArr = Session["coursedtls"].ToString().Split('|');
                string coursetitleclassspage = coursedtlsArr[1].ToString();
                coursetitle.InnerText = coursetitleclassspage;
                string coursecategory = coursedtlsArr[2].ToString();
                string course_id = coursedtlsArr[0].ToString();
                clasespage.HRef = "/cursos/" + RebuildUrl(coursecategory, 300) + "/" + RebuildUrl(coursetitleclassspage, 300) + "/" + course_id.ToString() + "/clases";
            }
            

        }

        #endregion [Methods]

        #region [Properties]
        /// <summary>
        /// Falls back to a fresh LoggedUserAccount when the session holds none, so User_Id can be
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
        #region [Validators]
        /// <summary>
        /// Redirect with true ends the request, so the false return is not normally seen by the
        /// caller.
        /// </summary>
        private bool IsPageValidRequest()
        {
            if (LoggedAccount.User_Id > 0)
            {
                return true;
            }
            else
            {
                Response.Redirect("/login", true);
                return false;
            }
        }



        #endregion [Validators]
        #region [InternalProcess]
        /// <summary>
        /// Builds a lowercase slug from runs of word characters joined by '-'. A word is kept while
        /// the slug so far plus that word fits maxLength. The first word that does not fit stops
        /// the loop, and it is cut to maxLength only when nothing was kept yet. Example: "Hola,
        /// Mundo!" with maxLength 5 keeps "hola" (0+4≤5, giving "hola-"). "mundo" needs 5+5 and
        /// stops the loop, so the result is "hola".
        /// </summary>
        public string RebuildUrl(string title, int maxLength)
        {
            Match m = Regex.Match(title.ToLower(), @"[\w]+");
            StringBuilder res = new StringBuilder();
            for (bool finished = false; m.Success && !finished; m = m.NextMatch())
            {
                if ((res.Length + m.Value.Length) <= maxLength)
                {
                    res.Append(m.Value + "-");
                }
                else
                {
                    finished = true;
                    if (res.Length == 0)
                        res.Append(m.Value.Substring(0, maxLength));
                }
            }

            // The loop leaves a '-' after every kept word, so the last one is dropped here.
            if (res[res.Length - 1] == '-')
                res.Remove(res.Length - 1, 1);
            return res.ToString();
        }
        #endregion
        /// <summary>
        /// Runs after Page_Load's postback branch. A non-empty search binds the filtered list; an
        /// empty one restores the unfiltered list for the course in hfcourseid.
        /// </summary>
        protected void btn_search_Click(object sender, EventArgs e)
        {
            searchviausername = searchtext.Value.ToString();
            hfsearchtext.Value = searchviausername.ToString();
            if (!string.IsNullOrEmpty(searchviausername))
            {
                Int32.TryParse(hfcourseid.Value, out course_id);
                BindEnrolledUsers(course_id, pageSize, pageIndex, searchviausername);

            }
            else
            {
                Int32.TryParse(hfcourseid.Value, out course_id);
                BindEnrolledUsers(course_id, pageSize, pageIndex);
            }
        }
    }
}
