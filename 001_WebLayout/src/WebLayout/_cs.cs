/*
 * Registration page code-behind holding the NewUser1 registration control, which handles the form;
 * its own Page_Load is empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace WebLayout
{
    public class Registration : System.Web.UI.Page
    {
        protected WebLayout.usercontrols.WUCNewUserRegister NewUser1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
