/*
 * Shows the signed-in user's picture and full name in the comment control, read from the session
 * account on the first request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace TaldaNex.usercontrols
{
    public partial class WUCAddCourseComment : System.Web.UI.UserControl
    {
        protected HtmlImage imgProfile;
        protected HtmlGenericControl pProfileName;
        

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // An empty ProfileImage falls back to the default picture; otherwise the file is
                // taken from the user's folder under /Upload, named by their email.
                imgProfile.Src = LoggedAccount.ProfileImage == "" ? "/img/profileimage.jpg" : "/Upload/" + LoggedAccount.Email + "/profileimages/" + LoggedAccount.ProfileImage;
                pProfileName.InnerText = LoggedAccount.FirstName + " " + LoggedAccount.LastName;
               
            }
        }
      /// <summary>
      /// Public, so the hosting page can read or replace the account; a missing session entry
      /// yields a fresh account instead of null.
      /// </summary>
      public ZennoRio.classes.LoggedUserAccount LoggedAccount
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
    }
}
