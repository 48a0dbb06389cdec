/*
 * Handles the contact form. On a button click it copies the typed fields into a PLcontacts object
 * and passes a mail addressed to the admin address from the database to SendMail. It then saves
 * the contact through BLContacts and shows a thank-you text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLWelbefen.classes;
using ZennoRio.classes;

namespace TaldaNex
{
    public partial class contacts : System.Web.UI.Page
    {
        BLContacts objBLContacts = null;
        PLcontacts objPLContacts = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "Contactos - Welbefen";
        }

        /// <summary>
        /// Assign values to properties
        /// </summary>
        /// <returns></returns>        
        private PLcontacts AssignValuesToProperties()
        {
            // Each property takes the matching text box's Text as typed, with no trimming or
            // checks.
            objPLContacts = new PLcontacts();
            objPLContacts.Name = txtName.Text;
            objPLContacts.Email = txtEmail.Text;
            objPLContacts.PhoneNo = txtPhone.Text;
            objPLContacts.Subject = txtSubject.Text;
            objPLContacts.Message = txtMessage.Text;
            return objPLContacts;
        }

        /// <summary>
        /// Send mail to admin and save contacts
        /// </summary>
        private void SendMailandSaveContacts()
        {
            objBLContacts = new BLContacts();
            objPLContacts = AssignValuesToProperties();
            BLAdmin objAdmin = new BLAdmin();
            string adminToEmailId = string.Empty;
            // The admin address is read from the first row of the first table. With no rows it
            // stays empty, and SendMail is still called with that empty string.
            DataSet ds = objAdmin.Getadminemailforemail();
            if (ds.Tables[0].Rows.Count > 0)
                adminToEmailId = ds.Tables[0].Rows[0]["adminEmail"].ToString();
            flikndataservices objflikndataservice = new flikndataservices();
            // The visitor's address goes as the first argument and the admin address second. The
            // mail is sent before the contact is saved, so if SendMail throws, nothing is saved
            // and the thank-you text is never set.
            objflikndataservice.SendMail(txtEmail.Text, adminToEmailId, txtSubject.Text, txtMessage.Text, false);
            int i = objBLContacts.SaveContacts(objPLContacts);
            lblSuccessMessage.Text = "Gracias porcontactar con nosotros. Nospondremos en contacto con usted en breve";
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            SendMailandSaveContacts();
        }
    }
}
