using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZennoRio.classes;
using BLWelbefen.classes;
using System.Web.Security;

namespace TaldaNex
{
    public partial class login : System.Web.UI.Page
    {
        int intresult = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
           

            if (!IsPostBack)
            {
                this.Page.Title = "Ingresar - Welbefen";
                if (Request.Cookies["Login"] != null)
                {
                    txt_chldsinginemail.Value = Request.Cookies["Login"].Values[0];
                    txt_chldsiginpwd.Attributes.Add("value", Request.Cookies["Login"].Values[1]);
                    txt_chldsiginCheckbox.Checked = true;
                }
                 if (Request.QueryString["redirect"] != null)
                     aRegisterLink.HRef = "/signup?redirect=" + Request.QueryString["redirect"].ToString();
            }
            
        }

        protected void btn_Click(object sender, EventArgs e)
        {
        }


    }
}
