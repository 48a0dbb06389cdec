/*
 * Serves the site's informational pages and handles the home page's sign-up form: a posted sign-up
 * email is kept in session and the visitor is sent to the account registration action, while any
 * other post just shows the home view again.
 */
using System;
using System.Web;
using System.Web.Mvc;
using ZalleLor.Models;

namespace ZalleLor.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult About()
        {
            ViewBag.Title = "ZalleLor - About us";
            return View();
        }
        public ActionResult Howitworks()
        {
            ViewBag.Title = "ZalleLor - How it works";
            return View();
        }
        public ActionResult Index()
        {
            ViewBag.Title = "ZalleLor - Home";
            return View();
        }
        public ActionResult Review()
        {
            return View();
        }
        [HttpPost]
        public ActionResult Index(string btnSignup="")
        {
            // The comparison ignores case, so a button value of "SignUp" also matches.
            if (btnSignup.ToLower() == "signup")
            {
                if (Request.Form["home_signup_textbox"] != null)
                {
                    // The email is kept in session because the redirect that follows starts a new
                    // request.
                    Session["SignUpEmail"] = Request.Form["home_signup_textbox"].ToString();

                    return RedirectToAction("Registration", "Account");
                }
            }
            // Reached when the button value is not "signup" or the textbox field is absent from
            // the form.
            return View();
        }
    }
}
