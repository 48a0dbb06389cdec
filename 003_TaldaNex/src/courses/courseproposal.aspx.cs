/*
 * Lets a signed-in user submit a course proposal. The first GET fills the category list from
 * BLCourse.GetCategory. The submit handler builds a PLCourseProposal from the controls and the raw
 * txtDescription form field and saves it with SubmitCourseProposal. On a positive id it builds an
 * HTML mail from the flikndataservices templates, sends it to the user, and redirects. The session
 * account is read through LoggedAccount, which redirects to the login page on its own when the
 * session is empty.
 */
using BLWelbefen.classes;
using ZennoRio.classes;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Configuration;

namespace TaldaNex.courses
{
    public partial class courseproposal : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPageValidRequest())
            {
                // The title and categories are set only on the first load; rebinding on a postback
                // would clear the user's category choice before the submit handler reads it.
                if (!IsPostBack)
                {
                    this.Page.Title = "Aplicar Formulario Listados - Welbefen";
                    BindDefaultData();
                }
            }
        }
        //validate page request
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

        private PLCourseProposal CourseProposalPLObj = null;
        private BLCourse CourseBLObj = null;
        //method to bind category
        private void BindDefaultData()
        {
            CourseBLObj = new BLCourse();
            System.Data.DataSet ds = CourseBLObj.GetCategory(ZennoRio.Enumerator.Category.Active);
            ddlCategory.Items.Clear();
            // The placeholder has value 0, so a proposal submitted without a category choice
            // carries CategoryId 0.
            ddlCategory.Items.Add(new ListItem("--selecciona categoría--", "0"));
            // AppendDataBoundItems keeps the placeholder in the list when DataBind adds the
            // category rows after it; without it, DataBind would replace the placeholder.
            ddlCategory.AppendDataBoundItems = true;
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    ddlCategory.DataSource = ds.Tables[0].DefaultView;
                    ddlCategory.DataTextField = "CategoryName";
                    ddlCategory.DataValueField = "Category_Id";
                    ddlCategory.DataBind();
                }
            }
        }
        //button event handler to submit course proposal form
        protected void btnSubmitProposal_Click(object sender, EventArgs e)
        {
            if (LoggedAccount.User_Id > 0)
            {
                // The description comes from a plain posted field rather than a server control. If
                // that field is absent from the post, nothing is saved and no message changes.
                if (Request.Form["txtDescription"] != null)
                {
                    int categoryId = 0;
                    decimal price = 0;
                    int.TryParse(ddlCategory.SelectedItem.Value, out categoryId);
                    // TryParse leaves price at 0 for empty or non-numeric text instead of
                    // throwing.
                    decimal.TryParse(txtPrice.Text, out price);
                    CourseProposalPLObj = new PLCourseProposal();
                    CourseProposalPLObj.CourseName = txtCourseName.Text;
                    CourseProposalPLObj.CategoryId = categoryId;
                    CourseProposalPLObj.CourseDescription = Request.Form["txtDescription"].ToString();
                    CourseProposalPLObj.Price = price;
                    CourseProposalPLObj.User_Id = LoggedAccount.User_Id;
                    CourseProposalPLObj.Language = ddlLanguage.SelectedItem.Text;
                    CourseBLObj = new BLCourse();
                    int CourseProposalId = CourseBLObj.SubmitCourseProposal(CourseProposalPLObj);
                    if (CourseProposalId > 0)
                    {
                        divPageMessage.Style.Add("display", "block");
                        //send the mail to the user about the course submission
                        string body = dataservicesObj.MailHtmlConent();
                        string Name = LoggedAccount.FirstName;
                        string CourseName = CourseProposalPLObj.CourseName;
                        string Category = ddlCategory.SelectedItem.Text;
                        // Only the first 80 characters go into the mail; for example, a
                        // 100-character description becomes its first 80 characters followed by
                        // ..., and one of 80 characters or fewer is used whole.
                        string CourseDescription = CourseProposalPLObj.CourseDescription.Length > 80 ? CourseProposalPLObj.CourseDescription.Substring(0, 80) + "..." : CourseProposalPLObj.CourseDescription;
                        // Math.Round with no mode rounds halves to the even neighbour, so 12.5
                        // gives 12 and 13.5 gives 14, and 12.49 gives 12.
                        string Price = Convert.ToInt64(Math.Round(Convert.ToDouble(CourseProposalPLObj.Price.ToString()), 0)).ToString();
                        // The three placeholders in the base HTML are filled in order with the
                        // header, the body built by mailbodyCourseproposalsubmitted, and the
                        // footer.
                        body = body.Replace("@templateheader", dataservicesObj.mailtemplateheader());
                        body = body.Replace("@templatebody", dataservicesObj.mailtemplatebody(mailbodyCourseproposalsubmitted(Name, CourseName, Category, CourseDescription, Price)));
                        body = body.Replace("@templatefooter", dataservicesObj.mailtemplatefooter());
                        // The sender is written as a display name followed by the mail_from app
                        // setting in angle brackets.
                        string adminmail = "Welbefen<" + ConfigurationManager.AppSettings["mail_from"].ToString() + ">";
                        dataservicesObj.SendMail(adminmail, LoggedAccount.Email, "¡Gracias por querer enseñar con nosotros!", body, true);        //send to user                        
                        // Passing true ends the response here, so the success message set above is
                        // never rendered on this page.
                        Response.Redirect("/courses/online/submitted", true);
                    }
                    else
                    {
                        divPageMessage.Style.Add("display", "none");
                    }
                }
            }
            else
            {
                Response.Redirect("/login", true);
            }
        }

        #region Private Business Objects
        /// <summary>
        /// Unlike the getter on the other pages, this one redirects to /login itself when the
        /// session has no account. The new object it returns is reached only if the redirect does
        /// not end the request.
        /// </summary>
        private ZennoRio.classes.LoggedUserAccount LoggedAccount
        {
            get
            {
                if (Session["LoggedUserAccount"] != null)
                {
                    return (LoggedUserAccount)Session["LoggedUserAccount"];
                }
                else
                {
                    Response.Redirect("/login", true);
                    return new LoggedUserAccount();
                }
            }
            set
            {
                Session["LoggedUserAccount"] = value;
            }
        }

        private flikndataservices dataservicesObj = new flikndataservices();
        #endregion

        //ftn to design the mail body of the register Course Proposal Submitted
        private string mailbodyCourseproposalsubmitted(string TeacherName, string CourseName, string Category, string CourseDescription, string Price)
        {
            string csubmitted = string.Empty;
            string loginurl = dataservicesObj.urlpath() + "/login";
            // The returned HTML is a single table cell holding a greeting with TeacherName and a
            // fixed thank-you text; it fills the @templatebody slot after passing through
            // mailtemplatebody.
            csubmitted = "<table border=\"0\" cellpadding=\"20\" cellspacing=\"0\" width=\"100%\">"
                           + "<tr>"
                           + "<td valign=\"top\">"
                           + "<div style=\"font-family: Arial,sans-serif;font-size: 12px;\" mc:edit=\"std_content00\">"
                           + "¡Hola " + TeacherName + "!"
                           + "<br><br>Gracias por querer ense&ntilde;ar con nosotros. Vamos a revisar la informaci&oacute;n de tu curso y te contactaremos lo m&aacute;s pronto posible despu&eacute;s que lo revisemos."
                           + "<br><br>&iexcl;Estamos en contacto!<br><br>¡Happy learning!"
                           + "<br>Welbefen Team</div>"
                           + "</td>"
                           + "</tr>"
                           + "</table>";
            return csubmitted;
        }
    }
}
