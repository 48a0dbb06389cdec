/*
 * Fills the ViewBag with the menu names for a reader page and derives the page title from them,
 * preferring the page name, then both menu names, then the default name.
 */
using ZalleLor.DAL;
using ZalleLor.Models;
using System.Web;
using System.Web.Mvc;

namespace ZalleLor.Controllers
{
    public partial class ReaderController : Controller
    {
        /// <summary>
        /// Side and page names are optional; leaving them out with an empty main name makes the
        /// title fall back to DefaultName.
        /// </summary>
        private void SetMenuProperties(string DefaultName, string mainmenu_name, string sidemenu_name = "", string pagenavigation_name = "")
        {
            ViewBag.Title = "ZalleLor - " + pagenavigation_name;
            ViewBag.DefaultName = DefaultName;
            ViewBag.MenuNavigation = mainmenu_name;
            ViewBag.SideMenuNavigation = sidemenu_name;
            // The title checks below read these ViewBag values back, so they must be set first.
            ViewBag.PageNavigation = pagenavigation_name;

            // The last branch joins both menu names even if one is empty, e.g. main "Books" with
            // no side name gives "ZalleLor - Books - ".
            if (string.IsNullOrEmpty(ViewBag.MenuNavigation) && string.IsNullOrEmpty(ViewBag.SideMenuNavigation) && string.IsNullOrEmpty(ViewBag.PageNavigation))
                ViewBag.Title = "ZalleLor - " + ViewBag.DefaultName;
            else if (!string.IsNullOrEmpty(ViewBag.PageNavigation))
                ViewBag.Title = "ZalleLor - " + ViewBag.PageNavigation;
            else
                ViewBag.Title = "ZalleLor - " + ViewBag.MenuNavigation + " - " + ViewBag.SideMenuNavigation;
        }
    }
}
