/*
 * Serves the publisher's content list page, showing either all content filtered by category and
 * day or the contents of one class. Authentication runs first, and its result is returned when no
 * current user id is set. Session filter values are cleared on each request. The chosen branch
 * then fills a ContentListModel and sets menu and paging data in ViewBag. Any message left in
 * TempData by an edit is copied in before the view renders.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using ZalleLor.Models;
using ZalleLor.Repository;

namespace ZalleLor.Controllers
{
    public partial class PublisherController : Controller
    {
        public ActionResult AllContent(int? page = 1,int ClassId=0, string CategoryId = null, string Day=null)
        {
            // The authentication result is returned only when CurrentUserId stays 0; otherwise it
            // is discarded.
            ActionResult result = UserAuthentication();

            if (accessAccount.CurrentUserId == 0)
                return result;
            
            var modelresult = new ContentListModel();
            // Resets all three session entries whenever any one of them is set.
            if (Session["PagedModelData"] != null || Session["CategoryId"] !=null || Session["Date"]!=null)
            {
                Session["PagedModelData"] = null;
                Session["CategoryId"] = null;
                Session["Date"] = null;
            }
            if (ClassId == 0)
            {
                SetMenuProperties("Build", "Content Tools", "All Content");
                LoadAllContent(ref modelresult, page ?? 0, CategoryId,Day);
                modelresult.OverViewClsContent = null;
                // Builds the query-string suffix that paging links carry; for example, CategoryId
                // "5" with no Day gives "&CategoryId=5".
                ViewBag.Parameter = (!string.IsNullOrEmpty(CategoryId) ? "&CategoryId=" + CategoryId : "") + ((!string.IsNullOrEmpty(Day)) ? "&Day=" + Day : "");
            }
            else
            {
                modelresult.PageRights = GetPageRights();
                modelresult.OverViewClsContent = ContentRepository.GetContentsbyClassId(ClassId);
                ViewBag.ClassId = ClassId;
                Classes Cls = ContentRepository.GetClassbyId(ClassId);
                SetOverviewProperties(Cls.ClassName, "Contents(" + modelresult.OverViewClsContent.Count + ")", "", "");
                SetMenuProperties("Dashboard", "", "");
                ViewBag.Parameter = "&ClassId=" + ClassId;
                // Paging uses the full class content count, taken before the list is trimmed to
                // one page.
                PopulatePagingData(modelresult.OverViewClsContent.Count(), "Publisher", "AllContent", page);
                // Pages hold six items: a null, zero or 1 page gives the first six, while page 3
                // skips 12 and takes items 13 to 18.
                if (page <= 1 || !page.HasValue)
                {
                    modelresult.OverViewClsContent = (from t in modelresult.OverViewClsContent select t).Take(6).ToList();
                }
                else
                {
                    modelresult.OverViewClsContent = (from t in modelresult.OverViewClsContent select t).Skip(6 * (page.Value - 1)).Take(6).ToList();
                }
                ViewBag.Title = "ZalleLor - AllContent";
            }
            if (ViewBag.IsPageDiscard == null)
            {
                ViewBag.IsPageDiscard = false;
            }
            // Carries over the message and message type from an edit that stored its model in
            // TempData.
            if (TempData["EditContentModel"] != null)
            {
                ContentModel content = TempData["EditContentModel"] as ContentModel;
                modelresult.Message = content.Message;
                modelresult.MessageType = content.MessageType;
            }
            return View(modelresult);
        }
    }
}
