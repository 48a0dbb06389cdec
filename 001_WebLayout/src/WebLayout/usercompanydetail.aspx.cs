using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using B2BBLFE.Classes;
using B2BPLFE.Classes;

namespace WebLayout
{
    public partial class usercompanydetail :Page
    {
        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                PageLoadData();
            }
        }

        #endregion

        #region Common Methods


        private void PageLoadData()
        {
            HtmlGenericControl divNav = (HtmlGenericControl)this.Page.Master.FindControl("span_navigation");
            if (divNav != null)
            {
                divNav.InnerHtml = "You're here : <a href='/'>Home</a> <span class='page_nav_seperator'>&nbsp;</span> My Account <span class='page_nav_seperator'>&nbsp;</span>  Company Details";
            }
        }

        #endregion
    }
}
