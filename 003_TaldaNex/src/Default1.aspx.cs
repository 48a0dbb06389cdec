/*
 * Builds a home page from one business-layer call. The call returns a DataSet whose table 0 holds
 * courses and whose table 1 holds stories. Course rows get computed image and page URLs and are
 * bound to a repeater, while up to three story rows fill three fixed slots of text and photos.
 * Image URLs are built under CommonConfig.RootPath from each user's email and fall back to images
 * under /img when the mapped file does not exist on disk. A session-backed property holds the
 * signed-in account, which a separate routine can fill by looking up a fixed email and hashed
 * password.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using BLWelbefen;
using BLWelbefen.classes;
using System.IO;
using System.Text.RegularExpressions;
using ZennoRio.classes;

namespace TaldaNex
{
    public partial class Default1 : System.Web.UI.Page
    {

        /// <summary>
        /// These business-layer fields are assigned inside the methods that use them, so none
        /// relies on a value set in another method.
        /// </summary>
        BLtopcourseslist topCoursesListBLObj = null;
        PLUsers UserPLObj = null;
        BLUsers UserBLObj = null;

        /// <summary>
        /// There is no IsPostBack check, so the title is set and the home data is rebuilt on every
        /// request, postbacks included.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {


            this.Page.Title = "Welbefen";

            LoadDefaultData();
            
        }
        /// <summary>
        /// Copies the first matching user row into a LoggedUserAccount and stores it in the session
        /// through LoggedAccount. With no table or no row, the session is left as it was.
        /// Convert.ToInt32 throws if User_Id is not numeric text.
        /// </summary>
        private void AutoLogin()
        {
            UserPLObj = new PLUsers();
            UserBLObj = new BLUsers();

            StringCryptography c = new StringCryptography();

            UserPLObj.Email = "demo.user@mail.example";
            UserPLObj.Password = "CHANGE_ME";
            // The plain text is overwritten by its MD5 hash, so GetSignInDetails receives the hash
            // rather than the plain password.
            UserPLObj.Password = c.GetMD5HashData(UserPLObj.Password);

            DataSet dsUsers = UserBLObj.GetSignInDetails(UserPLObj);

            // Both counts are checked because a result can have no table at all or an empty first
            // table.
            if (dsUsers.Tables.Count > 0)
            {
                if (dsUsers.Tables[0].Rows.Count > 0)
                {
                    LoggedUserAccount user = new LoggedUserAccount();

                    user.User_Id = Convert.ToInt32(dsUsers.Tables[0].Rows[0]["User_Id"].ToString());
                    user.Email = dsUsers.Tables[0].Rows[0]["Email"].ToString();
                    user.FirstName = dsUsers.Tables[0].Rows[0]["FirstName"].ToString();
                    user.LastName = dsUsers.Tables[0].Rows[0]["LastName"].ToString();
                    user.ProfileImage = dsUsers.Tables[0].Rows[0]["ProfilePhoto"].ToString();
                    LoggedAccount = user;

                }
            }
        }
        /// <summary>
        /// Both loaders read the same DataSet, so the table order matters: LoadTopCourses uses
        /// table 0 and LoadTopStories uses table 1. LoadTopCourses only adds columns to table 0, so
        /// running it first does not change what LoadTopStories sees.
        /// </summary>
        public void LoadDefaultData()
        {
            topCoursesListBLObj = new BLtopcourseslist();

            DataSet dsCoursesAndStories = topCoursesListBLObj.GetHomePageLoad(6);

            LoadTopCourses(dsCoursesAndStories);
            LoadTopStories(dsCoursesAndStories);

        }
        
        /// <summary>
        /// Fills the same three story slots as LoadTopStories, but it fetches its own data through
        /// topstories() and reads table 0 of that result.
        /// </summary>
        public void gettopstories()
        {
            
            string Imagepath;
            String first_url, FeedbackDescription, FirstName, city;
            String second_url, second_FeedbackDescription, second_FirstName, second_cityName;
            String third_url, third_FeedbackDescription, third_FirstName, third_cityName; 

            string strpath = CommonConfig.RootPath;

            UserBLObj = new BLUsers();

            DataSet dsTopStories = UserBLObj.topstories();
            

           
            // Any exception inside, such as a missing column, is swallowed. Filling then stops at
            // that point, and slots not yet reached keep what the markup gave them.
            try
            {
                if (dsTopStories.Tables[0].Rows.Count > 0)
                {

                    first_url = dsTopStories.Tables[0].Rows[0]["Email"].ToString();

                    FeedbackDescription = dsTopStories.Tables[0].Rows[0]["FeedbackDescription"].ToString();
                    FirstName = dsTopStories.Tables[0].Rows[0]["FirstName"].ToString() + " " + dsTopStories.Tables[0].Rows[0]["LastName"].ToString();
                    city = dsTopStories.Tables[0].Rows[0]["Country"].ToString() + "-" + dsTopStories.Tables[0].Rows[0]["City"].ToString();
                    Imagepath = dsTopStories.Tables[0].Rows[0]["ProfilePhoto"].ToString();

                    // With RootPath R, email E and photo P, the URL is R/E/profileimages/P. The
                    // email serves as a folder name.
                    string complete_url = strpath + "/" + first_url + "/profileimages/" + Imagepath;
                    
                    // Only text longer than 100 characters is cut. A 150-character text becomes
                    // its first 100 characters plus "...", 103 in all, while a text of exactly 100
                    // stays unchanged.
                    if (FeedbackDescription.Length > 100) FeedbackDescription = FeedbackDescription.Substring(0, 100) + "...";

                    first_disc.InnerText = FeedbackDescription;
                    first_tutor_name.InnerText = FirstName;
                    first_city.InnerText = city;

                    



                    // Server.MapPath turns the virtual URL into a disk path, so the default
                    // picture is used whenever the file is absent. An empty photo value yields a
                    // folder path, which File.Exists reports as false.
                    if (File.Exists(Server.MapPath(complete_url)))
                        first_tutor_img.Src = complete_url;
                    else
                        first_tutor_img.Src = "/img/profileimage.jpg";



                    //second div

                    if (dsTopStories.Tables[0].Rows.Count > 1)
                    {
                        // The second slot is filled only when a second row exists. Otherwise its
                        // controls keep their markup values.
                        second_url = dsTopStories.Tables[0].Rows[1]["Email"].ToString();


                        second_FeedbackDescription = dsTopStories.Tables[0].Rows[1]["FeedbackDescription"].ToString();
                        second_FirstName = dsTopStories.Tables[0].Rows[1]["FirstName"].ToString() + " " + dsTopStories.Tables[0].Rows[1]["LastName"].ToString();
                        second_cityName = dsTopStories.Tables[0].Rows[1]["Country"].ToString() + "-" + dsTopStories.Tables[0].Rows[1]["City"].ToString();
                        Imagepath = dsTopStories.Tables[0].Rows[1]["ProfilePhoto"].ToString();


                        complete_url = strpath + "/" + second_url + "/profileimages/" + Imagepath;


                        if (second_FeedbackDescription.Length > 100) second_FeedbackDescription = second_FeedbackDescription.Substring(0, 100) + "...";

                        second_disc.InnerText = second_FeedbackDescription;
                        second_tutor_name.InnerText = second_FirstName;
                        second_city.InnerText = second_cityName;

                       

                        if (File.Exists(Server.MapPath(complete_url)))
                            second_tutor_img.Src = complete_url;
                        else
                            second_tutor_img.Src = "/img/profileimage.jpg";
                    }


                    //third div

                    if (dsTopStories.Tables[0].Rows.Count > 2)
                    {


                        // The third slot follows the same pattern, from row index 2. Any rows
                        // after the third are ignored.
                        third_url = dsTopStories.Tables[0].Rows[2]["Email"].ToString();

                        third_FeedbackDescription = dsTopStories.Tables[0].Rows[2]["FeedbackDescription"].ToString();
                        third_FirstName = dsTopStories.Tables[0].Rows[2]["FirstName"].ToString() + " " + dsTopStories.Tables[0].Rows[2]["LastName"].ToString();
                        third_cityName = dsTopStories.Tables[0].Rows[2]["Country"].ToString() + "-" + dsTopStories.Tables[0].Rows[2]["City"].ToString();
                        Imagepath = dsTopStories.Tables[0].Rows[2]["ProfilePhoto"].ToString();


                        complete_url = strpath + "/" + third_url + "/profileimages/" + Imagepath;
                        if (third_FeedbackDescription.Length > 100) third_FeedbackDescription = third_FeedbackDescription.Substring(0, 100) + "...";

                        third_disc.InnerText = third_FeedbackDescription;
                        third_tutor_name.InnerText = third_FirstName;
                        third_city.InnerText = third_cityName;

                       

                        if (File.Exists(Server.MapPath(complete_url)))
                            third_tutor_img.Src = complete_url;
                        else
                            third_tutor_img.Src = "/img/profileimage.jpg";
                    }

                }


             
            }
            catch (Exception)
            { }

        }
        /// <summary>
        /// When table 0 has rows, this shows the list panel, hides the empty-state panel, adds five
        /// computed columns, fills them for every row and binds the repeater. Otherwise it shows a
        /// "No Cursos disponibles" message instead. There is no try block here, so a missing table
        /// or column throws out of Page_Load.
        /// </summary>
        private void LoadTopCourses(DataSet DsCourseAndStories)
        {
            string strpath = CommonConfig.RootPath;

            string category;

            if (DsCourseAndStories.Tables[0].Rows.Count > 0)
            {                
                viewtop6courseslist.Style.Add("display", "block");
                viewtop6courseslistnone.Style.Add("display", "none");   

                // The columns must exist before the loop writes them. Adding a column whose name
                // is already present throws DuplicateNameException, so this method can run only
                // once on a given DataSet.
                DsCourseAndStories.Tables[0].Columns.Add(new DataColumn("CourseImageUrl"));
                DsCourseAndStories.Tables[0].Columns.Add(new DataColumn("ProfileImageUrl"));
                DsCourseAndStories.Tables[0].Columns.Add(new DataColumn("CoursePageUrl"));
                DsCourseAndStories.Tables[0].Columns.Add(new DataColumn("ProfilePageUrl"));
                DsCourseAndStories.Tables[0].Columns.Add(new DataColumn("CategoryImage"));

                // The index runs from 0 to Count-1 inclusive, so every row is enriched.
                for (int i = 0; i <= DsCourseAndStories.Tables[0].Rows.Count-1; i++)
                {
                    string email, PromoImageRandom_Id;
                    string PromoImageType, ProfilePhoto, courseurl;
                    string perfurlname, perfurllastname;

                    email = DsCourseAndStories.Tables[0].Rows[i]["Email"].ToString();                    
                    PromoImageRandom_Id = DsCourseAndStories.Tables[0].Rows[i]["PromoImageRandom_Id"].ToString();
                    PromoImageType = DsCourseAndStories.Tables[0].Rows[i]["PromoImageType"].ToString();
                    ProfilePhoto = DsCourseAndStories.Tables[0].Rows[i]["ProfilePhoto"].ToString();
                    category = DsCourseAndStories.Tables[0].Rows[i]["categoryname"].ToString();

                    // The limit of 300 covers any normal title, so words are dropped only for very
                    // long text.
                    courseurl = RebuildUrl(DsCourseAndStories.Tables[0].Rows[i]["Title"].ToString(), 300);
                    perfurlname = RebuildUrl(DsCourseAndStories.Tables[0].Rows[i]["FirstName"].ToString(), 300);
                    perfurllastname = RebuildUrl(DsCourseAndStories.Tables[0].Rows[i]["LastName"].ToString(), 300);

                    // The category name is mapped to an identifier through GetCategoryLogo, and
                    // unknown names get the default.
                    DsCourseAndStories.Tables[0].Rows[i]["CategoryImage"] = GetCategoryLogo(category);

                    // PromoImageRandom_Id and PromoImageType are joined with no separator between
                    // them, so the file name is exactly their concatenation.
                    string Promoimage_url = strpath + "/" + email + "/courses/promoimages/" + PromoImageRandom_Id + PromoImageType;
                    string profile_url = strpath + "/" + email + "/profileimages/" + ProfilePhoto;


                    if (File.Exists(Server.MapPath(Promoimage_url)))
                        DsCourseAndStories.Tables[0].Rows[i]["CourseImageUrl"] = Promoimage_url;
                    else
                        DsCourseAndStories.Tables[0].Rows[i]["CourseImageUrl"] = "/img/courseimage.jpg";

                    if (File.Exists(Server.MapPath(profile_url)))
                        DsCourseAndStories.Tables[0].Rows[i]["ProfileImageUrl"] = profile_url;
                    else
                        DsCourseAndStories.Tables[0].Rows[i]["ProfileImageUrl"] = "/img/profileimage.jpg";

                    // For category "Cocina", title "Pan Casero Fácil" and Course_Id 12, this gives
                    // "/cursos/cocina/pan-casero-fácil/12". The á survives because .NET \w matches
                    // Unicode letters.
                    DsCourseAndStories.Tables[0].Rows[i]["CoursePageUrl"] = "/cursos/" + RebuildUrl(category, 300) + "/" + courseurl + "/" + DsCourseAndStories.Tables[0].Rows[i]["Course_Id"].ToString();
                    // For FirstName "A B", LastName "C" and User_Id 7, this gives
                    // "/perfil/a-b-c/7". A name with several words therefore contributes several
                    // hyphenated parts.
                    DsCourseAndStories.Tables[0].Rows[i]["ProfilePageUrl"] = "/perfil/" + perfurlname + "-" + perfurllastname + "/" + DsCourseAndStories.Tables[0].Rows[i]["User_Id"].ToString();

                }
                // Binding to DefaultView exposes the added columns, so the repeater template can
                // read them like the database columns.
                rpt_viewtopcourseslist.DataSource = DsCourseAndStories.Tables[0].DefaultView;
                rpt_viewtopcourseslist.DataBind();
            }
            else
            {
                viewtop6courseslist.Style.Add("display", "none");
                viewtop6courseslistnone.Style.Add("display", "block");
                viewtop6courseslistnone.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'> No Cursos disponibles.</div>";
            }
        }

        /// <summary>
        /// Compares with exact, case-sensitive string matching, so "música" or a name with extra
        /// spaces falls through to the default. The default equals the "Negocios" result, so any
        /// category outside the four cases, null included, gets that identifier.
        /// </summary>
        public string GetCategoryLogo(string categoryname)
        {
            string status = categoryname;
            switch (status)
            {
                case "Música":
                    return "Raudifono";
                case "Fotografía":
                    return "Rcamara";
                case "Cocina":
                    return "Rolla";
                case "Negocios":
                    return "Rmaleta";
            }
            return "Rmaleta";
        }

        /// <summary>
        /// Lowercases the text, takes each run of word characters (letters, digits, underscore) and
        /// joins the runs with hyphens. It stops at the first run that would push the length past
        /// maxLength. "Hello, World!" becomes "hello-world". With maxLength 10, "abcde fghij" gives
        /// "abcde": after "abcde-" the length is 6, and 6 + 5 exceeds 10. A null title throws on
        /// ToLower, while an empty or punctuation-only title returns "".
        /// </summary>
        public string RebuildUrl(string title, int maxLength)
        {


            Match seoKeywordMatch = Regex.Match(title.ToLower(), @"[\w]+");
            StringBuilder seoUrl = new StringBuilder("");
            bool stop = false;

            while (seoKeywordMatch.Success && !stop)
            {
                // The check leaves out the trailing hyphen, so the builder can reach maxLength+1.
                // That hyphen is then either removed at the end or causes the next check to fail,
                // so the returned slug never exceeds maxLength.
                if (seoUrl.Length + seoKeywordMatch.Value.Length <= maxLength)
                {
                    seoUrl.Append(seoKeywordMatch.Value + "-");
                }
                else
                {
                    // Once stop is set, the loop ends after this pass. The extra NextMatch call
                    // only advances a match that is no longer used.
                    stop = true;
                    // A first word longer than the limit is cut to maxLength characters, so the
                    // slug is not left empty. With maxLength 10, "abcdefghijkl" gives
                    // "abcdefghij".
                    if (seoUrl.Length == 0)
                        seoUrl.Append(seoKeywordMatch.Value.Substring(0, maxLength));
                }
                seoKeywordMatch = seoKeywordMatch.NextMatch();
            }
            // Every appended word carries a hyphen, so the last one is removed here. The length
            // check keeps an empty builder from being indexed.
            if (seoUrl.Length > 0 && seoUrl[seoUrl.Length - 1] == '-')
                seoUrl.Remove(seoUrl.Length - 1, 1);
            return seoUrl.ToString();
        }

        /// <summary>
        /// Fills up to three story slots from rows 0, 1 and 2 of table 1. With zero rows, no slot
        /// is touched. Exceptions, including a missing table 1, are caught and ignored below.
        /// </summary>
        private void LoadTopStories(DataSet DsCourseAndStories)
        {
            string Imagepath;
            String first_url, FeedbackDescription, FirstName, city;
            String second_url, second_FeedbackDescription, second_FirstName, second_cityName;
            String third_url, third_FeedbackDescription, third_FirstName, third_cityName; 

            string strpath = CommonConfig.RootPath;

            try
            {

                if (DsCourseAndStories.Tables[1].Rows.Count > 0)
                {
                    first_url = DsCourseAndStories.Tables[1].Rows[0]["Email"].ToString();

                    FeedbackDescription = DsCourseAndStories.Tables[1].Rows[0]["FeedbackDescription"].ToString();
                    FirstName = DsCourseAndStories.Tables[1].Rows[0]["FirstName"].ToString() + " " + DsCourseAndStories.Tables[1].Rows[0]["LastName"].ToString();
                    city = DsCourseAndStories.Tables[1].Rows[0]["Country"].ToString() + "-" + DsCourseAndStories.Tables[1].Rows[0]["City"].ToString();
                    Imagepath = DsCourseAndStories.Tables[1].Rows[0]["ProfilePhoto"].ToString();

                    string complete_url = strpath + "/" + first_url + "/profileimages/" + Imagepath;
                    
                    // The same 100-character rule with a "..." suffix applies to every slot.
                    if (FeedbackDescription.Length > 100) FeedbackDescription = FeedbackDescription.Substring(0, 100) + "...";

                    first_disc.InnerText = FeedbackDescription;
                    first_tutor_name.InnerText = FirstName;
                    first_city.InnerText = city;

                    



                    // Falls back to the default profile picture when no file exists at the mapped
                    // path.
                    if (File.Exists(Server.MapPath(complete_url)))
                        first_tutor_img.Src = complete_url;
                    else
                        first_tutor_img.Src = "/img/profileimage.jpg";



                    //second div

                    if (DsCourseAndStories.Tables[1].Rows.Count > 1)
                    {
                        // The second slot is filled only when table 1 has at least two rows.
                        second_url = DsCourseAndStories.Tables[1].Rows[1]["Email"].ToString();


                        second_FeedbackDescription = DsCourseAndStories.Tables[1].Rows[1]["FeedbackDescription"].ToString();
                        second_FirstName = DsCourseAndStories.Tables[1].Rows[1]["FirstName"].ToString() + " " + DsCourseAndStories.Tables[1].Rows[1]["LastName"].ToString();
                        second_cityName = DsCourseAndStories.Tables[1].Rows[1]["Country"].ToString() + "-" + DsCourseAndStories.Tables[1].Rows[1]["City"].ToString();
                        Imagepath = DsCourseAndStories.Tables[1].Rows[1]["ProfilePhoto"].ToString();


                        complete_url = strpath + "/" + second_url + "/profileimages/" + Imagepath;


                        if (second_FeedbackDescription.Length > 100) second_FeedbackDescription = second_FeedbackDescription.Substring(0, 100) + "...";

                        second_disc.InnerText = second_FeedbackDescription;
                        second_tutor_name.InnerText = second_FirstName;
                        second_city.InnerText = second_cityName;



                        if (File.Exists(Server.MapPath(complete_url)))
                            second_tutor_img.Src = complete_url;
                        else
                            second_tutor_img.Src = "/img/profileimage.jpg";
                    }


                    //third div

                    if (DsCourseAndStories.Tables[1].Rows.Count > 2)
                    {


                        // The third slot needs at least three rows. Rows beyond the third never
                        // appear.
                        third_url = DsCourseAndStories.Tables[1].Rows[2]["Email"].ToString();

                        third_FeedbackDescription = DsCourseAndStories.Tables[1].Rows[2]["FeedbackDescription"].ToString();
                        third_FirstName = DsCourseAndStories.Tables[1].Rows[2]["FirstName"].ToString() + " " + DsCourseAndStories.Tables[1].Rows[2]["LastName"].ToString();
                        third_cityName = DsCourseAndStories.Tables[1].Rows[2]["Country"].ToString() + "-" + DsCourseAndStories.Tables[1].Rows[2]["City"].ToString();
                        Imagepath = DsCourseAndStories.Tables[1].Rows[2]["ProfilePhoto"].ToString();


                        complete_url = strpath + "/" + third_url + "/profileimages/" + Imagepath;
                        if (third_FeedbackDescription.Length > 100) third_FeedbackDescription = third_FeedbackDescription.Substring(0, 100) + "...";

                        third_disc.InnerText = third_FeedbackDescription;
                        third_tutor_name.InnerText = third_FirstName;
                        third_city.InnerText = third_cityName;

                       

                        if (File.Exists(Server.MapPath(complete_url)))
                            third_tutor_img.Src = complete_url;
                        else
                            third_tutor_img.Src = "/img/profileimage.jpg";
                    }

                }


             
            }
            catch (Exception)
            { }

        }

        /// <summary>
        /// Keeps the signed-in account in the session under a single key, so it lasts across
        /// requests of the same session.
        /// </summary>
        private LoggedUserAccount LoggedAccount
        {
            // When nothing is stored, this returns a fresh, unsaved LoggedUserAccount instead of
            // null. Changes to that fresh object are lost unless it is assigned back through the
            // setter.
            get
            {
                if (Session["LoggedUserAccount"] != null)
                {
                    return (LoggedUserAccount)Session["LoggedUserAccount"];
                }
                else
                    return new LoggedUserAccount();
            }
            // Stores the given reference as is. Assigning null makes later reads return a fresh
            // empty account.
            set
            {
                Session["LoggedUserAccount"] = value;
            }
        }

    }
}
