/*
 * Shows the signed-in user's wishlist: Page_Load checks the session user and then binds the
 * wishlist courses into rptMyWishlist. Each bound row decides whether its enroll entry stays
 * visible. Removing a course deletes it for the user and rebinds the whole list. RebuildUrl and
 * GetCategoryLogo are public helpers that turn a title into a hyphenated slug and a category name
 * into an icon name.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZennoRio.classes;
using BLWelbefen.classes;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace TaldaNex.dashboard
{
    public partial class whislist : System.Web.UI.Page
    {
        BLCourse objblcourse = new BLCourse();
        protected void Page_Load(object sender, EventArgs e)
        {

            Page.Title = "Lista de deseos - Welbefen";

            if (IsPageValidRequest())
            {
                if (!IsPostBack)
                {
                    // FindControl looks up editdiv on the master page; it is made visible only on
                    // the first load.
                    HtmlGenericControl editdiv = (HtmlGenericControl)Master.FindControl("editdiv");
                    editdiv.Visible = true;
                    BindWishlistclasses();
                }
            }
        }


        /// <summary>
        /// An empty wishlist shows aprendediv and the message div. The repeater is bound either
        /// way, so an empty result renders no rows.
        /// </summary>
        private void BindWishlistclasses()
        {
            DataSet ds = objblcourse.GetMyWishlist(LoggedAccount.User_Id);
            if (ds.Tables[0].Rows.Count > 0)
            {
                divMyWhishlistCourses.Style.Add("display", "none");
            }
            else
            {
                aprendediv.Visible = true;
                divMyWhishlistCourses.Style.Add("display", "block");
                divMyWhishlistCourses.InnerHtml = "<div style='text-align:center;height:110px;line-height:110px;'>Aún no has añadido ningún curso a tu lista de deseos.</div>";
            }

            rptMyWishlist.DataSource = ds.Tables[0].DefaultView;
            rptMyWishlist.DataBind();
        }

        /// <summary>
        /// The enroll entry is hidden for a course in the CartData list of the session or one the
        /// signed-in user is already enrolled in.
        /// </summary>
        protected void rptMyWishlist_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                HtmlGenericControl li_enroll = e.Item.FindControl("li_enroll") as HtmlGenericControl;
                li_enroll = e.Item.FindControl("li_enroll") as HtmlGenericControl;

                DataRowView rowView = e.Item.DataItem as DataRowView;
                int course_id = 0;
                int.TryParse(rowView.Row["Course_Id"].ToString(), out course_id);

                bool IsPurchased = false;
                if (li_enroll != null && course_id > 0)
                {
                    if (Session["CartData"] != null)
                    {
                        // CartData is read as a List<string> of course ids, so the id is compared
                        // as text.
                        List<string> lstCouseIds = (List<string>)Session["CartData"];
                        if (lstCouseIds.Contains(course_id.ToString())) IsPurchased = true;
                    }
                    // The database lookup runs only when the cart didn't match and a user is
                    // signed in; any returned row counts as already enrolled.
                    if (!IsPurchased && LoggedAccount.User_Id > 0)
                    {
                        DataSet ds = objblcourse.LearningsData(course_id, LoggedAccount.User_Id);
                        if (ds.Tables[0].Rows.Count > 0) IsPurchased = true;

                    }

                }
                if (IsPurchased) li_enroll.Visible = false;
                else if (!IsPurchased) li_enroll.Visible = true;

            }
        }

        protected void lbwishlistremove_click(object sender, EventArgs e)
        {
            // The course id comes from hdnCourseId in the same repeater item, reached through the
            // button's Parent, so the button must sit directly in the item. int.Parse throws on an
            // empty value.
            HiddenField hf = (HiddenField)((RepeaterItem)((LinkButton)sender).Parent).FindControl("hdnCourseId");
            string Id = hf.Value;
            objblcourse.RemoveWishlist(LoggedAccount.User_Id, int.Parse(Id));
            BindWishlistclasses();
        }


        /// <summary>
        /// Maps exact, case- and accent-sensitive category names to an icon name; unmatched names
        /// get the same icon as Negocios.
        /// </summary>
        public string GetCategoryLogo(string categoryname)
        {
            switch (categoryname)
            {
                case "Música":
                    return "Raudifono";
                case "Fotografía":
                    return "Rcamara";
                case "Comida":
                    return "Rolla";
                case "Negocios":
                    return "Rmaleta";
                default:
                    return "Rmaleta";
            }

        }
        /// <summary>
        /// Users who aren't signed in are sent to /login, and the response ends there.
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

        /// <summary>
        /// Returns a new LoggedUserAccount when the session holds none, so callers check User_Id
        /// instead of null.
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

            set { Session["LoggedUserAccount"] = value; }


        }
        /// <summary>
        /// Same slug rule as the admin page: lowercase word runs joined with hyphens within
        /// maxLength. 'Curso de Música' with maxLength 8 gives 'curso-' (6), then 6 + 2 = 8 still
        /// fits 'de', then 'música' doesn't fit, so the result is 'curso-de'.
        /// </summary>
        public string RebuildUrl(string title, int maxLength)
        {
            Match m = Regex.Match(title.ToLower(), @"[\w]+");
            System.Text.StringBuilder newTitle = new System.Text.StringBuilder("");

            bool maxLengthExceeded = false;
            while (m.Success && !maxLengthExceeded)
            {
                if (newTitle.Length + m.Value.Length <= maxLength)
                {
                    newTitle.Append(m.Value + "-");
                }
                else
                {
                    maxLengthExceeded = true;
                    if (newTitle.Length == 0) newTitle.Append(m.Value.Substring(0, maxLength));
                }
                m = m.NextMatch();
            }

            if (newTitle.Length > 0 && newTitle[newTitle.Length - 1] == '-') newTitle.Remove(newTitle.Length - 1, 1);

            return newTitle.ToString();
        }

    }
}
