/*
 * Shows the shopping cart. On the first request, BLCourse.GetCartCourseDetails expands the course
 * keys kept in Session["CartData"] into rows that feed the repeater. Their prices are summed into
 * the total, and the signed-in user's id goes into a hidden field. An absent or empty cart hides
 * the price block and shows a message linking to the course listing, and the checkout button sends
 * the visitor to login.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace TaldaNex.courses
{
    public partial class checkout : System.Web.UI.Page
    {
        #region FormPages
        protected HtmlGenericControl divEmptyCart;
        protected Repeater rptCartCourses;
        protected HtmlGenericControl divChkoutprice;
        protected Button btnCheckout;
        protected HtmlGenericControl spanTotalPrice;
        #endregion

        #region FormMembers
        private BLWelbefen.classes.BLCourse objBLCourse;
        protected HiddenField hdnUserId;
        #endregion

        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.Page.Title = "Caja - Welbefen";
                LoadCartData();
                // When no user is signed in, the hidden field gets the id of a fresh, unsaved
                // account object.
                hdnUserId.Value = LoggedAccount.User_Id.ToString();
            }
        }
        #endregion

        #region PageMethods
        /// <summary>
        /// LoadCartData(), Method to Load Cart Data
        /// </summary>
        private void LoadCartData()
        {
            if (Session["CartData"] != null)
            {
                objBLCourse = new BLWelbefen.classes.BLCourse();
                // The session value must be a List<string>; anything else makes the cast throw.
                System.Data.DataTable dt = objBLCourse.GetCartCourseDetails((List<string>)Session["CartData"], false);
                if (dt != null && dt.Rows.Count > 0)
                {
                    divChkoutprice.Visible = true;
                    // Clears any empty-cart message the markup carries, since there are courses to
                    // list.
                    divEmptyCart.InnerHtml = "";
                    double price = 0;
                    foreach (System.Data.DataRow dr in dt.Rows)
                    {
                        // Prices are parsed from their text form and added; rows of 10 and 15.5
                        // give a total of 25.5.
                        price = price + double.Parse(dr["Price"].ToString());
                    }
                    spanTotalPrice.InnerText  = price.ToString();
                    rptCartCourses.DataSource = dt;
                    rptCartCourses.DataBind();
                }
                else
                {
                    divChkoutprice.Visible = false;
                    divEmptyCart.InnerHtml = "Tu carrito de compras está vacío. Puedes buscar clases <a href=\"/cursos\">aquí</a>";
                }
            }
            else
            {
                divChkoutprice.Visible = false;
                divEmptyCart.InnerHtml = "Tu carrito de compras está vacío. Puedes buscar clases <a href=\"/cursos\">aquí</a>";
            }
        }

        

        #endregion

        #region Button Event
        protected void btnCheckout_Click1(object sender, EventArgs e)
        {
            // Passes /cart as the redirect query value for the login page.
            Response.Redirect("/login?redirect=/cart");
        }
       

        protected void btnRemoveCart_Click(object sender, EventArgs e)
        {
            
                if (Session["CartData"] == null)
                {
                }
        }
        #endregion
        #region FormProperties
        /// <summary>
        /// LoggedAccount - Gets or sets current logged in user account details
        /// </summary>
        private ZennoRio.classes.LoggedUserAccount LoggedAccount
        {
            get
            {
                // Returns a new account rather than null when nobody is signed in.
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
        #endregion
    }
}
