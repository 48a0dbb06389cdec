/*
 * Signs a user in through an access link and switches them into a publisher role, keeping the
 * result in the session. A GET to Index shows the access form only when an accessRequest query
 * value is present; otherwise it sends the user to Account/SignIn. The POST checks the submitted
 * password against that code through the class repository. On success it stores the returned
 * AccessModel under Session["AccessModel"] and goes to Publisher/BuildClass. Role reads
 * publisherId and roleId for the user already in the session, replaces the session model when a
 * role is granted, and always redirects to Publisher/Dashboard.
 */
namespace ZalleLor.Controllers
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using ZalleLor.DAL;
    using ZalleLor.Models;
    using ZalleLor.Repository;

    public class AccessController : Controller
    {
        private IClassRepository classRepository;
        private IUsersRepository usersRepository;
        /// <summary>
        /// Set only after a successful check, together with the session entry; the POST reads its
        /// ClassId for the BuildClass redirect right after sign-in sets it.
        /// </summary>
        private AccessModel accessAccount = null;
        /// <summary>
        /// Passed as the third argument to GetAccessDetails, alongside the access code and
        /// password.
        /// </summary>
        private int _accessAttemptLimit = 3;

        /// <summary>
        /// Each repository gets its own SQLDBContext instance, so the two do not share a context.
        /// </summary>
        public AccessController()
        {
            classRepository = new ClassRepository(new SQLDBContext());
            usersRepository = new UsersRepository(new SQLDBContext());
        }

        // GET: /Access/
        public ActionResult Index()
        {
            //is access request
            if (Request.QueryString["accessRequest"] != null)
            {
                ViewBag.AccessRequestCode = Request.QueryString["accessRequest"].ToString();
            }
            else
            {
                return RedirectToAction("SignIn", "Account");
            }

            return View();
        }

        /// <summary>
        /// Acces the role.
        /// </summary>
        /// <returns></returns>
        public ActionResult Role()
        {
            ActionResult checkResults = CheckAccessAndRedirect();
            return checkResults;
        }

        /// <summary>
        /// Checks the access and redirect.
        /// </summary>
        /// <returns></returns>
        private ActionResult CheckAccessAndRedirect()
        {
            //is access request
            if ((Request.QueryString["publisherId"] != null) && (Request.QueryString["roleId"] != null))
            {
                // These stay 0 when a value fails to parse or no session model exists; for
                // example, publisherId=abc gives 0, and the lookup still runs with 0.
                int publisherId = 0;
                int currentuserId = 0;
                int roleId = 0;

                int.TryParse(Request.QueryString["publisherId"].ToString(), out publisherId);                
                int.TryParse(Request.QueryString["roleId"].ToString(), out roleId);

                if (Session["AccessModel"] != null)
                {
                    accessAccount = (AccessModel)Session["AccessModel"];
                    currentuserId = accessAccount.CurrentUserId;
                }

                // With no AccessModel in the session, currentuserId is 0 here.
                var accessResult = usersRepository.GetRoleAccessDetails(publisherId, currentuserId, roleId);

                if (accessResult != null)
                {
                    // The session is replaced only when both ids are positive; otherwise any
                    // earlier session model is kept unchanged.
                    if ((accessResult.PublisherUserId > 0) && (accessResult.RoleId > 0))
                    {
                        // Null becomes empty; the pages add the /CompanyLogos/ prefix.
                        accessResult.PublisherCompanyLogo = !string.IsNullOrEmpty(accessResult.PublisherCompanyLogo) ? accessResult.PublisherCompanyLogo : string.Empty;

                        //set sessions for publisher
                        Session["AccessModel"] = accessResult;
                        accessAccount = accessResult;
                    }
                }
            }

            // Reached whatever happened above, including missing query values or a lookup that
            // returned null.
            return RedirectToAction("Dashboard", "Publisher");
        }

        //
        // POST: /Access/
        [HttpPost]
        public ActionResult Index(FormCollection collection)
        {
            string accessRequest = string.Empty;

            //is access request
            if (Request.QueryString["accessRequest"] != null)
            {
                accessRequest = Request.QueryString["accessRequest"].ToString();
                ViewBag.AccessRequestCode = Request.QueryString["accessRequest"].ToString();

                // GetValues returns null when the field was not posted; if it was posted more than
                // once, only the first value is used.
                if (collection.GetValues("AccessCodePwd") != null)
                {
                    string accessCodePassword = collection.GetValues("AccessCodePwd")[0];

                    //sign user in
                    if (ValidatAccesseLinkAndSignIn(accessRequest, accessCodePassword))
                    {
                        //sign in success, redirect
                        return RedirectToAction("BuildClass", "Publisher", new { id = accessAccount.ClassId});
                    }

                    // Reached when the code and password pair is rejected, so the form is shown
                    // again with this message.
                    ViewBag.PageMessage = "Invalid Access Code/ Password.";
                    ViewBag.PageMessageType = "error";
                }
                else
                {
                    ViewBag.PageMessage = "Please enter access code.";
                    ViewBag.PageMessageType = "error";
                }
            }
            else
            {
                return RedirectToAction("SignIn", "Account");
            }

            return View();
        }

        /// <summary>
        /// Returns true only when the repository returns a model with CurrentUserId above 0; only
        /// then are the session and accessAccount set, which the POST relies on for its redirect.
        /// </summary>
        private bool ValidatAccesseLinkAndSignIn(string requestCode, string accessPwd)
        {
            var accessResult = classRepository.GetAccessDetails(requestCode, accessPwd, _accessAttemptLimit);

            if (accessResult != null)
            {
                if (accessResult.CurrentUserId > 0)
                {
                    // An empty or null logo stays empty; the pages add the /CompanyLogos/ prefix.
                    accessResult.PublisherCompanyLogo = !string.IsNullOrEmpty(accessResult.PublisherCompanyLogo) ? accessResult.PublisherCompanyLogo : "";

                    //set sessions for publisher
                    Session["AccessModel"] = accessResult;
                    accessAccount = accessResult;

                    return true;
                }
            }

            return false;
        }
    }
}
