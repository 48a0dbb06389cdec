/*
 * Handles a publisher stepping out of a role or signing out, and fills ViewBag values for shared
 * menus. LogOutRole takes the session's AccessModel into the accessAccount field. It points that
 * model back at the publisher's own identity with no role or class, then redirects to the
 * dashboard. SignOut ends both the forms ticket and the session. The two private helpers only copy
 * their arguments into ViewBag keys for views to read.
 */
using System;
using System.Web;
using System.Web.Mvc;
using ZalleLor.Models;
using System.Data.Entity;
using ZalleLor.Repository;
using System.Web.Security;

namespace ZalleLor.Controllers
{
    public partial class PublisherController : Controller
    {
        // GET: Publisher/LogOutRole
        public ActionResult LogOutRole()
        {
            if (Session["AccessModel"] != null)
                accessAccount = (AccessModel)Session["AccessModel"];

            ViewBag.IsAssigned = false;
            ViewBag.ClassId = 0;
            ViewBag.RoleId = 0;
            if (accessAccount != null)
            {
                Users CurrentUserDetails = usersRepository.GetUserByID(accessAccount.CurrentUserId);

                // Points the publisher identity back at the signed-in user and clears role and
                // class, so the model describes the publisher rather than a chosen role.
                accessAccount.PublisherUserId = accessAccount.CurrentUserId;
                accessAccount.PublisherCompanyLogo = CurrentUserDetails.CompanyLogo;
                accessAccount.RoleId = 0;
                accessAccount.ClassId = 0;
                ViewBag.DisplayName = accessAccount.DisplayName;
                ViewBag.PublisherCompanyLogo = (!string.IsNullOrEmpty(accessAccount.PublisherCompanyLogo) ? "/CompanyLogos/" + accessAccount.PublisherCompanyLogo : "");
                ViewBag.CurrentUser_FirstName = accessAccount.CurrentUser_FirstName;
                ViewBag.CurrentUser_LastName = accessAccount.CurrentUser_LastName;
                // RoleId and ClassId were set to 0 above, so either branch stores 0; only
                // IsAssigned differs, and it is true when an access code is present.
                if (!string.IsNullOrEmpty(accessAccount.AccessCode))
                {
                    ViewBag.IsAssigned = true;
                    ViewBag.ClassId = accessAccount.ClassId;
                }
                else
                    ViewBag.RoleId = accessAccount.RoleId;
            }
            else
                accessAccount = new AccessModel();

            return RedirectToAction("Dashboard", "Publisher");
        }
        public ActionResult SignOut()
        {
            // Removes the forms authentication ticket and abandons the session, so the AccessModel
            // stored there is gone before the home page loads.
            FormsAuthentication.SignOut();
            Session.Abandon();
            return RedirectToAction("Index", "Home");
        }
        private void SetMenuProperties(string mainmenu_name, string sidemenu_name, string pagenavigation_name)
        {
            // For example, "Reports" gives the title "ZalleLor - Reports".
            ViewBag.Title = "ZalleLor - " + pagenavigation_name;
            ViewBag.MenuNavigation = mainmenu_name;
            ViewBag.SideMenuNavigation = sidemenu_name;
            ViewBag.PageNavigation = pagenavigation_name;
        }
        /// <summary>
        /// Stores each argument under a ViewBag key of the same name.
        /// </summary>
        private void SetOverviewProperties(string OverviewClasses, string ClassContent, string ContentStudent, string StudentReport)
        {
            ViewBag.OverviewClasses = OverviewClasses;
            ViewBag.ClassContent = ClassContent;
            ViewBag.ContentStudent = ContentStudent;
            ViewBag.StudentReport = StudentReport;
        }

    }
}
