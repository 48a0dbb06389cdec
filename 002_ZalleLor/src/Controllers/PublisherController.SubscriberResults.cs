/*
 * Fills the shared UserModel and ViewBag for three publisher views: students linked to one content
 * item, the classes a student subscribes to under the current publisher, and that student's
 * content results in one class. Each helper loads the full list from a repository and passes its
 * total count to PopulatePagingData. It then cuts the list to a six-item page and stores a
 * query-string fragment in ViewBag.Parameter for the paging links.
 */
namespace ZalleLor.Controllers
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using ZalleLor.Models;
    using ZalleLor.Repository;
    using System.Transactions;
    public partial class PublisherController : Controller
    {
        private void LoadStudentbyContent(UserModel model, int ContentId, int ClassId)
        {
            // Stays 1 unless the query string has a page value; a value TryParse rejects sets page
            // to 0, which falls into the first-page branch.
            int page = 1;
            model.OverViewContStudent = ContentRepository.GetStudentsbyContentId(ContentId);
            model.StudentCont = null;
            ViewBag.ClassId = Convert.ToInt32(ClassId);
            ViewBag.ContentId = ContentId;
            //Get Class Name for the Breadcrumb
            Classes Class = ContentRepository.GetClassbyId(Convert.ToInt32(ClassId));
            //Get Content Name for the Breadcrumb
            string ContTitle = ContentRepository.GetContentTitle(ContentId);
            // The heading counts distinct UserIds, so it can be smaller than the row count given
            // to paging when a student appears in several rows.
            SetOverviewProperties(Class.ClassName, ContTitle, "Students(" + model.OverViewContStudent.GroupBy(p => p.StudentForm.UserId).Count() + ")", "");
            SetMenuProperties("Dashboard", "", "");
            ViewBag.Parameter = "&ContentId=" + ContentId + "&ClassId=" + ClassId;

            //Pagination
            if (Request.QueryString["page"] != null)
            {
                int.TryParse(Request.QueryString["page"].ToString(), out page);
            }
            // The total is taken before slicing; slicing first would make the pager see at most
            // six rows.
            PopulatePagingData(model.OverViewContStudent.Count(), "Publisher", "StudentOverview", page);
            if (page > 1)
            {
                // For example, page 3 skips 12 rows and keeps rows 13 to 18.
                model.OverViewContStudent = model.OverViewContStudent.Skip(6 * (page - 1)).Take(6).ToList();
            }
            else
            {
                model.OverViewContStudent = model.OverViewContStudent.Take(6).ToList();
            }

            //Set title
            ViewBag.Title = "ZalleLor - Student";
        }
        public void LoadSubsriberClasses(int StudentId, int page, UserModel model)
        {
            model.SubcribedClasses = usersRepository.SubcribedClasses(StudentId, accessAccount.PublisherUserId);
            UserListModel User = usersRepository.GetUserbyId(StudentId);
            ViewBag.StudentName = User.FirstName + " " + User.LastName;
            ViewBag.StudentId = User.UserId;
            // The page comes from the caller rather than the query string; zero or negative values
            // show the first page.
            PopulatePagingData(model.SubcribedClasses.Count(), "Publisher", "Subscribers", page);
            if (page > 1)
            {
                model.SubcribedClasses = model.SubcribedClasses.Skip(6 * (page - 1)).Take(6).ToList();
            }
            else
            {
                model.SubcribedClasses = model.SubcribedClasses.Take(6).ToList();
            }
            ViewBag.Parameter = "&StudentId=" + StudentId;
            ViewBag.Page = page;
        }
        public void LoadSubscribedContentResult(int StudentId, int ClassId, int page, UserModel model)
        {
            model.SubcribedContentResult = usersRepository.SubcribedContentResult(ClassId, StudentId);
            UserListModel User = usersRepository.GetUserbyId(StudentId);
            ViewBag.StudentName = User.FirstName + " " + User.LastName;
            ViewBag.StudentId = User.UserId;
            Classes Class = ContentRepository.GetClassbyId(ClassId);
            ViewBag.ClassId = Class.ClassId;
            ViewBag.ClassName = Class.ClassName;
            PopulatePagingData(model.SubcribedContentResult.Count(), "Publisher", "Subscribers", page);
            if (page > 1)
            {
                model.SubcribedContentResult = model.SubcribedContentResult.Skip(6 * (page - 1)).Take(6).ToList();
            }
            else
            {
                model.SubcribedContentResult = model.SubcribedContentResult.Take(6).ToList();
            }
            // Both ids are needed so paging links reopen the same student and class.
            ViewBag.Parameter = "&StudentId=" + StudentId + "&ClassId=" + ClassId;
        }
    }
}
