/*
 * Shows search results for the keyword and type stored in Session["SearchKeyword"] as a two-item
 * list. For type course it records the search with the visitor's name or Anonymous and IP, gets
 * rows from BLtopcourseslist.searchlist, and adds computed image and page URLs to each row before
 * binding rpt_searchList. For type profile it does the same for user profiles into
 * rpt_profilesearchList, without recording the search. RebuildUrl turns names and titles into
 * hyphenated URL parts. One of three containers is shown: course results, profile results, or the
 * no-results message.
 */
using BLWelbefen.classes;
using ZennoRio.classes;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace TaldaNex.courses
{
    public partial class search : System.Web.UI.Page
    {
        BLtopcourseslist topCoursesListBLObj = null;
        string SearchText = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPageRequestValid())
            {
                this.Page.Title = "Buscar cursos - Welbefen";
                // There is no IsPostBack check, so the search runs, and for courses is recorded
                // again, on every request to the page.
                searchlist();
            }

        }
        public void searchlist()
        {
            topCoursesListBLObj = new BLtopcourseslist();
            string categoryname, Email, ProfileImage, Coursetitle, Firstname, LastName, UserPhotoUrl;
            var dirpath = CommonConfig.RootPath;
            List<string> values = Session["SearchKeyword"] as List<string>;
            // The session list holds the keyword at index 0 and the type, course or profile, at
            // index 1.
            string keyword = values[0];
            string type = values[1];
            // Any other type, or an empty keyword, leaves all three containers untouched and binds
            // nothing.
            if (!string.IsNullOrEmpty(keyword) && type == "course")
            {
                hf_searchtext.Value = keyword;
                if (LoggedAccount.User_Id > 0)
                    SearchText = LoggedAccount.FirstName + LoggedAccount.LastName;
                else
                    SearchText = "Anonymous";

                string userip = GetUserIP();
                // Only the text before the first colon is kept, so a host:port value is cut down
                // to the host.
                string[] ip = userip.Split(':');
                topCoursesListBLObj.SaveSearchWord(keyword, ip[0], SearchText);

                DataSet dss = topCoursesListBLObj.searchlist("GetsearchList", keyword, 1, 6);

                if (dss.Tables.Count > 0)
                {
                    if (dss.Tables[0].Rows.Count > 0)
                    {
                        SearchResults.Style.Add("display", "block");
                        SearchResultsProfile.Style.Add("display", "none");
                        SearchResultsnone.Style.Add("display", "none");
                        // These four columns are filled below and exist only in this in-memory
                        // table, for the repeater markup to bind to.
                        dss.Tables[0].Columns.Add(new DataColumn("ProfileImageUrl"));
                        dss.Tables[0].Columns.Add(new DataColumn("CoursePageUrl"));
                        dss.Tables[0].Columns.Add(new DataColumn("ProfilePageUrl"));
                        dss.Tables[0].Columns.Add(new DataColumn("CategoryImage"));
                        for (int i = 0; i <= dss.Tables[0].Rows.Count - 1; i++)
                        {
                            Email = dss.Tables[0].Rows[i]["Email"].ToString();
                            ProfileImage = dss.Tables[0].Rows[i]["ProfilePhoto"].ToString();
                            categoryname = dss.Tables[0].Rows[i]["categoryname"].ToString();
                            // Title and names are slugged with RebuildUrl because they go into the
                            // course and profile URLs built below.
                            Coursetitle = RebuildUrl(dss.Tables[0].Rows[i]["Title"].ToString(), 300);
                            Firstname = RebuildUrl(dss.Tables[0].Rows[i]["FirstName"].ToString(), 300);
                            LastName = RebuildUrl(dss.Tables[0].Rows[i]["LastName"].ToString(), 300);
                            dss.Tables[0].Rows[i]["CategoryImage"] = GetCategoryLogo(categoryname);
                            UserPhotoUrl = dirpath + "/" + Email + "/profileimages/" + ProfileImage;
                            // The stored photo path is used only if the file exists on disk; a
                            // missing file or an empty ProfilePhoto falls back to the default
                            // image.
                            if (File.Exists(Server.MapPath(UserPhotoUrl)))
                                dss.Tables[0].Rows[i]["ProfileImageUrl"] = UserPhotoUrl;
                            else
                                dss.Tables[0].Rows[i]["ProfileImageUrl"] = "/img/profileimage.jpg";
                            // Example: category Música, title Curso de Guitarra: Nivel 1! and
                            // Course_Id 42 give /cursos/música/curso-de-guitarra-nivel-1/42,
                            // because \w also matches accented letters.
                            dss.Tables[0].Rows[i]["CoursePageUrl"] = "/cursos/" + RebuildUrl(categoryname, 300) + "/" + Coursetitle + "/" + dss.Tables[0].Rows[i]["Course_Id"].ToString();
                            // For FirstName Ana María, LastName López and User_Id 7 the result is
                            // /perfil/ana-maría-lópez/7.
                            dss.Tables[0].Rows[i]["ProfilePageUrl"] = "/perfil/" + Firstname + "-" + LastName + "/" + dss.Tables[0].Rows[i]["User_Id"].ToString();
                        }

                        rpt_searchList.DataSource = dss.Tables[0].DefaultView;
                        rpt_searchList.DataBind();
                    }
                    else
                    {
                        SearchResults.Style.Add("display", "none");
                        SearchResultsProfile.Style.Add("display", "none");
                        SearchResultsnone.Style.Add("display", "block");
                        SearchResultsnone.InnerHtml = "<div style='text-align:center;height:150px;line-height:150px;'>" + "Lo sentimos, no hemos encontrado ningún curso que se relacione a lo que buscas." + "</div>";
                    }
                }


            }
            //If perfil
            else if (!string.IsNullOrEmpty(keyword) && type == "profile")
            {
                hf_searchtext.Value = keyword;
                // This branch uses the GetsearchListProfile name and only adds the image and
                // profile URL columns.
                DataSet dss = topCoursesListBLObj.searchlist("GetsearchListProfile", keyword, 1, 6);
                if (dss.Tables.Count > 0)
                {
                    if (dss.Tables[0].Rows.Count > 0)
                    {
                        SearchResults.Style.Add("display", "none");
                        SearchResultsProfile.Style.Add("display", "block");
                        SearchResultsnone.Style.Add("display", "none");
                        dss.Tables[0].Columns.Add(new DataColumn("ProfileImageUrl"));
                        dss.Tables[0].Columns.Add(new DataColumn("ProfilePageUrl"));
                        for (int i = 0; i <= dss.Tables[0].Rows.Count - 1; i++)
                        {
                            Email = dss.Tables[0].Rows[i]["Email"].ToString();
                            ProfileImage = dss.Tables[0].Rows[i]["ProfilePhoto"].ToString();
                            Firstname = RebuildUrl(dss.Tables[0].Rows[i]["FirstName"].ToString(), 300);
                            LastName = RebuildUrl(dss.Tables[0].Rows[i]["LastName"].ToString(), 300);
                            UserPhotoUrl = dirpath + "/" + Email + "/profileimages/" + ProfileImage;
                            if (File.Exists(Server.MapPath(UserPhotoUrl)))
                                dss.Tables[0].Rows[i]["ProfileImageUrl"] = UserPhotoUrl;
                            else
                                dss.Tables[0].Rows[i]["ProfileImageUrl"] = "/img/profileimage.jpg";

                            dss.Tables[0].Rows[i]["ProfilePageUrl"] = "/perfil/" + Firstname + "-" + LastName + "/" + dss.Tables[0].Rows[i]["User_Id"].ToString();
                        }

                        rpt_profilesearchList.DataSource = dss.Tables[0].DefaultView;
                        rpt_profilesearchList.DataBind();
                    }
                    else
                    {
                        SearchResults.Style.Add("display", "none");
                        SearchResultsProfile.Style.Add("display", "none");
                        SearchResultsnone.Style.Add("display", "block");
                        SearchResultsnone.InnerHtml = "<div style='text-align:center;height:150px;line-height:150px;'>" + "Lo sentimos, no hemos encontrado ningún curso que se relacione a lo que buscas." + "</div>";
                    }
                }
            }
        }


        /// <summary>
        /// The match is exact and case-sensitive; any category other than these four gets an empty
        /// string.
        /// </summary>
        public string GetCategoryLogo(string categoryname)
        {
            var categoryname1 = categoryname;
            switch (categoryname1)
            {
                case "Música": return "Raudifono";
                case "Fotografía": return "Rcamara";
                case "Cocina": return "Rolla";
                case "Negocios": return "Rmaleta";
            }
            return "";
        }

        /// <summary>
        /// Lowercases the text, keeps only runs of word characters, and joins them with hyphens
        /// while the total fits in maxLength.
        /// </summary>
        public string RebuildUrl(string title, int maxLength)
        {
            var matches = System.Text.RegularExpressions.Regex.Match(title.ToLower(), @"[\w]+");
            var result = new System.Text.StringBuilder("");
            var stop = false;

            while (matches.Success && !stop)
            {
                // The length test counts hyphens already appended but not the new one, so the
                // trimmed result never exceeds maxLength. Example with maxLength 10 and abc defgh
                // ijk: abc- (4), then 4+5=9 fits, giving abc-defgh- (10); 10+3 does not fit, so
                // the result is abc-defgh.
                if ((result.Length + matches.Value.Length) <= maxLength)
                {
                    result.Append(matches.Value + "-");
                }
                else
                {
                    stop = true;
                    // A first word longer than maxLength is cut to maxLength characters, so
                    // abcdefghijklm with 10 gives abcdefghij; later words are never added once
                    // stop is set.
                    if (result.Length == 0)
                    {
                        result.Append(matches.Value.Substring(0, maxLength));
                    }
                }
                matches = matches.NextMatch();
            }
            // This drops the hyphen left after the last appended word. Text with no word
            // characters yields an empty string.
            if (result.Length > 0 && result[result.Length - 1] == '-')
            {
                result.Remove(result.Length - 1, 1);
            }
            return (result.ToString());
        }

        #region Private Business Objects
        /// <summary>
        /// Returns a fresh account when the session is empty, so searches by visitors who are not
        /// signed in still work and are logged as Anonymous.
        /// </summary>
        private ZennoRio.classes.LoggedUserAccount LoggedAccount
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
        #endregion
        //validate page request
        private bool IsPageRequestValid()
        {
            if (Session["SearchKeyword"] != null)
            {
                return true;
            }
            else
            {
                // Without a stored keyword there is nothing to show, so the request ends with a
                // redirect to /404.
                Response.Redirect("/404", true);
                return false;
            }
        }
        private string GetUserIP()
        {
            // The forwarded header, when present, wins over the direct connection address and is
            // returned exactly as sent.
            return Request.ServerVariables["HTTP_X_FORWARDED_FOR"] ??
                Request.ServerVariables["REMOTE_ADDR"];
        }
    }
}
