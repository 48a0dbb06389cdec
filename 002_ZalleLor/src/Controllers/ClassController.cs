using System.Web.Mvc;

namespace ZalleLor.Controllers
{
    /// <summary>
    /// Target of the publisher pages' redirect when the preview kept in session has gone.
    /// </summary>
    public class ClassController : Controller
    {
        public ActionResult PageExpired()
        {
            ViewBag.Title = "ZalleLor - Page expired";
            return View();
        }
    }
}
