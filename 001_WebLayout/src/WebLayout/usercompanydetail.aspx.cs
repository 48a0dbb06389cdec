/*
 * Lets a signed-in member view and edit their company profile. The first request sets the master
 * page breadcrumb and binds the business-type list and the saved company details. Save builds a
 * PLAdminCompany from the form, stores it through BLAdminCompany, and on success rebinds so the
 * form shows the stored values. The member id always comes from the session account table filled
 * at sign-in.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using B2BBizLayer.Classes;
using B2BBLFE.Classes;
using B2BPLFE.Classes;
using B2BPropLayer.Classes;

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
            // The breadcrumb span lives in the master page; if a master lacks it, the page simply
            // skips the breadcrumb.
            HtmlGenericControl divNav = (HtmlGenericControl)this.Page.Master.FindControl("span_navigation");
            if (divNav != null)
            {
                divNav.InnerHtml = "You're here : <a href='/'>Home</a> <span class='page_nav_seperator'>&nbsp;</span> My Account <span class='page_nav_seperator'>&nbsp;</span>  Company Details";
            }
            BindCompanyProfile();
        }

        // The business types (T0) and the member's company (T1), as the administrator's user detail page reads them.
        private void BindCompanyProfile()
        {
            DataSet ds = new BLAdminCompany().GetCompanyProfileDetail(LoggedUserId());
            if (ds.Tables.Count > 0)
            {
                ddlBusinessType.DataSource = ds.Tables[0].DefaultView;
                ddlBusinessType.DataTextField = "BusinessTypeName";
                ddlBusinessType.DataValueField = "Id";
                ddlBusinessType.DataBind();
            }
            // The company fields are filled only when a second table with a row exists; a member
            // with no company yet sees blank fields and the first business type selected.
            if (ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
            {
                txtCompanyName.Text = ds.Tables[1].Rows[0]["CompanyName"].ToString();
                txtCompanyIntroduction.Text = ds.Tables[1].Rows[0]["CompanyIntroduction"].ToString();
                // Business types must already be bound here, since SelectedValue picks from the
                // existing items.
                ddlBusinessType.SelectedValue = ds.Tables[1].Rows[0]["BusinessType_Id"].ToString();
                txtMiniWebName.Text = ds.Tables[1].Rows[0]["CompanyMiniWebName"].ToString();
                // Example: logo "a.png" and RandomId "r1" give the src
                // /ImageHandler.ashx?file=a.png&file_location=/Uploads/r1/CompanyLogo&h=100&w=100.
                if (ds.Tables[1].Rows[0]["CompanyLogo"].ToString().Length > 0)
                    divPhoto.InnerHtml = "<img src='/ImageHandler.ashx?file=" + ds.Tables[1].Rows[0]["CompanyLogo"].ToString() +
                        "&file_location=/Uploads/" + ds.Tables[1].Rows[0]["RandomId"].ToString() + "/CompanyLogo&h=100&w=100' alt='' />";
            }
        }

        private int LoggedUserId()
        {
            // Response.Redirect ends the request here, so the cast below runs only when an account
            // is in session.
            if (Session["LoggedAccount"] == null)
                Response.Redirect("/signin.html");
            return Convert.ToInt32(((DataTable)Session["LoggedAccount"]).Rows[0]["Id"]);
        }

        #endregion

        #region Control Events

        protected void btnSavePersonalInfo_Click(object sender, EventArgs e)
        {
            PLAdminCompany plAdminCompany = new PLAdminCompany();
            plAdminCompany.UserId = LoggedUserId();
            plAdminCompany.CompanyName = txtCompanyName.Text;
            plAdminCompany.CompanyIntroduction = txtCompanyIntroduction.Text;
            plAdminCompany.BusinessTypeId = int.Parse(ddlBusinessType.SelectedValue);
            plAdminCompany.Companyminiwebname = txtMiniWebName.Text;

            string randomId = string.Empty;
            if (new BLAdminCompany().CompanyDetailSaveChanges(plAdminCompany, ref randomId) > 0)
                BindCompanyProfile();
        }

        #endregion
    }
}
