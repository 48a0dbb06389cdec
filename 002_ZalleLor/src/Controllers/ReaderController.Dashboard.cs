/*
 * Builds the reader dashboard: it checks the signed-in account, loads the reader's classes,
 * publishers and contents through ReaderRepository, then either runs a filtered search or lists
 * all contents, and shows six items per page. LoadAllClasses applies the same six-per-page slicing
 * for the ClassSubscription listing. Both paths call PopulatePagingData after the full content
 * list is set, because it needs the total row count to write the paging values into ViewBag. It
 * also reads ViewBag.ContentPreview, so whatever that holds changes how the page count is
 * computed.
 */
using ZalleLor.Models;
using ZalleLor.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;

namespace ZalleLor.Controllers
{
    public partial class ReaderController : Controller
    {
        /// <summary>
        /// When PublisherUserid is 0, loads the content of the first publisher in
        /// model.AllPublishers, or calls GetAllClass with 0 if there are none; a nonzero
        /// PublisherUserid leaves TotalClassContent as it was. Example: page 3 skips 12 items and
        /// takes items 13 to 18.
        /// </summary>
        private void LoadAllClasses(string id, ref ReaderModel model, int page, int PublisherUserid)
        {
            if (PublisherUserid == 0)
            {
                var firstPublisher = model.AllPublishers.FirstOrDefault();
                if (firstPublisher != null)
                {
                    model.TotalClassContent = ReaderRepository.GetAllClass(firstPublisher.UserId).ToList();
                }
                else
                {

                    model.TotalClassContent = ReaderRepository.GetAllClass(PublisherUserid).ToList();
                }
            }
            if (model.TotalClassContent != null)
            {
                // A page of zero or less is served as the first page.
                if (page <= 1)
                {

                    model.PageClassContent = model.TotalClassContent.Take(6).ToList();
                }
                else
                {
                    model.PageClassContent = model.TotalClassContent.Skip(6 * (page - 1)).Take(6).ToList();
                }
                PopulatePagingData(model.TotalClassContent.Count, "Reader", "ClassSubscription", page);
                // Stores the raw page value, so page 0 shows the first six items but records 0.
                model.CurrentPage = (int)page;
            }
        }
        /// <summary>
        /// Writes the current page, page count, link base and paging flag into ViewBag for the view
        /// to draw page links.
        /// </summary>
        void PopulatePagingData(int totalRows, string controllerName, string actionName, int? page = 1)
        {
            int pageCount = 0;
            double decPageCount = 0.0;
            if (ViewBag.ContentPreview == null)
            {
                // Decimal division keeps the fraction, so 14 rows give 2.33 and a ceiling of 3
                // pages; 0 rows give 0 pages.
                decPageCount = (double)((decimal)totalRows / (decimal)6);

                pageCount = (int)Math.Ceiling(decPageCount);
            }
            else
            {
                // When ContentPreview holds any value, totalRows is taken as the page count
                // itself, with no division by six.
                pageCount = totalRows;
            }
            ViewBag.CurrentPage = page;
            ViewBag.PageCount = pageCount; ;
            // For example "/Reader/Dashboard"; the view adds the page and ViewBag.Parameter to
            // this.
            ViewBag.PagingNavigation = "/" + controllerName + "/" + actionName;
            // Page links appear only when there is more than one page.
            ViewBag.EnablePaging = (pageCount > 1); ;
        }
        public ActionResult Dashboard(List<ReaderContentModel> list, string id, int? page = 1, string IsPublisher = null, string Quiz = null, string keyword = null, string Classes = null, string Pubhlisher = null,
            string Category = null)
        {

            var result = UserAuthentication();
            // A CurrentUserId of 0 means authentication did not succeed, so the result from
            // UserAuthentication is returned as is.
            if (accessAccount.CurrentUserId == 0) return result;
            else
            {
                // Accounts that have an AccessCode are sent to the publisher's BuildClass page
                // instead of the dashboard.
                if (!string.IsNullOrEmpty(accessAccount.AccessCode))
                {
                    return RedirectToAction("BuildClass", "Publisher");
                }
                else
                {
                    ReaderModel model = new ReaderModel();
                    model.form = new Users();
                    model.catForm = new Categories();

                    var ReaderAllSearch_Text = string.Empty;
                    var ReaderPublisherName = string.Empty;
                    int ClassId = 0;
                    // A missing or non-numeric id leaves ClassId at 0, which matches no class
                    // below.
                    Int32.TryParse(id, out ClassId);
                    // Fills the reader's classes, publishers and contents, plus the publisher name
                    // and search text used for the menu.
                    ReaderRepository.GetAllClass(accessAccount.CurrentUserId, ref model.ReaderClasses, ref model.ReaderPublisher, ref model.ReaderContents, ref ReaderPublisherName, ref ReaderAllSearch_Text, ClassId);
                    if (!string.IsNullOrEmpty(Quiz) || !string.IsNullOrEmpty(keyword) || !string.IsNullOrEmpty(Classes) || !string.IsNullOrEmpty(Pubhlisher) ||
                        !string.IsNullOrEmpty(Category))
                    {
                        LoadSearchData(keyword, model, Classes, Pubhlisher, Category, Quiz, page.Value);
                        // Rebuilds the active filters as a query fragment for paging links;
                        // keyword "math" with Classes "5" gives "&keyword=math&Classes=5".
                        ViewBag.Parameter = (!string.IsNullOrEmpty(keyword) ? "&keyword=" + keyword : "") +
                            (!string.IsNullOrEmpty(Classes) ? "&Classes=" + Classes : "") + (!string.IsNullOrEmpty(Pubhlisher) ? "&Pubhlisher=" + Pubhlisher : "") +
                            (!string.IsNullOrEmpty(Category) ? "&Category=" + Category : "") + (!string.IsNullOrEmpty(Quiz) ? "&Quiz=" + Quiz : "");

                        // A keyword on its own counts as a basic search; any of the other filters
                        // marks the search as advanced.
                        if (!string.IsNullOrEmpty(Quiz) || !string.IsNullOrEmpty(Classes) || !string.IsNullOrEmpty(Pubhlisher) || !string.IsNullOrEmpty(Category))
                        {
                            model.IsAdvancedSearch = true;
                        }
                        else
                        {
                            model.IsAdvancedSearch = false;
                        }

                        ViewBag.Quiz = Quiz;
                        ViewBag.Classes = Classes;
                        SetMenuProperties("Dashboard", ReaderPublisherName);
                    }
                    else
                    {
                        // Without filters, every content item is listed in ContentId order.
                        model.TotalClassContent = model.ReaderContents.OrderBy(p => p.ContentId).ToList();
                        ViewBag.Parameter = !string.IsNullOrEmpty(id) ? "&id=" + id : "";
                        model.IsSearchClass = false;
                        model.IsAdvancedSearch = false;
                        SetMenuProperties("Dashboard", ReaderPublisherName, ReaderAllSearch_Text);
                    }
                    // With an empty or null list, PageClassContent is not set.
                    if (model.TotalClassContent != null && model.TotalClassContent.Count > 0)
                    {
                        // Page 2 skips the first 6 items and takes the next 6.
                        if (page <= 1 && page != null)
                        {
                            model.PageClassContent = model.TotalClassContent.Take(6).ToList();
                        }
                        else
                        {
                            model.PageClassContent = model.TotalClassContent.Skip(6 * ((int)page - 1)).Take(6).ToList();
                        }
                    }
                    PopulatePagingData(model.TotalClassContent != null ? model.TotalClassContent.Count : 0, "Reader", "Dashboard", page);
                    model.CurrentPage = (int)page;

                    if (model.ReaderClasses != null && model.ReaderClasses.Count > 0)
                    {
                        // The publisher of the class matching ClassId, or 0 when no class matches.
                        var publisherid = model.ReaderClasses.Where(clsid => clsid.ClassId == ClassId).Select(publsid => (int)publsid.PublisherUserId).FirstOrDefault();
                        if (publisherid != 0)
                        {
                            var ClassIds = 0;
                            // With IsPublisher "true" the first class of that publisher is chosen;
                            // otherwise the class matching ClassId itself.
                            if (IsPublisher == "true")
                            {
                                ClassIds = model.ReaderClasses.Where(publsid => publsid.PublisherUserId == publisherid).Select(clsid => clsid.ClassId).FirstOrDefault();
                            }
                            else
                            {
                                ClassIds = model.ReaderClasses.Where(cntnid => cntnid.ClassId == ClassId).Select(clsid => clsid.ClassId).FirstOrDefault();
                            }
                            ViewBag.ClassId = ClassIds;
                        }
                        else
                        {
                            // With no matching class, the reader's first class is selected.
                            ViewBag.ClassId = model.ReaderClasses[0].ClassId;
                        }

                        if (!string.IsNullOrEmpty(id))
                        {
                            // Stays null when id names a class the reader does not have, which
                            // skips the payment lookup.
                            model.ClassForm = model.ReaderClasses.Where(cls => cls.ClassId == ClassId).FirstOrDefault();
                        }
                        else
                        {
                            model.ClassForm = model.ReaderClasses[0];
                        }
                        if (model.ClassForm != null)
                        {
                            model.ClassPay = ReaderRepository.GetClassPaymentDetails(model.ClassForm.ClassId, accessAccount.CurrentUserId);
                        }
                    }
                    // A ReaderModel passed through TempData carries a payment result message,
                    // which is shown with the selected class name added.
                    if (TempData["ClassPaymentModel"] != null)
                    {
                        var resuktObj = TempData["ClassPaymentModel"] as ReaderModel;
                        if (model.ClassForm != null)
                        {
                            model.ValidationMessage = resuktObj.ValidationMessage + model.ClassForm.ClassName;

                        }
                        model.ValidationMessageType = resuktObj.ValidationMessageType;
                        ViewBag.IsClassSucced = true;
                    }
                    _ObjectInitialize(ref model);
                    ViewBag.IsPublisher = true;
                    LoadPageSelectedCategoriesPublishersForReader(Pubhlisher, Category);
                    return View(model);
                }
            }
        }
    }
}
