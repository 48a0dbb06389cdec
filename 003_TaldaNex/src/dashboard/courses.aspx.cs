/*
 * Sets the page title and, through IsPageValidRequest, sends visitors without a signed-in account
 * to /login. It binds no data, so the rest comes from markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using BLWelbefen.classes;
using System.Data.SqlClient;
using ZennoRio.classes;
using ZennoRio;

namespace TaldaNex.dashboard
{
    public class Messages : System.Web.UI.Page
    {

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
        #region [Events]
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "Cursos Que Estoy Enseñando - Welbefen";
            if (IsPageValidRequest())
            {
                if (!IsPostBack)
                {
                }
            }
        }

        #endregion [Events]
        #region [Validators]

        /// <summary>
        /// True only when the session account has a positive User_Id. Redirect with true ends the
        /// request, so false is not normally seen by the caller.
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
    }
}
