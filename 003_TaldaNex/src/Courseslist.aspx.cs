/*
 * Renders a catalogue page of course cards, choosing what to list from the categoryname and filter
 * query-string values. On the first request Page_Load calls loadcourses. loadcourses first sets
 * the filter links and tab colours through BindFilterByLinks or filterbycourse, which both call
 * GetStyleClassName, and then fills the card repeater through top12couseslist or SortingList. Both
 * fetchers take a page of 6 rows for the page number in PageIndex, add computed image, link and
 * logo columns to each row, and switch between the list panel and an empty-list message.
 * GetStyleClassName also writes hfcategory and the page title, so any later assignment in
 * loadcourses overwrites them.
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
using System.Text.RegularExpressions;
using System.Text;

namespace TaldaNex
{
    public partial class courseslist : System.Web.UI.Page
    {
        /// <summary>
        /// Business-layer object that each list fetch replaces with a fresh instance, so no state
        /// carries between calls.
        /// </summary>
        BLtopcourseslist topCoursesListBLObj = null;
        DataSet topCoursesListDSObj = null;

        /// <summary>
        /// Sets the default title before loadcourses runs, because the category paths in
        /// loadcourses and GetStyleClassName replace it.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "Cursos - Welbefen";
            // Postbacks do not call loadcourses, so the list and the filter links are not rebuilt
            // on them.
            if (!IsPostBack)
            {
                loadcourses();
            }
        }

        #region Filter cources

        /// <summary>
        /// Selecting 12 rows in courseslist
        /// </summary>
        public void top12couseslist(string cat_name)
        {
            // Loads the asked page of 6 courses for the given business-layer list name, then adds the link and image columns each repeater item needs.
            topCoursesListBLObj = new BLtopcourseslist();
            string categname, appRootPath, createdby, imagerandomidstring, imagetype, profile, CourseTitle, FirstName, LastName;
            // Virtual prefix shared by every per-user image path built below.
            string CommonRootPath = CommonConfig.RootPath;
            DataSet top12Ds = topCoursesListBLObj.top12courseslist(cat_name, PageIndex, 6);

            // A DataSet with no tables changes neither panel. A table with zero rows shows the
            // message in the else branch instead.
            if (top12Ds.Tables.Count > 0)
            {
                if (top12Ds.Tables[0].Rows.Count > 0)
                {
                    // Shows the card container and hides the empty message. Both branches switch
                    // the two panels together.
                    viewtop12courseslist.Style.Add("display", "block");
                    viewtop12courseslistnone.Style.Add("display", "none");
                    //Adding New Columns

                    top12Ds.Tables[0].Columns.Add(new DataColumn("CourseImageUrl"));
                    top12Ds.Tables[0].Columns.Add(new DataColumn("ProfileImageUrl"));
                    top12Ds.Tables[0].Columns.Add(new DataColumn("CoursePageUrl"));
                    top12Ds.Tables[0].Columns.Add(new DataColumn("ProfilePageUrl"));
                    top12Ds.Tables[0].Columns.Add(new DataColumn("CategoryImage"));

                    // Each row is completed in place before binding. SortingList repeats the same
                    // loop body.
                    for (int i = 0; i <= top12Ds.Tables[0].Rows.Count - 1; i++)
                    {
                        // The creator's Email value is used as a folder name in both image paths
                        // below.
                        createdby = top12Ds.Tables[0].Rows[i]["Email"].ToString();
                        imagerandomidstring = top12Ds.Tables[0].Rows[i]["PromoImageRandom_Id"].ToString();
                        imagetype = top12Ds.Tables[0].Rows[i]["PromoImageType"].ToString();
                        profile = top12Ds.Tables[0].Rows[i]["ProfilePhoto"].ToString();
                        categname = top12Ds.Tables[0].Rows[i]["categoryname"].ToString();

                        // Titles and names become URL slugs capped at 300 characters, e.g.
                        // "Guitarra Básica" becomes "guitarra-básica".
                        CourseTitle = RebuildUrl(top12Ds.Tables[0].Rows[i]["Title"].ToString(), 300);
                        FirstName = RebuildUrl(top12Ds.Tables[0].Rows[i]["FirstName"].ToString(), 300);
                        LastName = RebuildUrl(top12Ds.Tables[0].Rows[i]["LastName"].ToString(), 300);

                        // categoryname is matched here against capitalised, accented display
                        // names, e.g. "Fotografía" gives "Rcamara".
                        top12Ds.Tables[0].Rows[i]["CategoryImage"] = GetCategoryLogo(categname);

                        // Promo image path is the root, then the creator email, then the random id
                        // with PromoImageType appended directly and no separator added.
                        appRootPath = CommonRootPath + "/" + createdby + "/courses/promoimages/" + imagerandomidstring + imagetype;
                        string appRootPath1 = CommonRootPath + "/" + createdby + "/profileimages/" + profile;

                        // Server.MapPath turns the virtual path into a disk path so the file's
                        // presence can be checked. A missing image falls back to the shared
                        // placeholder, so each card still gets an image URL.
                        if (File.Exists(Server.MapPath(appRootPath)))
                            top12Ds.Tables[0].Rows[i]["CourseImageUrl"] = appRootPath;
                        else
                            top12Ds.Tables[0].Rows[i]["CourseImageUrl"] = "/img/courseimage.jpg";

                        if (File.Exists(Server.MapPath(appRootPath1)))
                            top12Ds.Tables[0].Rows[i]["ProfileImageUrl"] = appRootPath1;
                        else
                            top12Ds.Tables[0].Rows[i]["ProfileImageUrl"] = "/img/profileimage.jpg";

                        // Course link is /cursos/<category slug>/<title slug>/<Course_Id>, e.g.
                        // category "Música", title "Guitarra Básica" and id 12 give
                        // "/cursos/música/guitarra-básica/12".
                        top12Ds.Tables[0].Rows[i]["CoursePageUrl"] = "/cursos/" + RebuildUrl(categname, 300) + "/" + CourseTitle + "/" + top12Ds.Tables[0].Rows[i]["Course_Id"].ToString();
                        // Profile link joins the two name slugs with a hyphen before User_Id. An
                        // empty last name leaves a trailing hyphen on the name part.
                        top12Ds.Tables[0].Rows[i]["ProfilePageUrl"] = "/perfil/" + FirstName + "-" + LastName + "/" + top12Ds.Tables[0].Rows[i]["User_Id"].ToString();
                    }
                    // Binding the DefaultView exposes both the original and the five computed
                    // columns to the repeater.
                    rpt_viewtop12courseslist.DataSource = top12Ds.Tables[0].DefaultView;
                    rpt_viewtop12courseslist.DataBind();
                }
                else
                {
                    viewtop12courseslist.Style.Add("display", "none");
                    viewtop12courseslistnone.Style.Add("display", "block");
                    viewtop12courseslistnone.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'> Los cursos no disponibles para esta categoría.</div>";
                }
            }
        }

        /// <summary>
        /// Getting Corresponding Logo image for given Category
        /// </summary>
        public string GetCategoryLogo(string categoryname)
        {
            // Exact, case-sensitive match. Any other name, including lowercase forms such as
            // "música", returns the same token as "Negocios".
            switch(categoryname)
            {
                case "Música":return "Raudifono";
                case "Fotografía": return "Rcamara";
                case "Cocina": return "Rolla";
                case "Negocios": return "Rmaleta";
                default: return "Rmaleta";
            }
        }

        /// <summary>
        /// To buid a url based on the parameter passed
        /// </summary>
        public string RebuildUrl(string title, int maxLength)
        {
            // Lower-cases the input and takes each run of word characters, so spaces and
            // punctuation act only as separators and are dropped. A null title throws here.
            Match m = Regex.Match(title.ToLower(), "[\\w]+");
            StringBuilder url = new StringBuilder("");
            bool reachedLimit = false;
            // Words are appended with a trailing hyphen until the next word would push the length
            // past maxLength. The hyphens are not counted in that check.
            while (m.Success && !reachedLimit)
            {
                // With maxLength 8, "Abcd Efgh" gives "abcd-" (length 5). The next check is 5 + 4
                // = 9 > 8, which stops the loop, and the result is "abcd".
                if (url.Length + m.Value.Length <= maxLength)
                {
                    url.Append(m.Value + "-");
                }
                else
                {
                    reachedLimit = true;
                    // If the first word alone is too long, it is cut to maxLength characters
                    // rather than returning an empty slug.
                    if (url.Length == 0)
                        url.Append(m.Value.Substring(0, maxLength));
                }
                m = m.NextMatch();
            }
            // Removes the single hyphen left after the last appended word. Input with no word
            // characters returns an empty string.
            if (url.Length > 0 && url[url.Length - 1] == '-')
                url.Remove(url.Length - 1, 1);
            return url.ToString();
        }

        #endregion


        /// <summary>
        /// The page of the list that the pager links ask for (?page=), 1 when absent.
        /// </summary>
        protected int PageIndex
        {
            get
            {
                int page;
                // Missing, non-numeric, zero or negative values all give 1, e.g. "?page=3" gives 3
                // and "?page=-2" gives 1.
                return int.TryParse(Request.QueryString["page"], out page) && page > 1 ? page : 1;
            }
        }

        /// <summary>
        /// True only when the query string carries a via key, whatever its value.
        /// </summary>
        private bool IsPageRequestValid()
        {
            if (Request.QueryString["via"] != null)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Same row completion and panel switching as top12couseslist, but the business-layer call
        /// takes an action name plus the normalised category. This lets one method serve the
        /// category, most-viewed, popular, free, paid and new listings.
        /// </summary>
        public void SortingList(string ActionName,string categoryName)
        {
            topCoursesListBLObj = new BLtopcourseslist();
            string categname, appRootPath, createdby, imagerandomidstring, imagetype, profile, CourseTitle, FirstName, LastName;
            
            int RecordCount = 0;
            string CommonRootPath = CommonConfig.RootPath;
            DataSet top12Ds = topCoursesListBLObj.SortingList(ActionName,getCategoryName(categoryName), PageIndex, 6);

            if (top12Ds.Tables.Count > 0)
            {
                if (top12Ds.Tables[0].Rows.Count > 0)
                {
                    viewtop12courseslist.Style.Add("display", "block");
                    viewtop12courseslistnone.Style.Add("display", "none");
                    //Adding New Columns

                    top12Ds.Tables[0].Columns.Add(new DataColumn("CourseImageUrl"));
                    top12Ds.Tables[0].Columns.Add(new DataColumn("ProfileImageUrl"));
                    top12Ds.Tables[0].Columns.Add(new DataColumn("CoursePageUrl"));
                    top12Ds.Tables[0].Columns.Add(new DataColumn("ProfilePageUrl"));
                    top12Ds.Tables[0].Columns.Add(new DataColumn("CategoryImage"));

                    for (int i = 0; i <= top12Ds.Tables[0].Rows.Count - 1; i++)
                    {
                        createdby = top12Ds.Tables[0].Rows[i]["Email"].ToString();
                        imagerandomidstring = top12Ds.Tables[0].Rows[i]["PromoImageRandom_Id"].ToString();
                        imagetype = top12Ds.Tables[0].Rows[i]["PromoImageType"].ToString();
                        profile = top12Ds.Tables[0].Rows[i]["ProfilePhoto"].ToString();
                        categname = top12Ds.Tables[0].Rows[i]["categoryname"].ToString();

                        CourseTitle = RebuildUrl(top12Ds.Tables[0].Rows[i]["Title"].ToString(), 300);
                        FirstName = RebuildUrl(top12Ds.Tables[0].Rows[i]["FirstName"].ToString(), 300);
                        LastName = RebuildUrl(top12Ds.Tables[0].Rows[i]["LastName"].ToString(), 300);

                        top12Ds.Tables[0].Rows[i]["CategoryImage"] = GetCategoryLogo(categname);

                        // Same path layout and placeholder fallback as in top12couseslist.
                        appRootPath = CommonRootPath + "/" + createdby + "/courses/promoimages/" + imagerandomidstring + imagetype;
                        string appRootPath1 = CommonRootPath + "/" + createdby + "/profileimages/" + profile;

                        if (File.Exists(Server.MapPath(appRootPath)))
                            top12Ds.Tables[0].Rows[i]["CourseImageUrl"] = appRootPath;
                        else
                            top12Ds.Tables[0].Rows[i]["CourseImageUrl"] = "/img/courseimage.jpg";
                        
                        if (File.Exists(Server.MapPath(appRootPath1)))
                            top12Ds.Tables[0].Rows[i]["ProfileImageUrl"] = appRootPath1;
                        else
                            top12Ds.Tables[0].Rows[i]["ProfileImageUrl"] = "/img/profileimage.jpg";

                        top12Ds.Tables[0].Rows[i]["CoursePageUrl"] = "/cursos/" + RebuildUrl(categname, 300) + "/" + CourseTitle + "/" + top12Ds.Tables[0].Rows[i]["Course_Id"].ToString();
                        top12Ds.Tables[0].Rows[i]["ProfilePageUrl"] = "/perfil/" + FirstName + "-" + LastName + "/" + top12Ds.Tables[0].Rows[i]["User_Id"].ToString();
                    }
                    rpt_viewtop12courseslist.DataSource = top12Ds.Tables[0].DefaultView;
                    rpt_viewtop12courseslist.DataBind();
                }
                else
                {
                    viewtop12courseslist.Style.Add("display", "none");
                    viewtop12courseslistnone.Style.Add("display", "block");
                    viewtop12courseslistnone.InnerHtml = "<div style='text-align:center;height:90px;line-height:90px;'> Los cursos no disponibles para esta categoría.</div>";
                }
            }
        }
        /// <summary>
        /// Dispatches on the query string. categoryname alone selects a category listing,
        /// categoryname with filter selects a filtered listing, and anything else shows all
        /// courses. In each branch the links are bound before the list is loaded, and hfcategory
        /// and hfsorting record the choice.
        /// </summary>
        public void loadcourses()
        {
            string Debug;
            string categoryName = string.Empty;
            Debug = Request.Url.AbsoluteUri;
            // Category values are compared as exact lowercase strings, and only the five values
            // below start a fetch.
            if (Request.QueryString["categoryname"] != null && Request.QueryString["filter"] == null)
            {
                BindFilterByLinks();
                categoryName = Request.QueryString["categoryname"];
                if (categoryName == "todos")
                {
                    top12couseslist("CourseListViewByPages");
                    hfcategory.Value = "todos"; hfsorting.Value = "todos";
                }
                else if (categoryName == "negocios")
                {
                    SortingList("CourseListViewByCategory", categoryName);
                    // hfcategory and the title are written again here after BindFilterByLinks
                    // already set them through GetStyleClassName.
                    hfcategory.Value = "negocios"; this.Page.Title = "Cursos - Negocios";
                }
                else if (categoryName == "cocina")
                {
                    SortingList("CourseListViewByCategory", categoryName);
                    hfcategory.Value = "cocina"; this.Page.Title = "Cursos - Cocina";
                }
                else if (categoryName == "música")
                {
                    SortingList("CourseListViewByCategory", categoryName);
                    hfcategory.Value = "música"; this.Page.Title = "Cursos - Música";
                }
                else if (categoryName == "fotografía")
                {
                    SortingList("CourseListViewByCategory", categoryName);
                    hfcategory.Value = "fotografía"; this.Page.Title = "Cursos - Fotografía";
                }
            }
            else if (Request.QueryString["filter"] != null && Request.QueryString["categoryname"] != null)
            {
                // filterbycourse marks the active filter link, and the filter value then picks the
                // business-layer action name.
                filterbycourse();
                string categoryname = Request.QueryString["categoryname"];
                categoryName = Request.QueryString["filter"];
                //Masvistos_
                if (categoryName == "másvistos")
                {
                    // For most-viewed, all categories reuse the paged all-courses list, while a
                    // single category asks for "Mostviewed".
                    if (categoryname == "todos")
                        top12couseslist("CourseListViewByPages");
                    else
                        SortingList("Mostviewed", categoryname);
                    hfsorting.Value = "todos";
                }
                //Popular_
                else if (categoryName == "populares")
                {
                    if (categoryname == "todos")
                        SortingList("GetPopularCoursesAll", categoryname);
                    else
                        SortingList("GetPopularCourses", categoryname);
                    // The title set here replaces the category title written by GetStyleClassName.
                    hfsorting.Value = "PopularCourses"; this.Page.Title = "Cursos - NuevosCursos";
                }
                //Free_
                else if (categoryName == "gratis")
                {
                    if (categoryname == "todos")
                        SortingList("GetFreeCoursesAll", categoryname);
                    else
                        SortingList("GetFreeCourses", categoryname);
                    hfsorting.Value = "FreeCourses"; this.Page.Title = "Cursos - GratisCursos";
                }
                //Paid_
                else if (categoryName == "pagados")
                {
                    if (categoryname == "todos")
                        SortingList("GetPaidCoursesAll", categoryname);
                    else
                        SortingList("GetPaidCourses", categoryname);
                    hfsorting.Value = "PaidCourses"; this.Page.Title = "Cursos - PagadosCursos";
                }
                //New_
                else if (categoryName == "nuevos")
                {
                    if (categoryname == "todos")
                        SortingList("GetNewCoursesAll", categoryname);
                    else
                        SortingList("GetNewCourses", categoryname);
                    hfsorting.Value = "NewCourses"; this.Page.Title = "Cursos - NuevosCursos";
                }
            }
            else
            {
                BindFilterByLinks();
                // With no categoryname, with or without a filter, all courses are shown.
                top12couseslist("CourseListViewByPages");
                hfcategory.Value = "todos"; hfsorting.Value = "todos";
            }
        }
        /// <summary>
        /// Points the three filter links at the current category and gives each of them the
        /// category's base class, then gives the link matching the filter the "-selected" class.
        /// The values "gratis" and "pagados" match none of the three links.
        /// </summary>
        public void filterbycourse()
        {
            if (Request.QueryString["filter"] != null && Request.QueryString["categoryname"] != null)
            {
                string categoryname = Request.QueryString["categoryname"].ToString();
                string filter = Request.QueryString["filter"].ToString();

                aFilterByMostViewed.HRef = "/cursos/" + categoryname + "/másvistos";
                aFilterByNew.HRef = "/cursos/" + categoryname + "/nuevos";
                aFilterByPopular.HRef = "/cursos/" + categoryname + "/populares";

                // Also colours the category tab and writes hfcategory and the title as side
                // effects.
                string styleClass = GetStyleClassName(categoryname);

                SetStyleClassName(aFilterByMostViewed, styleClass);
                SetStyleClassName(aFilterByNew, styleClass);
                SetStyleClassName(aFilterByPopular, styleClass);
                if (filter == "másvistos")
                    aFilterByMostViewed.Attributes.Add("class", getclassname(categoryname));
                else if (filter == "populares")
                    aFilterByPopular.Attributes.Add("class", getclassname(categoryname));
                else if (filter == "nuevos")
                    aFilterByNew.Attributes.Add("class", getclassname(categoryname));
            }
            else
            {
                aFilterByMostViewed.HRef = "/cursos/todos/másvistos";
                aFilterByNew.HRef = "/cursos/todos/nuevos";
                aFilterByPopular.HRef = "/cursos/todos/populares";

                string styleClass = GetStyleClassName("todos");

                aFilterByMostViewed.Attributes.Add("class", getclassname("todos"));
                SetStyleClassName(aFilterByNew, styleClass);
                SetStyleClassName(aFilterByPopular, styleClass);
            }
        }
        /// <summary>
        /// With no filter chosen, the most-viewed link gets the selected class by default.
        /// Query-string keys are matched case-insensitively, so "CategoryName" reads the same value
        /// checked just above.
        /// </summary>
        private void BindFilterByLinks()
        {
            if (Request.QueryString["categoryname"] != null)
            {
                string categoryName = Request.QueryString["CategoryName"].ToString();

                aFilterByMostViewed.HRef = "/cursos/" + categoryName + "/másvistos";
                aFilterByNew.HRef = "/cursos/" + categoryName + "/nuevos";
                aFilterByPopular.HRef = "/cursos/" + categoryName + "/populares";

                string styleClass = GetStyleClassName(categoryName);

                aFilterByMostViewed.Attributes.Add("class", getclassname(categoryName));
                SetStyleClassName(aFilterByNew, styleClass);
                SetStyleClassName(aFilterByPopular, styleClass);
            }
            else
            {
                aFilterByMostViewed.HRef = "/cursos/todos/másvistos";
                aFilterByNew.HRef = "/cursos/todos/nuevos";
                aFilterByPopular.HRef = "/cursos/todos/populares";

                string styleClass = GetStyleClassName("todos");

                aFilterByMostViewed.Attributes.Add("class", getclassname("todos"));
                SetStyleClassName(aFilterByNew, styleClass);
                SetStyleClassName(aFilterByPopular, styleClass);
            }
        }

        private string getclassname(string categoryName)
        {
            switch (categoryName)
            {
                case "todos": return "todos-selected";
                case "negocios": return "negocios-selected";
                case "cocina": return "cocina-selected";
                case "música": return "musica-selected";
                case "fotografía": return "fotografia-selected";
            }
            return "todos-selected";
        }

        private void SetStyleClassName(HtmlAnchor htmlAnchor, string styleClassName)
        {
           htmlAnchor.Attributes.Add("class", styleClassName);
        }

        private string GetStyleClassName(string categoryName)
        {
            switch (categoryName.ToLower())
            {
                case "todos":
                    TODOS.Style.Add("color", "#F19627"); hfcategory.Value = "todos"; return "todos";

                case "negocios":
                    NEGOCIOS.Style.Add("color", "#6966ED"); hfcategory.Value = "negocios"; this.Page.Title = "Cursos - Negocios"; return "negocios";

                case "cocina":
                    COCINA.Style.Add("color", "#ED666E"); hfcategory.Value = "cocina"; this.Page.Title = "Cursos - Cocina"; return "cocina";

                case "música":
                    MUSICA.Style.Add("color", "#49E849"); hfcategory.Value = "música"; this.Page.Title = "Cursos - Música"; return "musica";

                case "fotografía":
                    FOTOGRAFIA.Style.Add("color", "#4AE8CC"); hfcategory.Value = "fotografía"; this.Page.Title = "Cursos - Fotografía"; return "fotografia";

                default : TODOS.Style.Add("color", "#F19627"); hfcategory.Value = "todos"; return "todos";
            }
        }

        #region Get The Encoded URL Category Name
        public string getCategoryName(string categoryName)
        {
            switch (categoryName)
            {
                case "todos": return "todos";
                case "negocios": return "negocios";
                case "cocina": return "cocina";
                case "música": return "música";
                case "fotografía": return "fotografía";
            }
            return "todos";
        }
        #endregion
    }
}
