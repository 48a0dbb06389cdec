/*
 * Script-callable web service whose one method passes a prefix and search type to
 * BLPage.GetTopSearchResult and returns its strings. ScriptService lets page scripts call it and
 * receive JSON.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.Security;
using System.Web.Services;
using B2BBLFE.Classes;

namespace WebLayout.Webservices
{
    [System.Web.Script.Services.ScriptService]
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    public class DBService : System.Web.Services.WebService
    {
        [WebMethod]
        public List<string> GetCustomers(string prefix, string searchtype)
        {

            BLPage blPage = new BLPage();
            return blPage.GetTopSearchResult(prefix, searchtype);
        }
    }
}
