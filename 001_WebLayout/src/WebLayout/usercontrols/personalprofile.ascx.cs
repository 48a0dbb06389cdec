/*
 * Personal-profile step of the account setup. For a signed-in user it fills the gender, country,
 * state and city lists, then the saved name, gender and address. The country and state drop-downs
 * cascade, so each change rebinds the lists below it. Next saves the first name, last name and
 * gender against the session account's id, copies them into the session row, and hides this
 * control in favour of its sibling CompanyProfile1.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using B2BBLFE.Classes;
using B2BPLFE.Classes;

namespace WebLayout.usercontrols
{
    public partial class personalprofile : System.Web.UI.UserControl
    {
        #region "Load Details"
        /// <summary>
        /// The business and property objects are created fresh in each method that uses them; the
        /// field names match their type names.
        /// </summary>
        BLCommon blCommon = null;
        PLFEUser PLFEUser = null;
        BLFEUser BLFEUser = null;

        #endregion

        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // GetLoggedEmailId redirects an anonymous visitor, so only an authenticated user's
                // profile is loaded.
                if (!string.IsNullOrEmpty(GetLoggedEmailId()))
                {
                    LoadPersonalInfo();
                }
            }
        }
        #endregion

        #region "Common Methods"
        private void LoadPersonalInfo()
        {
            // Edit - load existing details
            LoadDefaultInfo();
        }
        private void LoadDefaultInfo()
        {
            // Order matters: states are bound from the selected country and cities from the
            // selected state, so each list must be filled before the one that depends on it.
            LoadGender();
            LoadCountries();
            LoadStates();
            LoadCities();
            LoadPersonalProfile();
        }
        private void LoadPersonalProfile()
        {
            BLFEUser = new BLFEUser();
            // The identity name is the email, because the sign-in control issues the forms cookie
            // for Email_Id. Table 0 holds the name and gender row and table 1 the address row;
            // table 1 is read whenever any table came back.
            DataSet dsLoadProfile = BLFEUser.GetPersonalProfile(GetLoggedEmailId());
            if (dsLoadProfile.Tables.Count > 0)
            {
                if (dsLoadProfile.Tables[0].Rows.Count > 0)
                {
                    txtFirstName.Text = dsLoadProfile.Tables[0].Rows[0]["FirstName"].ToString();
                    txtMiddleName.Text = dsLoadProfile.Tables[0].Rows[0]["MiddleName"].ToString();
                    txtLastName.Text = dsLoadProfile.Tables[0].Rows[0]["LastName"].ToString();
                    int Gender = 0;
                    int.TryParse(dsLoadProfile.Tables[0].Rows[0]["Gender"].ToString(), out Gender);
                    // The parsed gender becomes the selected value, so it must be one of the
                    // values LoadGender binds: -1, 1 or 0.
                    ddlGender.SelectedValue = Gender.ToString();
                }
                if (dsLoadProfile.Tables[1].Rows.Count > 0)
                {
                    txtAddress1.Text = dsLoadProfile.Tables[1].Rows[0]["Address1"].ToString();
                    txtAddress2.Text = dsLoadProfile.Tables[1].Rows[0]["Address2"].ToString();
                    // The country is selected first and the state list rebound for it before the
                    // saved state is chosen, and the same is done for cities; setting a state
                    // before the rebind would search the old country's states.
                    ddlCountry.SelectedValue = dsLoadProfile.Tables[1].Rows[0]["CountryId"].ToString();
                    LoadStates();
                    ddlState.SelectedValue = dsLoadProfile.Tables[1].Rows[0]["StateId"].ToString();
                    ddlState.DataBind();
                    LoadCities();
                    ddlCity.SelectedValue = dsLoadProfile.Tables[1].Rows[0]["CityId"].ToString();
                    ddlCity.DataBind();

                    txtZipcode.Text = dsLoadProfile.Tables[1].Rows[0]["ZipCode"].ToString();
                    txtTelephone.Text = dsLoadProfile.Tables[1].Rows[0]["TelephoneNo"].ToString();
                    txtMobile.Text = dsLoadProfile.Tables[1].Rows[0]["MobileNo"].ToString();
                    txtFax.Text = dsLoadProfile.Tables[1].Rows[0]["FaxNo"].ToString();
                    txtWebsite.Text = dsLoadProfile.Tables[1].Rows[0]["Website"].ToString();
                }

            }
        }
        private void LoadGender()
        {
            List<ListItem> Gender = new List<ListItem>();
            // Male binds to 1, Female to 0 and the placeholder to -1, which btnNext treats as no
            // gender chosen.
            Gender.Add(new ListItem("-Select-", "-1"));
            Gender.Add(new ListItem("Male", "1"));
            Gender.Add(new ListItem("Female", "0"));

            ddlGender.DataSource = Gender;
            ddlGender.DataTextField = "Text";
            ddlGender.DataValueField = "Value";
            ddlGender.DataBind();

            ddlGender.SelectedValue = "-1";
        }

        private void LoadCountries()
        {
            blCommon = new BLCommon();            
            ddlCountry.DataSource = blCommon.GetCountries();
            ddlCountry.DataTextField = "CountryName";
            ddlCountry.DataValueField = "CountryId";
            ddlCountry.DataBind();
        }
        private void LoadStates()
        {
            blCommon = new BLCommon();
            int CountryId = 0;
            // A non-numeric or empty country value leaves CountryId at 0, which is then passed to
            // GetStates.
            int.TryParse(ddlCountry.SelectedItem.Value, out CountryId);
            ddlState.DataSource = blCommon.GetStates(CountryId);
            ddlState.DataTextField = "StateName";
            ddlState.DataValueField = "StateId";
            ddlState.DataBind();
        }
        private void LoadCities()
        {
            blCommon = new BLCommon();
            int StateId = 0;
            int.TryParse(ddlState.SelectedItem.Value, out StateId);
            ddlCity.DataSource = blCommon.GetCities(StateId);
            ddlCity.DataTextField = "CityName";
            ddlCity.DataValueField = "CityId";
            ddlCity.DataBind();
        }

        #region USER SESSION INFO
        private string GetLoggedEmailId()
        {
            // When the user is not authenticated, the visitor is sent to /SignIn, and
            // Response.Redirect ends the request there.
            if (System.Web.HttpContext.Current.User.Identity.IsAuthenticated)
                return System.Web.HttpContext.Current.User.Identity.Name;
            else
            {
                Response.Redirect("/SignIn");
                return string.Empty;
            }
        }
        #endregion

        #endregion

        #region "Control Events"

        protected void ddlCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cities are reloaded too, since the new state list's first entry is now selected and
            // the old cities belong to another state.
            LoadStates();
            LoadCities();
        }
        protected void ddlState_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadCities();
        }
        protected void btnBack_Click(object sender, EventArgs e)
        {

        }
        protected void btnNext_Click(object sender, EventArgs e)
        {
            PLFEUser = new PLFEUser();
            BLFEUser = new BLFEUser();

            int Gender = -1;
            int CityId = 0;
            int StateId = 0;
            int CountryId = 0;
            int.TryParse(ddlGender.SelectedItem.Value, out Gender);
            int.TryParse(ddlCity.SelectedItem.Value, out CityId);
            int.TryParse(ddlState.SelectedItem.Value, out StateId);
            int.TryParse(ddlCountry.SelectedItem.Value, out CountryId);

            // SavePersonalDetail updates the account by its id, which the session holds; the
            // gender is stored as personaldetail stores it ("Male"/"Female").
            System.Data.DataTable loggedAccount = (System.Data.DataTable)Session["LoggedAccount"];
            if (loggedAccount != null)
                PLFEUser.User_Id = Convert.ToInt32(loggedAccount.Rows[0]["Id"]);
            PLFEUser.FirstName = txtFirstName.Text;
            PLFEUser.LastName = txtLastName.Text;
            // Example: choosing Male gives Gender 1 and stores the item text; the -Select- entry
            // gives -1 and stores null.
            PLFEUser.Gender = Gender == -1 ? null : ddlGender.SelectedItem.Text;

            if (BLFEUser.SavePersonalDetail(PLFEUser) > 0)
            {
                // the header and personaldetail read the account from the session: it takes the saved values
                loggedAccount.Rows[0]["First_Name"] = PLFEUser.FirstName;
                loggedAccount.Rows[0]["Last_Name"] = PLFEUser.LastName;
                loggedAccount.Rows[0]["Gender"] = PLFEUser.Gender;
                // The parent must contain controls with these ids; the swap shows the company
                // profile step in place of this one.
                this.Parent.FindControl("PersonalProfile1").Visible = false;
                this.Parent.FindControl("CompanyProfile1").Visible = true;
            }
        }
        #endregion
    }
}
