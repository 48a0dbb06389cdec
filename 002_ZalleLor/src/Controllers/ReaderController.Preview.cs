using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ZalleLor.Repository;
using ZalleLor.Models;
using System.Web.Security;



namespace ZalleLor.Controllers
{
    public partial class ReaderController : Controller
    {
        /// <summary>
        /// To Preview the contents
        /// </summary>
        public ActionResult Preview(int ContentId = 0, int ClassId = 0, int? page = 1)
        {
            // The result of UserAuthentication is only returned when no current user id is set;
            // otherwise it is ignored and the preview continues.
            ActionResult actResult = UserAuthentication();
            if (accessAccount.CurrentUserId == 0)
                return actResult;

            if (!string.IsNullOrEmpty(accessAccount.AccessCode))
            {
                return RedirectToAction("BuildClass", "Publisher");
            }

            var ReaderMdl = new ReaderModel();
            /* ContentId is will be 0. It will be changed to other id If the publisher dash board open's the content.
             * Based on conditions below codes get the publisher dash board information
             */
            if (ContentId != 0)
            {
                Contents Published_Content_Details = ContentRepository.GetContentListById(ContentId).FirstOrDefault();
                ReaderMdl.ContentTitle = Published_Content_Details.ContentTitle;

                List<ContentPages> Content_Pages = ContentRepository.GetContentPages(Published_Content_Details.ContentId).ToList();
                ReaderMdl.ReaderPageDesc = new List<ContentPages>();
                if (Content_Pages.Count > 0)
                {
                    for (int i = 1; i <= Content_Pages.Count(); i++)
                    {
                        ContentPages items = new ContentPages();
                        // Pages are renumbered by position, so the third stored page gets
                        // ContentPageId 3 and the page parameter can be matched against it
                        // directly.
                        items.ContentPageId = i;
                        items.PageDescription = Content_Pages[i - 1].PageDescription;
                        items.ContentId = Content_Pages[i - 1].ContentId;
                        ReaderMdl.ReaderPageDesc.Add(items);
                    }
                }
                // Query-string suffix that carries the content and class ids across paging links.
                @ViewBag.Parameter = "&ContentId=" + ContentId + "&ClassId=" + ClassId + "";
                if (ReaderMdl.ReaderPageDesc != null && ReaderMdl.ReaderPageDesc.Count > 0)
                {
                    List<ContentPages> ContentInformation = new List<ContentPages>();
                    @ViewBag.ContentPreview = true;
                    PopulatePagingData(ReaderMdl.ReaderPageDesc.Count, "Reader", "Preview", page);
                    if (page >= 1 && page != null)
                    {
                        ContentInformation = ReaderMdl.ReaderPageDesc.FindAll(v => v.ContentPageId == page);
                    }


                    // The quiz is attached only on the final page, for example when there are 5
                    // pages and page is 5.
                    if ((ReaderMdl.ReaderPageDesc.Count == page) && (page != null))
                    {
                        if (Published_Content_Details.QuizId != null)
                        {
                            ReaderMdl.QuizId = Published_Content_Details.QuizId.Value;
                            ReaderMdl.QuestAns = ReaderRepository.QuestionAnswer(ReaderMdl.QuizId).ToList();
                        }
                    }
                    ContentPages currentPage = ContentInformation.FirstOrDefault();
                    // A page outside 1 to the page count matches nothing, so ContentPageDesc stays
                    // null.
                    ReaderMdl.ContentPageDesc = currentPage != null ? currentPage.PageDescription : null;
                }
            }
            string className = string.Empty;
            string publisher = string.Empty;
            int IsParse;
            int.TryParse(Convert.ToString(ClassId), out IsParse);
            // The ref arguments fill the model's class, publisher and content lists, and also the
            // publisher and class names used in the menu.
            ReaderRepository.GetAllClass(accessAccount.CurrentUserId, ref ReaderMdl.ReaderClasses, ref ReaderMdl.ReaderPublisher, ref ReaderMdl.ReaderContents, ref publisher, ref className, IsParse);
            @ViewBag.IsPublisher = true;
            @ViewBag.ClassId = ClassId;

            SetMenuProperties("Dashboard", publisher, className, ReaderMdl.ContentTitle);

            return View(ReaderMdl);
        }
    }
}
