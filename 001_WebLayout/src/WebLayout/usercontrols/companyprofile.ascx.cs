/*
 * Drives the company step of the profile wizard. On first load for a signed-in user it fills the
 * business type, contact type, country, state and city lists, with the last two cascading from the
 * current selections. The next button saves the form through BLFEUser.SaveCompanyProfile, stores
 * an uploaded logo under the account's upload folder and shows a success note. The back button and
 * the success path switch visibility between sibling controls in the parent. The signed-in email
 * comes from the forms identity.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebLayout.usercontrols
{
    public partial class companyprofile : System.Web.UI.UserControl
    {
        /// <summary>
        /// Each loader creates its own BLCommon; these fields hold no state between requests.
        /// </summary>
        B2BBLFE.Classes.BLCommon blCommon = null;
        B2BPLFE.Classes.PLFEUser PLFEUser = null;
        B2BBLFE.Classes.BLFEUser BLFEUser = null;
        /// <summary>
        /// Lists are bound only on the first request, so postbacks keep the user's selections.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // GetLoggedEmailId redirects anonymous users, so the lists are loaded only for
                // signed-in ones.
                if (!string.IsNullOrEmpty(GetLoggedEmailId()))
                {
                    LoadCompanyInfo();
                }
            }
        }

        private void LoadCompanyInfo()
        {
            LoadDefaultInfo();
        }
        
        /// <summary>
        /// Order matters: states read the selected country and cities read the selected state, so
        /// each list must be bound before the one that depends on it.
        /// </summary>
        private void LoadDefaultInfo()
        {
            LoadBusinessTypes();
            LoadContactTypes();
            LoadCountries();
            LoadStates();
            LoadCities();
        }

        private void LoadBusinessTypes()
        {
            blCommon = new B2BBLFE.Classes.BLCommon();
            ddlBusinessType.DataSource = blCommon.GetBusinessTypes();
            ddlBusinessType.DataTextField = "BusinessName";
            ddlBusinessType.DataValueField = "BusinessTypeId";
            ddlBusinessType.DataBind();
        }

        private void LoadContactTypes()
        {
            blCommon = new B2BBLFE.Classes.BLCommon();
            ddlContactType.DataSource = blCommon.GetContactTypes();
            ddlContactType.DataTextField = "ContactTypeName";
            ddlContactType.DataValueField = "ContactTypeId";
            ddlContactType.DataBind();
        }

        private void LoadCountries()
        {
            blCommon = new B2BBLFE.Classes.BLCommon();
            ddlCountry.DataSource = blCommon.GetCountries();
            ddlCountry.DataTextField = "CountryName";
            ddlCountry.DataValueField = "CountryId";
            ddlCountry.DataBind();
        }

        private void LoadStates()
        {
            blCommon = new B2BBLFE.Classes.BLCommon();
            int countryId = 0;
            // Right after binding, the first country counts as selected, so the states start for
            // that country; a non-numeric value gives id 0.
            int.TryParse(ddlCountry.SelectedItem.Value, out countryId);
            ddlState.DataSource = blCommon.GetStates(countryId);
            ddlState.DataTextField = "StateName";
            ddlState.DataValueField = "StateId";
            ddlState.DataBind();
        }

        private void LoadCities()
        {
            blCommon = new B2BBLFE.Classes.BLCommon();
            int stateId = 0;
            // Cities follow the same rule, using the selected state or the first one, and 0 when
            // the value is not a number.
            int.TryParse(ddlState.SelectedItem.Value, out stateId);
            ddlCity.DataSource = blCommon.GetCities(stateId);
            ddlCity.DataTextField = "CityName";
            ddlCity.DataValueField = "CityId";
            ddlCity.DataBind();
        }
        /// <summary>
        /// Collects the form into a PLFEUser; every id that does not parse becomes 0.
        /// </summary>
        protected void btnNext_Click(object sender, EventArgs e)
        {
            PLFEUser = new B2BPLFE.Classes.PLFEUser();
            BLFEUser = new B2BBLFE.Classes.BLFEUser();

            int _cityId = 0;
            int _stateId = 0;
            int _countryId = 0;
            int _businessTypeId = 0;

            int.TryParse(ddlCity.SelectedItem.Value, out _cityId);
            int.TryParse(ddlState.SelectedItem.Value, out _stateId);
            int.TryParse(ddlCountry.SelectedItem.Value, out _countryId);
            int.TryParse(ddlBusinessType.SelectedItem.Value, out _businessTypeId);
            int _contactTypeId = 0;
            int.TryParse(ddlContactType.SelectedItem.Value, out _contactTypeId);

            // The profile is keyed by the signed-in email.
            PLFEUser.Email = GetLoggedEmailId();
            PLFEUser.CompanyName = txtCompanyName.Text;
            PLFEUser.CompanyIntroduction = txtIntroduction.Text;
            PLFEUser.BusinessTypeId = _businessTypeId;
            PLFEUser.ContactTypeId = _contactTypeId;
            PLFEUser.Address1 = txtAddress1.Text;
            PLFEUser.Address2 = txtAddress2.Text;
            PLFEUser.TelephoneNo = txtTelephone.Text;
            PLFEUser.MobileNo = txtMobile.Text;
            PLFEUser.FaxNo = txtFax.Text;
            PLFEUser.Website = txtWebsite.Text;
            PLFEUser.ZipCode = txtZipcode.Text;
            PLFEUser.CityId = _cityId;
            PLFEUser.StateId = _stateId;
            PLFEUser.CountryId = _countryId;
            // a new logo is named as the other uploads (15 characters of a GUID and the extension)
            if (fuCompanyLogo.HasFile)
                PLFEUser.CompanyLogo = Guid.NewGuid().ToString().Substring(0, 15) + System.IO.Path.GetExtension(fuCompanyLogo.FileName);
            // The logo file is written only after the save reports success, and only when the
            // session holds the account table that supplies RandomId.
            if (BLFEUser.SaveCompanyProfile(PLFEUser) > 0)
            {
                System.Data.DataTable loggedAccount = (System.Data.DataTable)Session["LoggedAccount"];
                if (fuCompanyLogo.HasFile && loggedAccount != null)
                {
                    // The folder /Uploads/<RandomId>/CompanyLogo is where the mini web contact
                    // page looks for the logo; CreateDirectory does nothing when the folder
                    // already exists.
                    string logoFolder = Server.MapPath("/Uploads/" + loggedAccount.Rows[0]["RandomId"].ToString() + "/CompanyLogo");
                    System.IO.Directory.CreateDirectory(logoFolder);
                    fuCompanyLogo.SaveAs(logoFolder + "/" + PLFEUser.CompanyLogo);
                }
                // the last step: the wizard stays on it and says so
                Parent.FindControl("PersonalProfile1").Visible = false;
                Parent.FindControl("CompanyProfile1").Visible = true;
                // The company name is HTML-encoded in the note, so typed markup shows as text.
                companyprofile_divMessage.InnerHtml = HttpUtility.HtmlEncode(txtCompanyName.Text) + " successfully updated.";
            }
        }

        /// <summary>
        /// Uses the forms-authentication name rather than the session table; anonymous users are
        /// redirected to /SignIn and get an empty string.
        /// </summary>
        private string GetLoggedEmailId()
        {
            if (System.Web.HttpContext.Current.User.Identity.IsAuthenticated)
                return HttpContext.Current.User.Identity.Name;
            else
            {
                Response.Redirect("/SignIn");
                return string.Empty;
            }
        }

        /// <summary>
        /// A new country changes the states, and the first of those decides the cities, so both
        /// lists are reloaded in that order.
        /// </summary>
        protected void ddlCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadStates();
            LoadCities();
        }

        /// <summary>
        /// Only the cities depend on the state.
        /// </summary>
        protected void ddlState_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadCities();
        }

        /// <summary>
        /// Returns to the personal step by swapping the visibility of the two sibling controls;
        /// nothing entered here is saved.
        /// </summary>
        protected void btnBack_Click(object sender, EventArgs e)
        {
            Parent.FindControl("PersonalProfile1").Visible = true;
            Parent.FindControl("CompanyProfile1").Visible = false;
        }
    }
}
