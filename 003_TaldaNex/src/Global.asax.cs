/*
 * Maps the site's extensionless, partly Spanish friendly URLs onto .aspx pages at the start of
 * every request. Application_BeginRequest normalises the path and tries the UrlRules patterns in
 * array order. Each capture group becomes a query-string pair named by the rule, and the request
 * is rewritten to the rule's page with the original query appended. A path no rule matches falls
 * back to a same-named .aspx page, is left alone when a folder of that name exists, and otherwise
 * goes to ~/404.aspx.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Routing;

namespace TaldaNex
{
    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// The friendly URLs the pages link to, each with its page and the query-string names its
        /// groups fill ("{1}" in a page is the first group). The first match wins.
        /// </summary>
        private static readonly string[][] UrlRules = new string[][]
        {
            new[] { "^/$", "~/Default1.aspx" },
            new[] { "^/team$", "~/blank.aspx" },
            new[] { "^/cursos/applications/(\\d+)$", "~/courses/application.aspx", "courseid" },
            new[] { "^/cursos/[^/]+/[^/]+/(\\d+)/clases$", "~/courses/CoursesList.aspx", "lessonid" },
            new[] { "^/cursos/[^/]+/[^/]+/(\\d+)$", "~/courses/coursedetails.aspx", "courseid" },
            new[] { "^/cursos(?:/([^/]+))?(?:/([^/]+))?$", "~/Courseslist.aspx", "categoryname", "filter" },
            new[] { "^/perfil/[^/]+/(\\d+)$", "~/profile/viewprofile.aspx", "userid" },
            new[] { "^/panel$", "~/dashboard/dashboard.aspx" },
            new[] { "^/panel/aprendo$", "~/dashboard/taking.aspx" },
            new[] { "^/panel/enseño$", "~/dashboard/teaching.aspx" },
            new[] { "^/panel/deseos$", "~/dashboard/whislist.aspx" },
            new[] { "^/panel/mensajes$", "~/dashboard/courses.aspx" },
            new[] { "^/dashboard/[^/]+/[^/]+/(\\d+)/clases$", "~/dashboard/approvedvideolessons.aspx", "lessonid" },
            new[] { "^/dashboard/[^/]+/[^/]+/(\\d+)$", "~/dashboard/approvedvideocourses.aspx", "courseid" },
            new[] { "^/community/(\\d+)$", "~/courses/commnity.aspx", "courseid" },
            new[] { "^/fourmdiscussion/(\\d+)$", "~/courses/fourmdiscussion.aspx", "courseid" },
            new[] { "^/forumindetail/(\\d+)$", "~/courses/forumindetail.aspx", "discussionid" },
            new[] { "^/cart$", "~/courses/checkout.aspx" },
            new[] { "^/checkoutresponse$", "~/courses/checkoutresponse_old.aspx" },
            new[] { "^/courses/online$", "~/courses/courseproposal.aspx" },
            new[] { "^/courses/online/submitted$", "~/courses/coursesubmitted.aspx" },
            new[] { "^/courses/edit/(\\d+)$", "~/courses/courseeditapplication.aspx", "courseid" },
            new[] { "^/courses/uploadvideos/(\\d+)$", "~/courses/uploadvideos.aspx", "courseid" },
            new[] { "^/adminlogin$", "~/admin/adminlogin.aspx" },
            new[] { "^/newcourses$", "~/admin/newcourses.aspx" },
            new[] { "^/coursecontent/(\\d+)$", "~/admin/coursecontent.aspx", "courseid" },
            new[] { "^/courselistdetails/(\\d+)$", "~/admin/courselistdetails.aspx", "courseid" },
            new[] { "^/refunddetails/(\\d+)$", "~/admin/refunddetails.aspx", "CourseId" },
            new[] { "^/videoapproval/(\\d+)$", "~/admin/videoapprovallessons.aspx", "courseid" },
            new[] { "^/coursereviewaprrovaldetails/(\\d+)$", "~/admin/CourseReviewAprrovalDetails.aspx", "courseid" },
            new[] { "^/admin/coursereviews$", "~/admin/coursereviewapprove.aspx" },
            new[] { "^/admin/teacherfeedback$", "~/admin/userfeedbackapproval.aspx" },
            new[] { "^/admin/teacherfeedbackapprovals$", "~/admin/teacherfeedbackapproval.aspx" },
            new[] { "^/admin/approvedrejectedfeedbacksofteacher$", "~/admin/teacherapprovedrejectedfeedbacks.aspx" },
            new[] { "^/admin/feedbackaprrovaldetails/(\\d+)$", "~/admin/feedbackapprovaldetails.aspx", "id" },
            new[] { "^/admin/alluserdetails/(\\d+)$", "~/admin/userdetails.aspx", "id" },
            new[] { "^/admin/lessons/[^/]+/(\\d+)$", "~/admin/lessons.aspx", "lessonid" },
            new[] { "^/admin/([a-z]+)/[^/]+/(\\d+)$", "~/admin/{1}.aspx", "", "courseid" },
        };

        /// <summary>
        /// Rewrites the extensionless URL to its page, keeping RawUrl (the masters post back to
        /// it). A URL no rule names goes to ~{path}.aspx when that page exists, else to the 404 page.
        /// </summary>
        protected void Application_BeginRequest(object sender, EventArgs e)
        {
            string path = Request.Path;
            // Any percent escapes still present are decoded, so literal patterns such as the one
            // containing "ñ" in /panel/enseño can match the readable form.
            if (path.IndexOf('%') >= 0)
                path = Uri.UnescapeDataString(path);
            // A trailing slash is dropped except on the root, so "/panel/" matches the same rule
            // as "/panel" while "/" still hits the first rule.
            if (path.Length > 1 && path.EndsWith("/"))
                path = path.TrimEnd('/');
            // Anything with an extension, such as .aspx pages, scripts, images or files under
            // /Upload, is served as requested without rewriting.
            if (Path.HasExtension(path))
                return;
            // The leading "?" is stripped so the original parameters can be appended after the
            // rule's own pairs.
            string query = Request.Url.Query.TrimStart('?');
            // Order matters because the first match wins: "/cursos/applications/7" would also fit
            // the general /cursos rule as categoryname=applications and filter=7, so the
            // applications rule must stay above it.
            foreach (string[] rule in UrlRules)
            {
                Match match = Regex.Match(path, rule[0], RegexOptions.IgnoreCase);
                if (!match.Success)
                    continue;
                StringBuilder added = new StringBuilder();
                // rule[2] names group 1, rule[3] names group 2, and so on. An empty name, as in
                // the last admin rule, skips that group, and an empty capture, such as an absent
                // optional /cursos segment, adds no pair.
                for (int i = 2; i < rule.Length; i++)
                {
                    string value = match.Groups[i - 1].Value;
                    if (rule[i].Length > 0 && value.Length > 0)
                        added.Append(rule[i] + "=" + HttpUtility.UrlEncode(value) + "&");
                }
                // Only the last rule has a {1} placeholder: "/admin/CourseList/x/9" gives
                // ~/admin/courselist.aspx?courseid=9, with the lowercased first group naming the
                // page.
                string page = rule[1].Replace("{1}", match.Groups[1].Value.ToLowerInvariant());
                // Example: "/perfil/ana-lopez/12?tab=1" adds "userid=12&", which joined with
                // "tab=1" becomes "userid=12&tab=1"; with no original query the trailing "&" is
                // trimmed. A mapped page that is not on disk sends the request to the 404 page
                // with only the original query.
                if (page.Contains("{") || File.Exists(Server.MapPath(page)))
                    Context.RewritePath(page, string.Empty, (added + query).TrimEnd('&'));
                else
                    Context.RewritePath("~/404.aspx", string.Empty, query);
                // Processing stops after the first matching rule, whether it rewrote to the page
                // or to 404.
                return;
            }
            // Example: "/about" is rewritten to ~/about.aspx when that file exists. A path naming
            // a real folder is left unchanged, and anything else goes to the 404 page.
            if (File.Exists(Server.MapPath("~" + path + ".aspx")))
                Context.RewritePath("~" + path + ".aspx", string.Empty, query);
            else if (!Directory.Exists(Server.MapPath("~" + path)))
                Context.RewritePath("~/404.aspx", string.Empty, query);
        }

        protected void Application_Start(object sender, EventArgs e)
        {
        }

        protected void Application_End(object sender, EventArgs e)
        {
        }

        protected void Application_Error(object sender, EventArgs e)
        {
        }

        protected void Session_Start(object sender, EventArgs e)
        {
        }

        protected void Session_End(object sender, EventArgs e)
        {
        }
    }
}
