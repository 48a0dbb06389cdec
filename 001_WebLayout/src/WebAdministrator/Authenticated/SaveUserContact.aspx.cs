/*
 * Admin page for editing one contact of a selected user. On first load it reads the login object
 * from Session and the contact id from the query string, then fills four dropdowns and the form
 * from one multi-table DataSet. Country and state changes rebind the dependent lists on postback.
 * Submit copies the form into a PLAdminContact for BLAdminContact.SaveContact and reports success
 * when the result is positive. pladminUser is null until LoggedAccount runs, so each entry point
 * that reads it calls LoggedAccount first.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using B2BPropLayer.Classes;
using B2BBizLayer.Classes;
using System.Data;

namespace WebAdministrator.Authenticated
{
    public partial class SaveUserContact : BaseAdminPage
    {
        BLAdminContact blAdminContact = null;
        /// <summary>
        /// Page instances are rebuilt on every request, so both fields start null each time; only
        /// LoggedAccount assigns pladminUser.
        /// </summary>
        PLAdminUser pladminUser = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoggedAccount();
                int contact_Id = 0;
                // A missing or non-numeric contact_Id leaves 0, for example ?contact_Id=abc gives
                // 0.
                if (Request.QueryString["contact_Id"] != null) int.TryParse(Request.QueryString["contact_Id"].ToString(), out contact_Id);
                // btnSubmit_Click later reads Selected_Contact_Id back from pladminUser. When
                // Session has no login object, the fresh PLAdminUser is never put into Session.
                pladminUser.Selected_Contact_Id = contact_Id;
                this.BindSelectedContact();
            }
        }
        /// <summary>
        /// Expects GetContacts to return up to five tables in a fixed order: contact types,
        /// countries, states, cities, and then the contact's own row. Each Tables.Count check lets
        /// a shorter result skip the lists it lacks. The lists are bound before the stored ids are
        /// selected, because SelectedValue needs a matching item already in the list.
        /// </summary>
        private void BindSelectedContact()
        {
            blAdminContact = new BLAdminContact();
            DataSet ds = blAdminContact.GetContacts(pladminUser.Selected_UserId, pladminUser.Selected_Contact_Id);
            if (ds.Tables.Count > 0)
            {
                ddlContactType.DataSource = ds.Tables[0].DefaultView;
                ddlContactType.DataTextField = "ContactTypeName";
                ddlContactType.DataValueField = "Id";
                ddlContactType.DataBind();
            }
            if (ds.Tables.Count > 1)
            {
                ddlCountry.DataSource = ds.Tables[1].DefaultView;
                ddlCountry.DataTextField = "CountryName";
                ddlCountry.DataValueField = "Id";
                ddlCountry.DataBind();
            }
            if (ds.Tables.Count > 2)
            {
                ddlState.DataSource = ds.Tables[2].DefaultView;
                ddlState.DataTextField = "StateName";
                ddlState.DataValueField = "Id";
                ddlState.DataBind();
            }
            if (ds.Tables.Count > 3)
            {
                ddlCity.DataSource = ds.Tables[3].DefaultView;
                ddlCity.DataTextField = "CityName";
                ddlCity.DataValueField = "Id";
                ddlCity.DataBind();
            }
            if (ds.Tables.Count > 4)
            {
                // An empty fifth table leaves the text boxes blank and selects fixed default ids
                // in the three location lists.
                if (ds.Tables[4].Rows.Count > 0)
                {
                    txtAddress1.Text = ds.Tables[4].Rows[0]["Address1"].ToString();
                    txtAddress2.Text = ds.Tables[4].Rows[0]["Address2"].ToString();
                    ddlCountry.SelectedValue = ds.Tables[4].Rows[0]["Country_Id"].ToString();
                    ddlState.SelectedValue = ds.Tables[4].Rows[0]["State_Id"].ToString();
                    ddlCity.SelectedValue = ds.Tables[4].Rows[0]["City_Id"].ToString();
                    txtZipCode.Text = ds.Tables[4].Rows[0]["ZipCode"].ToString();
                    ddlContactType.SelectedValue = ds.Tables[4].Rows[0]["ContactType_Id"].ToString();
                    txtTelephone.Text = ds.Tables[4].Rows[0]["TelephoneNo"].ToString();
                    txtMobileNo.Text = ds.Tables[4].Rows[0]["MobileNo"].ToString();
                    txtFax.Text = ds.Tables[4].Rows[0]["FaxNo"].ToString();
                    txtWebSite.Text = ds.Tables[4].Rows[0]["WebSite"].ToString();
                }
                else
                {
                    ddlCountry.SelectedValue = "1";
                    ddlState.SelectedValue = "31";
                    ddlCity.SelectedValue = "1";
                }
            }
        }
        /// <summary>
        /// Runs only when all validators on the page pass. Convert.ToInt32 throws on a non-numeric
        /// selected value, so each dropdown's values are expected to be the numeric Id column.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                // Values set on fields during the first load are gone on this postback, so the
                // login object is read from Session again.
                LoggedAccount();
                PLAdminContact objContact = new PLAdminContact();
                objContact.Address1 = txtAddress1.Text;
                objContact.Address2 = txtAddress2.Text;
                objContact.Country_Id = Convert.ToInt32(ddlCountry.SelectedValue);
                objContact.State_Id = Convert.ToInt32(ddlState.SelectedValue);
                objContact.City_Id = Convert.ToInt32(ddlCity.SelectedValue);
                objContact.ZipCode = txtZipCode.Text;
                objContact.ContactType_Id = Convert.ToInt32(ddlContactType.SelectedValue);
                objContact.TelephoneNo = txtTelephone.Text;
                objContact.MobileNo = txtMobileNo.Text;
                objContact.FaxNo = txtFax.Text;
                objContact.WebSite = txtWebSite.Text;
                // The user and contact ids come from the login object, not from form fields.
                objContact.User_Id = pladminUser.Selected_UserId;
                objContact.Contact_Id = pladminUser.Selected_Contact_Id;
                blAdminContact = new BLAdminContact();
                int result = blAdminContact.SaveContact(objContact);
                // Any positive return from SaveContact counts as success; zero or a negative value
                // counts as failure.
                if (result > 0)
                {
                    LabelMessage.InnerHtml = "Contact successfully updated.";
                }
                else
                {
                    LabelMessage.InnerHtml = "Contact saving failed.";
                }
            }
        }
        /// <summary>
        /// Falls back to a new, empty PLAdminUser when Session has no login object, so later member
        /// reads do not hit a null.
        /// </summary>
        private void LoggedAccount()
        {
            if (Session["AdminLoginDetails"] != null)
            {
                pladminUser = (PLAdminUser)Session["AdminLoginDetails"];
            }
            else
            {
                pladminUser = new PLAdminUser();
            }
        }
        /// <summary>
        /// Cascading lists: a new country reloads the states and resets the cities, because the old
        /// cities belong to another state.
        /// </summary>
        protected void ddlCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindStates(ddlCountry.SelectedItem.Value);
        }
        private void BindStates(string strCountryId)
        {
            int iCountryId = 0;
            // A non-numeric value leaves 0, which is then passed to GetStates.
            int.TryParse(strCountryId, out iCountryId);

            blAdminContact = new BLAdminContact();
            DataSet ds = blAdminContact.GetStates(iCountryId);
            if (ds.Tables.Count > 0)
            {
                // DataTextField and DataValueField are not set here. The ListControl keeps them in
                // view state, so the StateName and Id values set in BindSelectedContact still
                // apply.
                ddlState.DataSource = ds.Tables[0].DefaultView;
                ddlState.DataBind();
            }
            ddlCity.Items.Clear();
            // Until a state is picked, the city list holds a single placeholder with value 0.
            ddlCity.Items.Add(new ListItem("-Select City-", "0"));
        }
        protected void ddlState_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindCities(ddlState.SelectedItem.Value);
        }
        /// <summary>
        /// Follows the same pattern as BindStates for the chosen state's cities. The state list
        /// itself is left unchanged.
        /// </summary>
        private void BindCities(string strStateId)
        {
            int iStateId = 0;
            int.TryParse(strStateId, out iStateId);
            blAdminContact = new BLAdminContact();
            DataSet ds = blAdminContact.GetCities(iStateId);
            if (ds.Tables.Count > 0)
            {
                ddlCity.DataSource = ds.Tables[0].DefaultView;
                ddlCity.DataBind();
            }
        }
    }
}
