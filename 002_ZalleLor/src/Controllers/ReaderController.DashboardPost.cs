/*
 * Handles the reader dashboard postback once UserAuthentication succeeds. It either records a
 * subscription or access request for a class and re-runs the current search, or runs a filtered
 * class search; an empty filter set produces a warning instead. It then loads the dashboard's
 * default data, cuts TotalClassContent into pages of six and picks the class whose payment details
 * are shown. Finally it builds the filter query string used by paging links. IsSearchClass is set
 * after a subscription or request, on an empty filter set and when a search finds nothing.
 */
using ZalleLor.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace ZalleLor.Controllers
{
    public partial class ReaderController : Controller
    {
        [HttpPost]
        public ActionResult Dashboard(ReaderModel model, List<ReaderContentModel> list, FormCollection collection, string id, string btnSubmit, string Subscribeid, string SendRequestid)
        {
            // page stays 1 unless a subscribe button posts btnpage, so the later (int)page casts
            // never see null.
            int? page = 1;
            ActionResult result = UserAuthentication();
            if (accessAccount.CurrentUserId == 0) return result;
            model.form = new Users();
            model.catForm = new Categories();
            model.IsSearchClass = false;
            model.IsAdvancedSearch = false;
            // The keyword is trimmed, and a blank keyword stays null so it counts as no filter.
            string keyword = null;
            if (!string.IsNullOrEmpty(model.keyword))
            {
                keyword = model.keyword.Trim();
            }
            // Only the first posted value of each dropdown is used. An empty string counts as
            // unset in the filter check below.
            string strCategrys = collection.GetValues("Categrys")[0].ToString();
            string strPubNames = collection.GetValues("PubNames")[0].ToString();
            string SelectClassType = Request.Form["SelectClassType"];
            string IsHaveQuiz = Request.Form["IsHaveQuiz"];
            // Only exact Public/Private and Yes/No values act as filters; anything else becomes
            // null.
            if (SelectClassType != "Public" && SelectClassType != "Private")
            {
                SelectClassType = null;
            }
            if (IsHaveQuiz != "Yes" && IsHaveQuiz != "No")
            {
                IsHaveQuiz = null;
            }
            ViewBag.Quiz = IsHaveQuiz;
            ViewBag.Classes = SelectClassType;
            ViewBag.Pubhlisher = strPubNames;
            ViewBag.Category = strCategrys;
            ClassSubscription charge = new ClassSubscription();
            // Status 1 with SubscriptionDate marks a direct subscription. The Send Request branch
            // below stores status 2 with RequestedDate instead.
            if (btnSubmit == "Subscribe" && btnSubmit != null)
            {
                if (Request.QueryString["btnpage"] != null)
                {
                    page = Convert.ToInt32(Request.QueryString["btnpage"]);
                }
                charge.ClassId = Convert.ToInt32(Subscribeid);
                charge.RequestedUserId = accessAccount.CurrentUserId;
                charge.SubscriptionStatus = 1;
                charge.SubscriptionDate = DateTime.Now;
                ReaderRepository.SaveClassChanges(charge);
                ReaderRepository.Save();
                model.IsSearchClass = true;
                // After the save, the search is run again with the same filters and page so the
                // listing is rebuilt from the repository.
                LoadSearchData(keyword, model, SelectClassType, strPubNames, strCategrys, IsHaveQuiz, (int)page);
                model.ValidationMessageType = "success";
                model.ValidationMessage = "You have Subscribed Successfully.";
            }
            else if (btnSubmit == "Send Request" && btnSubmit != null)
            {
                if (Request.QueryString["btnpage"] != null)
                {
                    page = Convert.ToInt32(Request.QueryString["btnpage"]);
                }
                charge.ClassId = Convert.ToInt32(SendRequestid);
                charge.SubscriptionStatus = 2;
                charge.RequestedUserId = accessAccount.CurrentUserId;
                charge.RequestedDate = DateTime.Now;
                ReaderRepository.SaveClassChanges(charge);
                ReaderRepository.Save();
                model.IsSearchClass = true;
                LoadSearchData(keyword, model, SelectClassType, strPubNames, strCategrys, IsHaveQuiz, (int)page);
                model.ValidationMessageType = "success";
                model.ValidationMessage = "You have sent Request Successfully.";
            }
            else
            {
                // With no filter of any kind, no search runs and the reader is asked for a
                // keyword.
                if (string.IsNullOrEmpty(keyword) && string.IsNullOrEmpty(SelectClassType) && string.IsNullOrEmpty(strPubNames) && string.IsNullOrEmpty(strCategrys) && string.IsNullOrEmpty(IsHaveQuiz))
                {
                    model.IsSearchClass = true;
                    model.ValidationMessageType = "warning";
                    model.ValidationMessage = "Please enter keyword to search.";
                }
                else
                {
                    LoadSearchData(keyword, model, SelectClassType, strPubNames, strCategrys, IsHaveQuiz, page.Value);
                    model.ValidationMessageType = "success";
                    if (model.TotalClassContent != null && model.TotalClassContent.Count > 0)
                    {
                        model.ValidationMessage = "Search keyword found (" + model.TotalClassContent.Count() + ") results";
                    }
                    else
                    {
                        // IsSearchClass is set here only when the search returned nothing.
                        model.IsSearchClass = true;
                        model.ValidationMessageType = "warning";
                        model.ValidationMessage = "Search keyword not found";
                    }
                }
            }
            // Selections are restored and default data loaded only after the search branch has
            // filled the model.
            LoadSelectedCategoriesPublishersReader(collection);
            LoadDefaultData(model, id);
            if (model.TotalClassContent != null && model.TotalClassContent.Count > 0)
            {
                // Pages hold six items: page 2, for example, skips 6 and takes items 7 to 12.
                if (page <= 1 && page.HasValue)
                {
                    model.PageClassContent = model.TotalClassContent.Take(6).ToList();
                }
                else
                {
                    model.PageClassContent = model.TotalClassContent.Skip(6 * ((int)page - 1)).Take(6).ToList();
                }
                PopulatePagingData(model.TotalClassContent.Count, "Reader", "Dashboard", page);
            }
            SetMenuProperties("Dashboard", "", "", "");
            // With an id, the reader class with that ClassId is shown, or null if none matches;
            // without one, the first class is shown. Payment details are then read for that class
            // and the signed-in reader.
            if (model.ReaderClasses != null && model.ReaderClasses.Count > 0)
            {
                if (!string.IsNullOrEmpty(id))
                {
                    // id must be numeric, since it is converted for each class compared.
                    model.ClassForm = model.ReaderClasses.Where(x => x.ClassId == Convert.ToInt32(id)).FirstOrDefault();
                }
                else
                {
                    model.ClassForm = model.ReaderClasses[0];
                }

                if (model.ClassForm != null)
                {
                    model.ClassPay = ReaderRepository.GetClassPaymentDetails(model.ClassForm.ClassId, this.accessAccount.CurrentUserId);
                }
            }
            // Built from the normalised ViewBag filter values and always rebuilt here. The quiz
            // filter travels as Quiz.
            ViewBag.Parameter = "";
            if (!string.IsNullOrEmpty(keyword))
            {
                ViewBag.Parameter = "&keyword=" + keyword;
            }
            if (!string.IsNullOrEmpty(ViewBag.Classes))
            {
                ViewBag.Parameter += "&Classes=" + ViewBag.Classes;
            }
            if (!string.IsNullOrEmpty(ViewBag.Pubhlisher))
            {
                ViewBag.Parameter += "&Pubhlisher=" + ViewBag.Pubhlisher;
            }
            if (!string.IsNullOrEmpty(ViewBag.Category))
            {
                ViewBag.Parameter += "&Category=" + ViewBag.Category;
            }
            if (!string.IsNullOrEmpty(ViewBag.Quiz))
            {
                ViewBag.Parameter += "&Quiz=" + ViewBag.Quiz;
            }
            ViewBag.IsPublisher = true;
            model.CurrentPage = (int)page;
            return View(model);
        }
    }
}
