/*
 * Code-behind for a public profile page, picked by the "userid" query value. Page_Load first sets
 * the follow button text and hidden fields from the session account. Then, only when "userid" is
 * present and on the first GET, it binds the profile details, up to 18 followers, the full
 * follower list and the teaching and learning course lists. A request without "userid" is sent to
 * /login. The bind methods add computed URL and image columns to the DataTables they read, so the
 * repeaters can bind them directly. Image files are checked on disk through Server.MapPath, with
 * fixed default images under /img as the fallback. RebuildUrl builds the slug pieces of every
 * profile and course link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;

namespace TaldaNex.profile
{
    public partial class viewprofile : System.Web.UI.Page
    {

        /// <summary>
        /// Shared by the bind methods for follower and profile queries. BindViewMoreFollowers swaps
        /// in a new instance before using it.
        /// </summary>
        ZennoRio.classes.userprofile objuserprofile = new ZennoRio.classes.userprofile();
        /// <summary>
        /// Created with the page, so each request gets its own instance.
        /// </summary>
        BLWelbefen.classes.BLUsers objblusers = new BLWelbefen.classes.BLUsers();

        /// <summary>
        /// BindFollowers can run here before the valid-request check, and again inside it, on the
        /// same request. Each call reloads and rebinds rptfollowers.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Title text is in Spanish, like the other UI strings on this page.
            Page.Title = "Ver Perfil - Welbefen";

            // LoggedAccount returns an empty account object when the session has none, so this
            // check separates anonymous visitors from logged-in users without a null test.
            if (LoggedAccount.User_Id > 0)
            {

                hdnuserid.Value = LoggedAccount.User_Id.ToString();

                int query_userId = 0;

                // Both null and empty "userid" skip this block, so query_userId stays 0.
                if (Request.QueryString["userid"] != "" && Request.QueryString["userid"] != null)
                {
                    BindFollowers();
                    Int32.TryParse(Request.QueryString["userid"].ToString(), out query_userId);
                }

                // The follow state is looked up only when viewing someone else. An absent "userid"
                // also takes this branch, with query_userId 0.
                if (LoggedAccount.User_Id != query_userId)
                {
                    DataSet ds = objblusers.getfollowdetails(LoggedAccount.User_Id, query_userId);

                    // Any row means the logged user already follows the viewed user, so the button
                    // reads "Siguiendo" (following) instead of "Seguir" (follow).
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        A1.InnerText = "Siguiendo";
                    }
                    else
                    {
                        A1.InnerText = "Seguir";
                    }

                    // Hidden fields carry the two ids to the client for follow actions.
                    hdnfollowerid.Value = query_userId.ToString();

                }
            }
            else
            {

                // Anonymous visitors still see the follower list and a "Seguir" button, and the
                // hidden user id "0" marks them as not logged in.
                BindFollowers();

                A1.InnerText = "Seguir";

                hdnuserid.Value = "0";
            }

            // Must run before the ToString calls below, because they would throw on a null
            // "userid"; a missing value redirects here instead.
            if (IsPageValidRequest())
            {
                if (!IsPostBack)
                {
                    BindFollowers();

                    // For anonymous visitors this is whatever Email the empty account object
                    // holds.
                    hdnemail.Value = LoggedAccount.Email;
                    BindProfileInfo();

                    BindTop3Teaching();
                    BindTop3Learning();
                   
                    int query_userId = 0;
                    Int32.TryParse(Request.QueryString["userid"].ToString(), out query_userId);
                    BindViewMoreFollowers(query_userId);


                }
            }


        }


        /// <summary>
        /// Binds the full follower list of query_userId to rpt_viewmorefollowers, with no 18-row
        /// cap. It adds only the FollowProfileUrl column and stores it on each row.
        /// </summary>
        private void BindViewMoreFollowers(int query_userId)
        {
            objblusers = new BLWelbefen.classes.BLUsers();

            hdnquery_userId.Value = query_userId.ToString();

            DataSet ds = objblusers.getfollwers(query_userId);
            DataTable dt = ds.Tables[0];

            dt.Columns.Add(new DataColumn("FollowProfileUrl"));

            foreach (DataRow dr in dt.Rows)
            {

                string email = dr["Email"].ToString();

                string imageurl = dr["ProfilePhoto"].ToString();

                imageurl = "/Upload/" + email + "/profileimages/" + imageurl;

                string firstname = dr["FirstName"].ToString();
                string lastname = dr["LastName"].ToString();


                // UserId must be numeric text; Convert.ToInt32 throws for anything else and aborts
                // the bind.
                int userid = Convert.ToInt32(dr["UserId"].ToString());

                // For example, "Ana María" "López" with id 7 gives /perfil/ana-maría-lópez/7.
                // Accented letters count as word characters and are kept.
                string profileurl = "/perfil/" + RebuildUrl(firstname, 100) + "-" + RebuildUrl(lastname, 100) + "/" + userid;
                dr["FollowProfileUrl"] = profileurl;
            }

            rpt_viewmorefollowers.DataSource = dt;
            rpt_viewmorefollowers.DataBind();
        }

        /// <summary>
        /// Returns the follower's upload path when a photo name is set and the file exists on disk.
        /// An empty name or a missing file gives the default /img/profileimage.jpg.
        /// </summary>
        protected string LoadFollowerImage(string imageurl, string email)
        {
        
                if (!string.IsNullOrEmpty(imageurl))
                {
                    imageurl = "/Upload/" + email + "/profileimages/" + imageurl;

                    if (!System.IO.File.Exists(Server.MapPath(imageurl)))
                        imageurl = "/img/profileimage.jpg";

                }
                else
                {
                    imageurl = "/img/profileimage.jpg";
                }

                return imageurl;
        }

        #region Methods

        /// <summary>
        /// Getter never returns null: with no session entry it returns a fresh account object that
        /// is not stored. The setter replaces the session entry.
        /// </summary>
        private ZennoRio.classes.LoggedUserAccount LoggedAccount
        {
            get
            {
                if (Session["LoggedUserAccount"] != null)
                {
                    return (ZennoRio.classes.LoggedUserAccount)Session["LoggedUserAccount"];
                }
                else return new ZennoRio.classes.LoggedUserAccount();
            }
            set { Session["LoggedUserAccount"] = value; }
        }

        /// <summary>
        /// Replaced by a new instance at the start of each Top3 bind method.
        /// </summary>
        BLWelbefen.classes.BLtopcourseslist topCoursesListBLObj;

        /// <summary>
        /// Loads the "Top3LearningCourseList" rows for the viewed user and binds every returned
        /// row. With no rows, it shows the empty-state panel instead of the list.
        /// </summary>
        private void BindTop3Learning()
        {
            topCoursesListBLObj = new BLWelbefen.classes.BLtopcourseslist();

            string CategoryName;
            string Email;
            string Str_PromoImageRandom_Id;
            string Str_PromoImageType;
            string Str_profilePhoto;
            string CourseImageView;
            string profileview;
            string RootPath = BLWelbefen.classes.CommonConfig.RootPath;
            DataSet dstop3_LearningCourseList = new DataSet();
            int LearningCourse_Userid = 0;
            int query_Userid = 0;

            // Throws when "userid" is absent, so this depends on the IsPageValidRequest check in
            // Page_Load.
            Int32.TryParse(Request.QueryString["userid"].ToString(), out query_Userid);

            // Both branches give the same id, because the equality makes User_Id equal
            // query_Userid.
            if (query_Userid == LoggedAccount.User_Id)
            {
                LearningCourse_Userid = LoggedAccount.User_Id;
            }
            else
            {
                LearningCourse_Userid = query_Userid;
            }

            dstop3_LearningCourseList = topCoursesListBLObj.Top3CourseList("Top3LearningCourseList", LearningCourse_Userid);
            
            // The Tables.Count test guards against a result with no tables before Tables[0] is
            // read.
            if (dstop3_LearningCourseList.Tables.Count > 0 && dstop3_LearningCourseList.Tables[0].Rows.Count>0)
            {
                divLearning.Style.Add("display", "block");
                divLearningEmpty.Style.Add("display", "none");

                // Added here and filled in the loop, because the repeater binds these computed
                // columns by name.
                dstop3_LearningCourseList.Tables[0].Columns.Add(new DataColumn("CourseImageUrl"));
                dstop3_LearningCourseList.Tables[0].Columns.Add(new DataColumn("ProfileImageUrl"));
                dstop3_LearningCourseList.Tables[0].Columns.Add(new DataColumn("CoursePageUrl"));
                dstop3_LearningCourseList.Tables[0].Columns.Add(new DataColumn("ProfilePageUrl"));
                dstop3_LearningCourseList.Tables[0].Columns.Add(new DataColumn("CategoryImage"));

                for (int i = 0; i <= dstop3_LearningCourseList.Tables[0].Rows.Count - 1; i++)
                {
                    Email = dstop3_LearningCourseList.Tables[0].Rows[i]["Email"].ToString();
                    Str_PromoImageRandom_Id = dstop3_LearningCourseList.Tables[0].Rows[i]["PromoImageRandom_Id"].ToString();
                    Str_PromoImageType = dstop3_LearningCourseList.Tables[0].Rows[i]["PromoImageType"].ToString();
                    Str_profilePhoto = dstop3_LearningCourseList.Tables[0].Rows[i]["ProfilePhoto"].ToString();

                    CategoryName = dstop3_LearningCourseList.Tables[0].Rows[i]["categoryname"].ToString();

                    string CourseTitle = RebuildUrl(dstop3_LearningCourseList.Tables[0].Rows[i]["Title"].ToString(), 300);
                    string ProfileFirstName = RebuildUrl(dstop3_LearningCourseList.Tables[0].Rows[i]["FirstName"].ToString(), 300);
                    string ProfileLastName = RebuildUrl(dstop3_LearningCourseList.Tables[0].Rows[i]["LastName"].ToString(), 300);

                    dstop3_LearningCourseList.Tables[0].Rows[i]["CategoryImage"] = GetCategoryLogo(CategoryName);
                    // Both image paths are built from the row's Email, so course and profile
                    // images come from the same user's upload folder under RootPath.
                    CourseImageView = RootPath + "/" + Email + "/courses/promoimages/" + Str_PromoImageRandom_Id + Str_PromoImageType;
                    profileview = RootPath + "/" + Email + "/profileimages/" + Str_profilePhoto;

                    // File.Exists on the mapped path decides between the real image and the
                    // default. A row whose image is missing still renders, with a placeholder.
                    if (System.IO.File.Exists(Server.MapPath(CourseImageView))) dstop3_LearningCourseList.Tables[0].Rows[i]["CourseImageUrl"] = CourseImageView; else dstop3_LearningCourseList.Tables[0].Rows[i]["CourseImageUrl"] = "/img/courseimage.jpg";
                    if (System.IO.File.Exists(Server.MapPath(profileview))) dstop3_LearningCourseList.Tables[0].Rows[i]["ProfileImageUrl"] = profileview; else dstop3_LearningCourseList.Tables[0].Rows[i]["ProfileImageUrl"] = "/img/profileimage.jpg";

                    // For example, category "Cocina", title "Pan Casero" and Course_Id 42 give
                    // /cursos/cocina/pan-casero/42.
                    dstop3_LearningCourseList.Tables[0].Rows[i]["CoursePageUrl"] = "/cursos/" + RebuildUrl(CategoryName, 300) + "/" + CourseTitle + "/" + dstop3_LearningCourseList.Tables[0].Rows[i]["Course_Id"].ToString();
                    dstop3_LearningCourseList.Tables[0].Rows[i]["ProfilePageUrl"] = "/perfil/" + ProfileFirstName + "-" + ProfileLastName + "/" + dstop3_LearningCourseList.Tables[0].Rows[i]["User_Id"].ToString();

                }
                rptLearning.DataSource = dstop3_LearningCourseList.Tables[0].DefaultView;
                rptLearning.DataBind();
            }
            else
            {
                divLearning.Style.Add("display", "none");
                divLearningEmpty.Style.Add("display", "block");
            }
        }

        /// <summary>
        /// Loads the "Top3TeachingCourseList" rows and fills derived columns for rows 0 through
        /// index. On the owner's own profile, index stops at 2 when more than three rows come back;
        /// for other users every row is filled.
        /// </summary>
        private void BindTop3Teaching()
        {
            topCoursesListBLObj = new BLWelbefen.classes.BLtopcourseslist();

            string CategoryName;
            string Email;
            string Str_PromoImageRandom_Id;
            string Str_PromoImageType;
            string Str_profilePhoto;
            string CourseImageView;
            string profileview;
            string RootPath = BLWelbefen.classes.CommonConfig.RootPath;
            // index is the last row position to fill, so it is one less than the number of rows to
            // process.
            int index = 0;
            int query_Userid=0;

            Int32.TryParse(Request.QueryString["userid"].ToString(), out query_Userid);
            
            DataSet dstop3_TeachingCourseList = new DataSet();
            if (query_Userid == LoggedAccount.User_Id)
            {
                dstop3_TeachingCourseList = topCoursesListBLObj.Top3CourseList("Top3TeachingCourseList", LoggedAccount.User_Id);
                if (dstop3_TeachingCourseList.Tables.Count > 0 && dstop3_TeachingCourseList.Tables[0].Rows.Count > 0)
                {
                    // For example, 5 rows on the owner's profile give index 2, so rows 0, 1 and 2
                    // get URLs; 2 rows give index 1.
                    if (dstop3_TeachingCourseList.Tables[0].Rows.Count > 3)
                        index = 2;
                    else
                        index = dstop3_TeachingCourseList.Tables[0].Rows.Count - 1;
                }
            }
            else if (query_Userid > 0)
            {
                dstop3_TeachingCourseList = topCoursesListBLObj.Top3CourseList("Top3TeachingCourseList", query_Userid);
                if (dstop3_TeachingCourseList.Tables.Count > 0 && dstop3_TeachingCourseList.Tables[0].Rows.Count > 0)
                {
                    index = dstop3_TeachingCourseList.Tables[0].Rows.Count - 1;
                }
            }

            if (dstop3_TeachingCourseList.Tables.Count > 0 && dstop3_TeachingCourseList.Tables[0].Rows.Count > 0)
            {
                divTeaching.Style.Add("display", "block");
                divTeachingEmpty.Style.Add("display", "none");

                dstop3_TeachingCourseList.Tables[0].Columns.Add(new DataColumn("CourseImageUrl"));
                dstop3_TeachingCourseList.Tables[0].Columns.Add(new DataColumn("ProfileImageUrl"));
                dstop3_TeachingCourseList.Tables[0].Columns.Add(new DataColumn("CoursePageUrl"));
                dstop3_TeachingCourseList.Tables[0].Columns.Add(new DataColumn("ProfilePageUrl"));
                dstop3_TeachingCourseList.Tables[0].Columns.Add(new DataColumn("CategoryImage"));

                // The loop only fills rows up to index. The whole table is still bound below, so
                // any rows after index keep empty values in the added columns.
                for (int i = 0; i <= index; i++)
                {
                    Email = dstop3_TeachingCourseList.Tables[0].Rows[i]["Email"].ToString();
                    Str_PromoImageRandom_Id = dstop3_TeachingCourseList.Tables[0].Rows[i]["PromoImageRandom_Id"].ToString();
                    Str_PromoImageType = dstop3_TeachingCourseList.Tables[0].Rows[i]["PromoImageType"].ToString();
                    Str_profilePhoto = dstop3_TeachingCourseList.Tables[0].Rows[i]["ProfilePhoto"].ToString();

                    CategoryName = dstop3_TeachingCourseList.Tables[0].Rows[i]["categoryname"].ToString();

                    string CourseTitle = RebuildUrl(dstop3_TeachingCourseList.Tables[0].Rows[i]["Title"].ToString(), 300);
                    string ProfileFirstName = RebuildUrl(dstop3_TeachingCourseList.Tables[0].Rows[i]["FirstName"].ToString(), 300);
                    string ProfileLastName = RebuildUrl(dstop3_TeachingCourseList.Tables[0].Rows[i]["LastName"].ToString(), 300);



                    dstop3_TeachingCourseList.Tables[0].Rows[i]["CategoryImage"] = GetCategoryLogo(CategoryName);
                    CourseImageView = RootPath + "/" + Email + "/courses/promoimages/" + Str_PromoImageRandom_Id + Str_PromoImageType;
                    profileview = RootPath + "/" + Email + "/profileimages/" + Str_profilePhoto;

                    if (System.IO.File.Exists(Server.MapPath(CourseImageView))) dstop3_TeachingCourseList.Tables[0].Rows[i]["CourseImageUrl"] = CourseImageView; else dstop3_TeachingCourseList.Tables[0].Rows[i]["CourseImageUrl"] = "/img/courseimage.jpg";
                    if (System.IO.File.Exists(Server.MapPath(profileview))) dstop3_TeachingCourseList.Tables[0].Rows[i]["ProfileImageUrl"] = profileview; else dstop3_TeachingCourseList.Tables[0].Rows[i]["ProfileImageUrl"] = "/img/profileimage.jpg";

                    dstop3_TeachingCourseList.Tables[0].Rows[i]["CoursePageUrl"] = "/cursos/" + RebuildUrl(CategoryName, 300) + "/" + CourseTitle + "/" + dstop3_TeachingCourseList.Tables[0].Rows[i]["Course_Id"].ToString();
                    dstop3_TeachingCourseList.Tables[0].Rows[i]["ProfilePageUrl"] = "/perfil/" + ProfileFirstName + "-" + ProfileLastName + "/" + dstop3_TeachingCourseList.Tables[0].Rows[i]["User_Id"].ToString();

                }
                rptTeaching.DataSource = dstop3_TeachingCourseList.Tables[0].DefaultView;
                rptTeaching.DataBind();
            }
            else
            {
                // Unlike the learning section, an empty teaching result hides the section, its
                // empty-state panel and its title.
                divTeaching.Style.Add("display", "none"); 
                divTeachingEmpty.Style.Add("display", "none");
                divTeachingTitle.Style.Add("display", "none");
            }

        }

        /// <summary>
        /// Binds the followers of the "userid" user to rptfollowers and sets the count label. It
        /// shows at most 18 followers, plus a "view more" link when there are more. Nothing is done
        /// when "userid" is absent.
        /// </summary>
        private void BindFollowers()
        {
            int query_Userid = 0;

            if (Request.QueryString["userid"] != null)
            {

                Int32.TryParse(Request.QueryString["userid"].ToString(), out query_Userid);

                DataSet ds = objblusers.getfollwers(query_Userid);
                DataTable dt = ds.Tables[0];
                DataTable dt2 = new DataTable();

                // The columns go on dt before the copy, because CopyToDataTable builds dt2 from
                // dt's schema and replaces the empty dt2 made above.
                dt.Columns.Add(new DataColumn("FollowImageUrl"));
                dt2.Columns.Add(new DataColumn("FollowImageUrl"));

                dt.Columns.Add(new DataColumn("FollowProfileUrl"));
                dt2.Columns.Add(new DataColumn("FollowProfileUrl"));

                dt.Columns.Add(new DataColumn("FollowPerson"));
                dt2.Columns.Add(new DataColumn("FollowPerson"));

                // The count shown is the full total, even when only 18 rows are rendered.
                int followercount = dt.Rows.Count;

                // For example, 25 followers show "25", the view-more span and 18 rows. Exactly 18
                // takes the else branch with no view-more link.
                if (dt.Rows.Count > 18)
                {
                    followerscount.InnerText = followercount.ToString();
                    spn_viewmore.Attributes.Add("style", "display:block");
                    follow.Visible = true;
                    followerscount.Visible = true;
                    // Take(18) keeps the first 18 rows in the order the query returned them.
                    dt2 = dt.AsEnumerable().Take(18).CopyToDataTable();
                    foreach (DataRow dr in dt2.Rows)
                    {
                        lblfollowtext.Text = "Seguidores";

                        string email = dr["Email"].ToString();

                        string imageurl = dr["ProfilePhoto"].ToString();

                        // The mini default image below is used when the file is missing, including
                        // when ProfilePhoto is empty, because the path then points at the folder.
                        imageurl = "/Upload/" + email + "/profileimages/" + imageurl;

                        string firstname = dr["FirstName"].ToString();
                        string lastname = dr["LastName"].ToString();


                        int userid = Convert.ToInt32(dr["UserId"].ToString());

                        string profileurl = "/perfil/" + RebuildUrl(firstname, 100) + "-" + RebuildUrl(lastname, 100) + "/" + userid;
                        dr["FollowProfileUrl"] = profileurl;
                        // FollowPerson is the raw "first last" name. The profile URL uses the
                        // slugged form.
                        string person = firstname + " " + lastname;
                        dr["FollowPerson"] = person;

                        if (System.IO.File.Exists(Server.MapPath(imageurl)))
                            dr["FollowImageUrl"] = imageurl;
                        else
                            dr["FollowImageUrl"] = "/img/profileimagemini.jpg";
                    }
                    rptfollowers.DataSource = dt2;
                    rptfollowers.DataBind();
                }
                else
                {
                    spn_viewmore.Attributes.Add("style", "display:none");

                    if (dt.Rows.Count > 0)
                    {
                        lblfollowtext.Text = "Seguidores";
                        followerscount.InnerText = followercount.ToString();
                        followerscount.Style.Add("display", "block");

                        foreach (DataRow dr in dt.Rows)
                        {
                            string email = dr["Email"].ToString();

                            string imageurl = dr["ProfilePhoto"].ToString();

                            imageurl = "/Upload/" + email + "/profileimages/" + imageurl;
                            string firstname = dr["FirstName"].ToString();
                            string lastname = dr["LastName"].ToString();


                            int userid = Convert.ToInt32(dr["UserId"].ToString());

                            string profileurl = "/perfil/" + RebuildUrl(firstname, 100) + "-" + RebuildUrl(lastname, 100) + "/" + userid;
                            dr["FollowProfileUrl"] = profileurl;
                            string person = firstname + " " + lastname;
                            dr["FollowPerson"] = person;
                            if (System.IO.File.Exists(Server.MapPath(imageurl)))
                                dr["FollowImageUrl"] = imageurl;
                            else
                                dr["FollowImageUrl"] = "/img/profileimagemini.jpg";
                        }
                        rptfollowers.DataSource = dt;
                        rptfollowers.DataBind();
                    }
                    else
                    {
                        // With no followers, the heading is cleared and the "No hay Seguidores"
                        // message is shown instead.
                        lblfollowtext.Text = "";
                        lblnofollowers.Text = "No hay Seguidores";
                    }
                }
            }
        }

        /// <summary>
        /// Maps a category name to an icon key by exact, case- and accent-sensitive match. Any
        /// other name gets the same key as "Negocios".
        /// </summary>
        public string GetCategoryLogo(string categoryname)
        {
            switch (categoryname)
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
        /// Same slug rules as RemoveSpace in the attachment handler, except that a null or empty
        /// title returns "" instead of throwing. For example, "Hello, World!" gives "hello-world".
        /// </summary>
        public string RebuildUrl(string title, int maxLength)
        {
            StringBuilder url = new StringBuilder("");
            if (!String.IsNullOrEmpty(title))
            {
                Match m = Regex.Match(title.ToLower(), @"[\w]+");
                bool overflowFlag = false;
                while (m.Success && !overflowFlag)
                {
                    // The trailing hyphen is not counted here and the last one is removed below,
                    // so the returned slug is at most maxLength characters.
                    if (url.Length + m.Value.Length > maxLength)
                    {
                        overflowFlag = true;
                        // A single word longer than maxLength is cut only when it is the first
                        // word; later oversized words just stop the loop.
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
            else
                return (url.ToString());
        }

        /// <summary>
        /// Returns true only when "userid" is in the query. Otherwise it redirects to /login with
        /// endResponse true, which ends the request before the return is reached.
        /// </summary>
        private bool IsPageValidRequest()
        {
            if (Request.QueryString["userid"] != null)
            {
                return true;
            }
            else
            {
                Response.Redirect("/login", true);
                return false;
            }
        }

        /// <summary>
        /// Fills the header labels, photo and social links for the "userid" profile. On the owner's
        /// own profile it also shows the security and edit panels. For another user with a positive
        /// id it shows the follow panel. Any other id binds nothing.
        /// </summary>
        public void BindProfileInfo()
        {
            int query_userid = 0;
            Int32.TryParse(Request.QueryString["userid"].ToString(), out query_userid);
            DataSet ds;
            if (query_userid == LoggedAccount.User_Id)
            {
                securitydiv.Visible = true;
                editdiv.Visible = true;

                ds = objblusers.viewprofile(LoggedAccount.User_Id);
                // The owner's display name comes from the session account, not from the profile
                // row.
                lbluser.Text = LoggedAccount.FirstName + " " + LoggedAccount.LastName;

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // "Madrid" and "Spain" give "Madrid-Spain", and a country alone gives just the
                    // country. A city without a country sets no location text.
                    if (ds.Tables[0].Rows[0]["City"].ToString() != "" && ds.Tables[0].Rows[0]["Country"].ToString() != "")
                    {
                        lbllocation.Text = ds.Tables[0].Rows[0]["City"].ToString() + "-" + ds.Tables[0].Rows[0]["Country"].ToString();
                    }
                    else
                    {
                        if (ds.Tables[0].Rows[0]["City"].ToString() == "")
                        {
                            if (ds.Tables[0].Rows[0]["Country"].ToString() != "")
                            {
                                lbllocation.Text = ds.Tables[0].Rows[0]["Country"].ToString();
                            }
                        }
                    }
                    lbltitle.Text = ds.Tables[0].Rows[0]["Headline"].ToString();
                    lbldesc.Text = ds.Tables[0].Rows[0]["Description"].ToString();

                    if (ds.Tables[0].Rows[0]["ProfilePhoto"].ToString() != "")
                    {
                        // Only the profileimages folder is checked, not the photo file, so a
                        // missing file inside an existing folder still sets its URL.
                        if (System.IO.Directory.Exists(Server.MapPath("/Upload/" + LoggedAccount.Email + "/profileimages")))
                        {
                            imguser.ImageUrl = "/Upload/" + LoggedAccount.Email + "/profileimages/" + ds.Tables[0].Rows[0]["ProfilePhoto"].ToString();
                        }
                        else
                        {
                            imguser.ImageUrl = "/img/profileimage.jpg";
                        }

                    }
                    else
                    {
                        imguser.ImageUrl = "/img/profileimage.jpg";
                    }

                    if (ds.Tables[0].Rows[0]["FaceBookAccount"].ToString() != "")
                    {
                        facebook.HRef = "https://" + ds.Tables[0].Rows[0]["FaceBookAccount"].ToString();
                    }
                    else
                    {
                        // With no account the link keeps its markup href and only the cursor style
                        // changes.
                        facebook.Style["cursor"] = "auto";
                    }

                    if (ds.Tables[0].Rows[0]["TwitterAccount"].ToString() != "")
                    {
                        Twitter.HRef = "https://" + ds.Tables[0].Rows[0]["TwitterAccount"].ToString();
                    }
                    else
                    {
                        Twitter.Style["cursor"] = "auto";
                    }

                    if (ds.Tables[0].Rows[0]["LinkedInAccount"].ToString() != "")
                    {
                        linkedin.HRef = "http://" + ds.Tables[0].Rows[0]["LinkedInAccount"].ToString();
                    }
                    else
                    {
                        linkedin.Style["cursor"] = "auto";
                    }
                }
            }
            else
            {
                if(query_userid>0)
                {

                followdiv.Visible = true;

                ds = objblusers.viewprofile(query_userid);


                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Name and headline are HTML-encoded for other users' profiles.
                    lbluser.Text = HttpUtility.HtmlEncode(ds.Tables[0].Rows[0]["FirstName"].ToString() + " " + ds.Tables[0].Rows[0]["LastName"].ToString());
                    if (ds.Tables[0].Rows[0]["City"].ToString() != "" && ds.Tables[0].Rows[0]["Country"].ToString() != "")
                    {
                        lbllocation.Text = ds.Tables[0].Rows[0]["City"].ToString() + "-" + ds.Tables[0].Rows[0]["Country"].ToString();
                    }
                    else
                    {
                        if (ds.Tables[0].Rows[0]["City"].ToString() == "")
                        {
                            if (ds.Tables[0].Rows[0]["Country"].ToString() != "")
                            {
                                lbllocation.Text = ds.Tables[0].Rows[0]["Country"].ToString();
                            }
                        }
                    }
                    string email = ds.Tables[0].Rows[0]["Email"].ToString();
                    string profilephoto = ds.Tables[0].Rows[0]["ProfilePhoto"].ToString();
                    lbltitle.Text = HttpUtility.HtmlEncode(ds.Tables[0].Rows[0]["Headline"].ToString());
                    lbldesc.Text = ds.Tables[0].Rows[0]["Description"].ToString();

                    if (profilephoto != "")
                    {
                        if (System.IO.Directory.Exists(Server.MapPath("/Upload/" + email + "/profileimages")))
                        {
                            imguser.ImageUrl = "/Upload/" + email + "/profileimages/" + profilephoto.ToString();
                        }
                        else
                        {
                            imguser.ImageUrl = "/img/profileimage.jpg";
                        }
                    }
                    else
                    {
                        imguser.ImageUrl = "/img/profileimage.jpg";
                    }

                    if (ds.Tables[0].Rows[0]["FaceBookAccount"].ToString() != "")
                    {
                        facebook.HRef = "https://" + ds.Tables[0].Rows[0]["FaceBookAccount"].ToString();
                    }
                    else
                    {
                        facebook.Style["cursor"] = "auto";
                    }
                    if (ds.Tables[0].Rows[0]["TwitterAccount"].ToString() != "")
                    {
                        Twitter.HRef = "https://" + ds.Tables[0].Rows[0]["TwitterAccount"].ToString();
                    }
                    else
                    {
                        Twitter.Style["cursor"] = "auto";
                    }

                    if (ds.Tables[0].Rows[0]["LinkedInAccount"].ToString() != "")
                    {
                        linkedin.HRef = "http://" + ds.Tables[0].Rows[0]["LinkedInAccount"].ToString();
                    }
                    else
                    {
                        linkedin.Style["cursor"] = "auto";
                    }
                }
            }
        }
        }

        /// <summary>
        /// Both buttons redirect to fixed dashboard paths, the teaching list here and the learning
        /// list below, without passing the viewed user's id.
        /// </summary>
        protected void btnTeachingViewMore_Click(object sender, EventArgs e)
        {
            Response.Redirect("/panel/enseño");
        }
        protected void btnLearningViewMore_Click(object sender, EventArgs e)
        {
            Response.Redirect("/panel/aprendo");
        }

        #endregion


    }
}
