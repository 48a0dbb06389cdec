/*
 * Reads the access model from session for publisher actions, fills ViewBag with the user's display
 * data, and returns a sign-in redirect when no model exists or null when the request may proceed.
 */
using System.Web;
using System.Web.Mvc;
using System.Data.Entity;
using System.Web.Security;
using System.Transactions;

using ZalleLor.Models;

namespace ZalleLor.Controllers
{
    public partial class PublisherController : Controller
    {

        private ActionResult UserAuthentication()
        {
            // Built first but returned only when no access model is found; a null return means the
            // caller may continue.
            ActionResult Result = RedirectToAction("SignIn", "Account");
            // Defaults are set first so views find these keys even on the redirect path.
            ViewBag.IsAssigned = false;
            ViewBag.ClassId = 0;
            ViewBag.RoleId = 0;
            // With nothing in session, the field keeps whatever value it already held.
            if (Session["AccessModel"] != null)
                accessAccount = (AccessModel)Session["AccessModel"];
            if (accessAccount != null)
            {
                ViewBag.DisplayName = accessAccount.DisplayName;
                // An empty logo name gives an empty string rather than a bare folder path.
                ViewBag.PublisherCompanyLogo = !string.IsNullOrEmpty(accessAccount.PublisherCompanyLogo) ? "/CompanyLogos/" + accessAccount.PublisherCompanyLogo : "";
                ViewBag.CurrentUser_FirstName = accessAccount.CurrentUser_FirstName;
                ViewBag.CurrentUser_LastName = accessAccount.CurrentUser_LastName;
                ViewBag.PublisherUser_FirstName = accessAccount.PublisherUser_FirstName;
                ViewBag.PublisherUser_LastName = accessAccount.PublisherUser_LastName;
                // A non-empty access code marks an assigned user, who gets a class id while RoleId
                // stays 0; otherwise only the role id is set.
                if (!string.IsNullOrEmpty(accessAccount.AccessCode))
                {
                    ViewBag.IsAssigned = true;
                    ViewBag.ClassId = accessAccount.ClassId;
                }
                else
                {
                    ViewBag.RoleId = accessAccount.RoleId;
                }
            }
            else
            {
                accessAccount = new AccessModel();
                return Result;
            }

            return null;
        }

    }
}
