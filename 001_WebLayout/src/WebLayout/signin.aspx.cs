/*
 * Sign-in page that hosts the SignInControl1 user control; its own Page_Load does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using B2BBLFE.Classes;
using WebLayout.usercontrols;

namespace WebLayout
{
    public partial class SignIn : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }

    
}
