/*
 * Lets the signed-in owner of a course edit its title, description, price, category and language.
 * Page_Load first calls IsPageValidRequest, which sends anyone but the course's owner to the login
 * page. On the first request Courselistdetails reads the course id from the query string, keeps it
 * in a hidden field and fills the controls from the stored course. The update button reads the id
 * back from that hidden field and builds a proposal object from the form. It saves the proposal
 * and, on success, shows a message and reloads the controls.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;

namespace TaldaNex.courses
{
    public partial class courseeditapplication : System.Web.UI.Page
    {
        #region FormPages
        /// <summary>
        /// Carries the course id across postbacks, because course_Id and the other private fields
        /// start fresh on every request.
        /// </summary>
        protected HtmlInputHidden hdnCourse_Id;
        protected HtmlAnchor courseref;
        protected Label lblsucessmessage;
        protected HtmlGenericControl divheight;
        protected TextBox txt_Coursetilte;
        
        protected RequiredFieldValidator rfvCourseName;
        protected DropDownList ddlCategory;

        protected CompareValidator cvCategory;
        protected DropDownList ddlLanguage;
        protected TextBox txt_Price;

        protected RequiredFieldValidator rfvPrice;
        protected RangeValidator RangeValidator1;
        protected HtmlTextArea txt_description;

        protected Label lblwordcountlabel;
        protected Label dynamiccount;
        protected Label lbldescription;
        protected Button btn_Coursedetals_Update;

        #endregion

        #region Private members
        private BLWelbefen.classes.BLCourse CourseBLObj = null;
        private ZennoRio.classes.PLCourseProposal CourseProposalPLObj = null;
        /// <summary>
        /// Set from the query string on the first load, or from hdnCourse_Id when updating.
        /// </summary>
        private int course_Id = 0;
        #endregion
        #region Form Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // The ownership check runs on every request, postbacks included, before any control is
            // touched.
            if (IsPageValidRequest())
            {
                this.Page.Title = "Editar Curso - Welbefen";
                // Controls are filled only on the first request, so the user's edits are still in
                // view state when the update handler reads them.
                if (!IsPostBack)
                {                   
                   Courselistdetails();              
                }
            }
        }
        #endregion

        #region Pagemethods
        public void Courselistdetails()
        {
            if(Request.QueryString["courseid"] != null)
            {
                // Convert.ToInt32 throws a FormatException if courseid is not numeric.
                course_Id = Convert.ToInt32(Request.QueryString["courseid"]);
                hdnCourse_Id.Value = course_Id.ToString();
                if (course_Id > 0)
                {
                    CourseBLObj = new BLWelbefen.classes.BLCourse();
                    DataSet ds = CourseBLObj.GetCourse(course_Id);
                    // Only the first returned row is used.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        
                        //for Course Tilte
                        string courseTitle = Convert.ToString(ds.Tables[0].Rows[0]["Title"]);
                        txt_Coursetilte.Text = courseTitle;
                        //for description
                        if (ds.Tables[0].Rows[0]["CourseDescription"].ToString() != "")
                        {
                        txt_description.InnerText = Convert.ToString(ds.Tables[0].Rows[0]["CourseDescription"]);
                        // Removes tag-like spans and then HTML-decodes the rest, so the label
                        // shows a character count of the visible text. For example, "<p>Hola &amp;
                        // mundo</p>" becomes "Hola & mundo", which gives 12.
                        string res = System.Text.RegularExpressions.Regex.Replace(txt_description.InnerText, @"<[^>]+>|", "").Trim();
                        lblwordcountlabel.Text = HttpUtility.HtmlDecode(res).Length.ToString();
                        }
                        //for pricing
                        string amount = Convert.ToString(ds.Tables[0].Rows[0]["TicketPrice"]);
                        txt_Price.Text = amount ;
                        //for category
                        if (ds.Tables[0].Rows[0]["CategoryName"].ToString() != "")
                        {
                            string category = ds.Tables[0].Rows[0]["CategoryName"].ToString();
                            // The stored CategoryName is matched against the item values, not the
                            // item text.
                            ddlCategory.Items.FindByValue(category).Selected = true;
                        }
                        //for language

                        if (ds.Tables[0].Rows[0]["Language"].ToString() != "")
                        {
                            // Any stored language other than "Español" selects the "ingles" item.
                            if (ds.Tables[0].Rows[0]["Language"].ToString() == "Español")
                            {
                                string language = "Español";
                                ddlLanguage.Items.FindByValue(language).Selected = true;
                            }
                            else
                            {
                                string language = "ingles";
                                ddlLanguage.Items.FindByValue(language).Selected = true;
                            }
                        }
                       

                      
                        
                    }
                }
            }
        }
        #endregion
        #region Button Actions
        protected void btn_CoursedetailsUpdate(object sender, EventArgs e)
        {
          
            int cat =0;
            // If the selected value is not an integer, cat stays 0. The text checks below then
            // override it for the four known category names, and any other name keeps the parsed
            // value. For example, the text "Cocina" gives 3 whatever the value is.
            int.TryParse(ddlCategory.SelectedItem.Value,out cat);
            // The id comes from the hidden field, because a postback URL is not relied on here.
            course_Id = Convert.ToInt32(hdnCourse_Id.Value);
            CourseProposalPLObj = new ZennoRio.classes.PLCourseProposal();
            CourseBLObj = new BLWelbefen.classes.BLCourse();
            
                CourseProposalPLObj.CourseName= txt_Coursetilte.Text;
                CourseProposalPLObj.CourseDescription = txt_description.InnerText;
                // Convert.ToDecimal parses using the current culture's number format.
                CourseProposalPLObj.Price = Convert.ToDecimal(txt_Price.Text);
                CourseProposalPLObj.Language = ddlLanguage.SelectedItem.Text;
                if (ddlCategory.SelectedItem.Text == "Música")
                {
                    cat = 1;
                }
                else if (ddlCategory.SelectedItem.Text == "Fotografía")
                {
                    cat = 2;
                }
                else if (ddlCategory.SelectedItem.Text == "Cocina")
                {
                    cat = 3;
                }
                else if (ddlCategory.SelectedItem.Text == "Negocios") {
                    cat = 4;
                }
                CourseProposalPLObj.CategoryId =cat;
                CourseProposalPLObj.User_Id = LoggedAccount.User_Id;
                CourseProposalPLObj.CourseId = course_Id.ToString();
                // Every update sets the approval status to 0.
                CourseProposalPLObj.Approvalstatus = 0;

                int Height = txt_description.InnerText.Length;
            // Only a positive result counts as success; otherwise no message is shown and the
            // controls are left as they are.
            int val =  CourseBLObj.UpdateCourseProposal(CourseProposalPLObj);
                if (val > 0)
                {
                    lblsucessmessage.Style.Add("display", "block");
                    lblsucessmessage.Text = "Cambios Guardados Exitosamente.";
                    // Reloads the controls from the store so they show the saved values, taking
                    // the id from the query string again.
                    Courselistdetails();
                }

        }

        #endregion
        #region Private Methods
        /// <summary>
        /// IsPageRequestValid() - Method will check whether its a valid request or Not
        /// </summary>
        /// <returns></returns>
        private bool IsPageValidRequest()
        {
            // With no courseid in the query, Convert.ToInt32(null) gives 0 and that id is looked
            // up.
            DataSet ds = new BLWelbefen.classes.BLCourse().GetMyCourses(Convert.ToInt32(Request.QueryString["courseid"]));
            // Access is granted only when the session's User_Id is positive and equals the User_Id
            // in the first row returned.
            if (LoggedAccount.User_Id > 0 && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && ds.Tables[0].Rows[0]["User_Id"].ToString() == LoggedAccount.User_Id.ToString())
            {
                return true;
            }
            else
            {
                // Passing true ends the response, so the return below is not normally reached.
                Response.Redirect("/login", true);
                return false;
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
                // With no session entry, a new account object is returned but not stored in the
                // session.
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
