using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Com.Lanvivo;

namespace WebLayout
{
    public partial class categories : Com.Lanvivo.BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                PageLoad();

            }
        }

        private void PageLoad()
        {
        }
    }
}
