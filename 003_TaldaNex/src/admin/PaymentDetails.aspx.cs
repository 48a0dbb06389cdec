/*
 * Lists payment revenue for admins, for all payments or filtered by one course or teacher, and
 * exports the current filter to an Excel workbook. The filter type and chosen id live in
 * hdn_filtertype and hdn_idvalue. Both dropdown handlers set these before calling BindRevenue, and
 * the export reads them again. The business layer returns revenue rows followed by a totals table.
 * In the unfiltered PaymentHistory result, both sit two tables further on, after the course and
 * teacher lists.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLWelbefen.classes;
using ClosedXML.Excel;

namespace TaldaNex.admin
{
    public partial class paymentdetails : System.Web.UI.Page
    {
        /// <summary>
        /// The first GET binds with whatever values the hidden fields start with in the markup.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPageValidRequest())
            {
                Page.Title = "Revenue Reports - Admin";
                if (!IsPostBack)
                    BindRevenue();
            }
        }

        /// <summary>
        /// Filters the revenue list by all ("none"), a course or a teacher; the second list offers
        /// the paid courses or their teachers (tables 0 and 1 of PaymentHistory).
        /// </summary>
        protected void ddlfiltertype_SelectedIndexChanged(object sender, EventArgs e)
        {
            hdn_filtertype.Value = ddlfiltertype.SelectedValue;
            // Because the list is cleared first, a "none" filter leaves it empty, and hdn_idvalue
            // becomes empty.
            ddlfilterid.Items.Clear();
            if (hdn_filtertype.Value != "none")
            {
                DataSet ds = new BLAdmin().PaymentHistory();
                bool bycourse = hdn_filtertype.Value == "course";
                ddlfilterid.DataSource = ds.Tables[bycourse ? 0 : 1];
                ddlfilterid.DataTextField = bycourse ? "CourseName" : "TeacherName";
                ddlfilterid.DataValueField = bycourse ? "Course_Id" : "Teacher_Id";
                ddlfilterid.DataBind();
            }
            // After rebinding, the first course or teacher is selected, so the report switches to
            // it at once.
            hdn_idvalue.Value = ddlfilterid.SelectedValue;
            BindRevenue();
        }

        protected void ddlfilterid_SelectedIndexChanged(object sender, EventArgs e)
        {
            hdn_idvalue.Value = ddlfilterid.SelectedValue;
            BindRevenue();
        }

        /// <summary>
        /// The payments of the chosen filter and their totals (the history and totals tables
        /// follow the two lists that only PaymentHistory returns).
        /// </summary>
        private void BindRevenue()
        {
            BLAdmin admin = new BLAdmin();
            int id = 0;
            // An empty or non-numeric id parses to 0.
            int.TryParse(hdn_idvalue.Value, out id);
            DataSet ds;
            if (hdn_filtertype.Value == "course")
                ds = admin.PaymentHistoryByCourse(id);
            else if (hdn_filtertype.Value == "teacher")
                ds = admin.PaymentHistoryByTeacher(id);
            else
                ds = admin.PaymentHistory();
            // Filtered results put revenue at table 0 and totals at table 1. The unfiltered set
            // puts revenue at 2 and totals at 3.
            int revindex = hdn_filtertype.Value == "course" || hdn_filtertype.Value == "teacher" ? 0 : 2;
            // With fewer tables than revenue plus totals, the repeater and labels keep their
            // previous content.
            if (ds == null || ds.Tables.Count < revindex + 2)
                return;
            rptrevenue.DataSource = ds.Tables[revindex].DefaultView;
            rptrevenue.DataBind();
            // Totals come from the first row of the table that follows the revenue rows.
            lbl_totalamount.Text = ds.Tables[revindex + 1].Rows[0]["totalamount"].ToString();
            lbl_totalcommission.Text = ds.Tables[revindex + 1].Rows[0]["totalcomm"].ToString();
        }

        protected void btnexportreportrevenue_Click(object sender, EventArgs e)
        {
            GridView gv = new GridView();
            BLWelbefen.classes.BLAdmin admin = new BLWelbefen.classes.BLAdmin();
            DataSet ds = new DataSet();
            int id = 0;
            int.TryParse(hdn_idvalue.Value, out id);
            int revindex = 0;
            DataTable dt = new DataTable();

            // The unfiltered report takes revenue from PaymentHistory table 2. The course and
            // teacher filters take it from table 0 of their own results.
            if (hdn_filtertype.Value == "none")
            {
                ds = admin.PaymentHistory();
                revindex = 2;
            }
            else if (hdn_filtertype.Value == "course")
                ds = admin.PaymentHistoryByCourse(id);
            else if (hdn_filtertype.Value == "teacher")
                ds = admin.PaymentHistoryByTeacher(id);

            // Refunds use the same filter type and id, and go to a second sheet.
            dt = admin.RefundHistory(hdn_filtertype.Value, id).Tables[0];

            // Renames known columns so the sheet headers read as words. Columns that are absent
            // are skipped.
            if (ds.Tables[revindex].Columns.Contains("RowNumber"))
                ds.Tables[revindex].Columns["RowNumber"].ColumnName = "S.No";
            if (ds.Tables[revindex].Columns.Contains("coursename"))
                ds.Tables[revindex].Columns["coursename"].ColumnName = "Course name";
            if (ds.Tables[revindex].Columns.Contains("teachername"))
                ds.Tables[revindex].Columns["teachername"].ColumnName = "Teacher name";
            if (ds.Tables[revindex].Columns.Contains("Paidamount"))
                ds.Tables[revindex].Columns["Paidamount"].ColumnName = "Paid amount";
            if (ds.Tables[revindex].Columns.Contains("commissionamount"))
                ds.Tables[revindex].Columns["commissionamount"].ColumnName = "Commission amount";
            if (ds.Tables[revindex].Columns.Contains("Paymentmode"))
                ds.Tables[revindex].Columns["Paymentmode"].ColumnName = "Payment mode";
            
            // The GridView only turns the table into header and row cells; it is never added to
            // the page.
            gv.DataSource = ds.Tables[revindex].DefaultView;
            gv.DataBind();

            DataTable dttabledata = new System.Data.DataTable("RevenueReports");
            //To Export all pages
            if (gv.HeaderRow != null)
            {
                // Header texts become the sheet's columns. Without a header row, the data table's
                // column names are used.
                foreach (TableCell cell in gv.HeaderRow.Cells)
                {
                    dttabledata.Columns.Add(cell.Text);
                }
            }
            else
            {
                foreach (DataColumn col in ds.Tables[revindex].Columns)
                {
                    dttabledata.Columns.Add(col.ColumnName);
                }
            }
            foreach (GridViewRow row in gv.Rows)
            {
                dttabledata.Rows.Add();
                for (int i = 0; i < row.Cells.Count; i++)
                {
                    // GridView cells hold HTML-encoded text, so each cell is decoded and copied by
                    // position.
                    dttabledata.Rows[dttabledata.Rows.Count - 1][i] = HttpUtility.HtmlDecode(row.Cells[i].Text);

                }
            }
            using (XLWorkbook wb = new XLWorkbook())
            {
                IXLWorksheet wsrpt;
                wsrpt = wb.Worksheets.Add(dttabledata);
                // The refund sheet is added only when refund rows exist.
                if (dt != null && dt.Rows.Count > 0)
                {
                    IXLWorksheet wsrpt1 = wb.Worksheets.Add(dt, "RefundReports");
                    wsrpt1.Columns("A:AH").Width = 15;
                }
                wsrpt.Columns("A:AH").Width = 15;

                // Any page output is cleared so the response carries only the workbook, and
                // Response.End stops the request after the flush.
                Response.Clear();
                Response.Buffer = true;
                Response.Charset = "";
                Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                Response.AddHeader("content-disposition", "attachment;filename=RevenueReports.xlsx");
                using (MemoryStream MyMemoryStream = new MemoryStream())
                {
                    wb.SaveAs(MyMemoryStream);
                    MyMemoryStream.WriteTo(Response.OutputStream);
                    Response.Flush();
                    Response.End();
                }
            }
        }

        /// <summary>
        /// Redirects anyone without an admin id above 0, and the redirect ends the request.
        /// </summary>
        private bool IsPageValidRequest()
        {
            if (LoggedAdminAccount.AdminUser_Id > 0)
            {
                return true;
            }
            else
            {
                Response.Redirect("/adminlogin", true);
                return false;
            }
        }

        /// <summary>
        /// Never returns null. Without a session entry, a new account object is returned and not
        /// stored.
        /// </summary>
        private ZennoRio.classes.LoggedAdminUserAccount LoggedAdminAccount
        {
            get
            {
                if (Session["LoggedAdminUserAccount"] != null)
                {
                    return (ZennoRio.classes.LoggedAdminUserAccount)Session["LoggedAdminUserAccount"];
                }
                else
                    return new ZennoRio.classes.LoggedAdminUserAccount();
            }
            set
            {
                Session["LoggedAdminUserAccount"] = value;
            }
        }
    }
}
