namespace MiniWebSites.UserControls
{
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using B2BBLFE.Classes;
    using System.Web.UI.HtmlControls;
}
