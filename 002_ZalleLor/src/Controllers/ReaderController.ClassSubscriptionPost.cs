/*
 * Handles the postback of the reader's class-subscription page in one of two modes. A Subscribe or
 * Send Request button records a ClassSubscription row for the signed-in reader and refreshes the
 * class list; any other submit runs a filtered class search. Both modes first pass through
 * UserAuthentication and normalise the posted filters. They then share one tail that cuts
 * TotalClassContent into pages of six, restores the chosen filters and builds the filter query
 * string for paging links. _ObjectInitializer supplies the default listing, either the given
 * publisher's classes or those of the first publisher GetAllPublisher returns, and puts that
 * publisher's id and name in ViewBag.
 */
namespace ZalleLor.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.UI;
    using ZalleLor.Repository;
    using ZalleLor.Models;
    using System.Net.Mail;

    public partial class ReaderController : Controller
    {
        #region ClassSubscription Or Class Req
        [HttpPost]
        public ActionResult ClassSubscription(string searchtext, string Subscribeid, string SendRequestid, string btnsubmit, FormCollection coll, ReaderModel model)
        {

            // UserAuthentication fills accessAccount from session. A CurrentUserId of 0 means no
            // signed-in reader, and its result is returned as is.
            var userAuthentication = UserAuthentication();
            if (accessAccount.CurrentUserId == 0)
                return userAuthentication;
            else if (!(string.IsNullOrEmpty(accessAccount.AccessCode)))
            {
                // An account with a non-empty AccessCode is sent to the publisher's BuildClass
                // page instead of this reader screen.
                return RedirectToAction("BuildClass", "Publisher");
            }
           

            else
            {
                // Paging starts at page 1. Only the subscribe buttons read another page from the
                // btnpage query value, so a plain search always shows the first page.
                int? page = 1;
                int userId = model.UserId;
                // userid is the string form of an int, so it is never empty (0 becomes "0").
                // _ObjectInitializer therefore always takes its loading branch when called from
                // here.
                string userid = Convert.ToString(userId);
                int publisherUserid = model.PublisheruserId;
                ViewBag.Userid = userId;
                ViewBag.Pubid = publisherUserid;
                model.IsStep2 = true;
                string keyword = model.keyword;
                // Only the first posted value of each dropdown is used. GetValues returns null for
                // a missing key, so the form must post Categrys and PubNames.
                string cate = coll.GetValues("Categrys")[0].ToString();
                string publisher = coll.GetValues("PubNames")[0].ToString();
                string classes = Request.Form["SelectClassType"];
                string quiz = Request.Form["IsHaveQuiz"];
                // A class type other than exactly Public or Private becomes null, meaning no
                // filter. The quiz value is handled the same way with Yes and No.
                if (!(classes == "Public" || classes == "Private"))
                {
                    classes = null;
                }
                if (!(quiz == "Yes" || quiz == "No"))
                {
                    quiz = null;

                }
                ViewBag.Quiz = quiz;
                ViewBag.Classes = classes;
                ViewBag.Pubhlisher = publisher;
                ViewBag.Category = cate;
                model.IsAdvancedSearch = false;
                ClassSubscription CS = new ClassSubscription();
                // Only a subscribe button records a request; anything else, including a null
                // btnsubmit, falls to the search branch.
                if ((btnsubmit == "Subscribe" || btnsubmit == "Send Request") && btnsubmit != null)
                {
                    if (Request.QueryString["btnpage"] != null)
                        page = Convert.ToInt32(Request.QueryString["btnpage"]);
                    // Subscribe stores status 1 with a SubscriptionDate, while Send Request stores
                    // status 2 with a RequestedDate. The class id comes from the matching posted
                    // id.
                    if (btnsubmit == "Subscribe")
                    {
                        CS.ClassId = Convert.ToInt32(Subscribeid);
                        CS.SubscriptionStatus = 1;
                        CS.SubscriptionDate = DateTime.Now;
                        model.ValidationMessage = "You have Subscribed Successfully.";

                    }
                    else
                    {
                        CS.ClassId = Convert.ToInt32(SendRequestid);
                        CS.SubscriptionStatus = 2;
                        CS.RequestedDate = DateTime.Now;
                        model.ValidationMessage = "Request Sent Successfully.";
                    }
                    // The requester is always the signed-in reader from accessAccount, not the
                    // posted UserId.
                    CS.RequestedUserId = accessAccount.CurrentUserId;
                    ReaderRepository.SaveClassChanges(CS);
                    ReaderRepository.Save();
                    // When a listing is cached in session, it replaces the posted model so the
                    // reader keeps the same results, with subscriber counts re-read after the
                    // save.
                    if (Session["ReaderContentModel"] != null)
                    {
                        ViewBag.Userid = null;
                        // From here model is the session object. The messages set above were on
                        // the posted model and are lost, which is why they are set again below.
                        model = Session["ReaderContentModel"] as ReaderModel;
                        if (model.TotalClassContent != null)
                        {
                            if (model.TotalClassContent.Count() > 0)
                            {
                                List<ReaderContentModel> TotalClassContent1 = new List<ReaderContentModel>();
                                foreach (var item in model.TotalClassContent)
                                {
                                    // Each class's Count is re-read from the repository, so the
                                    // class just subscribed to shows its new total.
                                    int totalSubscript = ReaderRepository.GetClassSubcriptionCount(item.ClassId);
                                    item.Count = totalSubscript;
                                    TotalClassContent1.Add(item);
                                }
                                if (TotalClassContent1.Count > 0)
                                {
                                    model.ValidationMessage = null;
                                    model.TotalClassContent = null;
                                    model.TotalClassContent = TotalClassContent1;
                                    if (btnsubmit == "Subscribe")
                                    {
                                        model.ValidationMessage = "You have Subscribed Successfully.";
                                    }
                                    if (btnsubmit == "Send Request")
                                    {
                                        model.ValidationMessage = " Request Sent Successfully.";

                                    }
                                }
                                // Subscriptions are loaded for the posted UserId held in userid,
                                // which was captured before model was swapped.
                                model.ClassSubscription = ReaderRepository.GetClassSubscription(Convert.ToInt32(userid));
                            }

                        }
                    }
                    else
                    {
                        // Without a cached listing, the default publisher listing is rebuilt
                        // around the posted publisher id.
                        _ObjectInitializer(model, publisherUserid, userid);
                    }
                    model.ValidationMessageType = "success";
                }
                else
                {
                    // The default listing is loaded first and stays in TotalClassContent when
                    // every filter is empty, so the warning appears over the default publisher's
                    // classes.
                    _ObjectInitializer(model, publisherUserid, userid);
                    // ViewBag.Userid and PublisheruserId are cleared after loading.
                    // publisherUserid still holds the posted value for ViewBag.Parameter.
                    ViewBag.Userid = null;
                    model.PublisheruserId = 0;
                    if (string.IsNullOrEmpty(keyword) && string.IsNullOrEmpty(classes) && string.IsNullOrEmpty(publisher) && string.IsNullOrEmpty(cate) && string.IsNullOrEmpty(quiz))
                    {
                        model.ValidationMessageType = "warning";
                        model.ValidationMessage = "Please enter keyword to search.";
                    }
                    else
                    {
                        // Receives the normalised filters; page.Value is always 1 on this branch.
                        LoadSearchData(keyword, model, classes, publisher, cate, quiz, page.Value);
                        model.Search = true;
                        model.ValidationMessageType = "success";
                        if (model.TotalClassContent != null && model.TotalClassContent.Count > 0)
                        {
                            model.ValidationMessage = "Search result(s) found (" + model.TotalClassContent.Count() + ")";
                        }
                        else
                        {
                            model.ValidationMessageType = "warning";
                            model.ValidationMessage = " No Search result(s) found ";
                        }
                    }

                }


                if (model.TotalClassContent != null)
                {
                    if (model.TotalClassContent.Count() > 0)
                    {
                        // Pages hold six items: page 1 or below takes the first six, while page 3
                        // skips 12 and takes items 13 to 18.
                        if (page <= 1 && page != null)
                            model.PageClassContent = model.TotalClassContent.Take(6).ToList();
                        else
                            model.PageClassContent = model.TotalClassContent.Skip(6 * (page.Value - 1)).Take(6).ToList();
                        // Paging links point back to this action and use the full result count.
                        PopulatePagingData(model.TotalClassContent.Count, "Reader", "ClassSubscription", page);
                    }
                }


                LoadSelectedCategoriesPublishers(coll);

                // The filter query string is built only when a reader id was posted.
                // publisherUserid is the posted value even where model.PublisheruserId was reset
                // to 0.
                if (userId != 0)
                {
                    ViewBag.Parameter = (publisherUserid != 0 ? "&PublisherUserid=" + publisherUserid : "") +
                        (userId != 0 ? "&id=" + userId : "") +
                        (!string.IsNullOrEmpty(keyword) ? "&keyword=" + keyword : "") +
                        (!string.IsNullOrEmpty(classes) ? "&Classes=" + classes : "") +
                        (!string.IsNullOrEmpty(publisher) ? "&Pubhlisher=" + publisher : "") +
                        (!string.IsNullOrEmpty(cate) ? "&Category=" + cate : "") +
                         (!string.IsNullOrEmpty(quiz) ? "&ddlHasQuiz=" + quiz : "");
                }

                // ViewBag.PageNavigation holds a publisher name only when _ObjectInitializer found
                // one; otherwise null reaches the menu.
                SetMenuProperties("", "All Publishers", ViewBag.PageNavigation, "");
                model.CurrentPage = page.Value;
                return View(model);


            }
        }


        #endregion


        /// <summary>
        /// Method to intialize model values
        /// </summary>
        /// <param name="model"></param>
        /// <param name="PublisherUserid"></param>
        /// <param name="id"></param>
        private void _ObjectInitializer(ReaderModel model, int PublisherUserid, string id)
        {
            // ViewBag.Userid is always overwritten with id, so callers that must hide it clear it
            // afterwards.
            ViewBag.Userid = id;
            // For a blank id nothing is loaded and model is left untouched.
            if (!string.IsNullOrWhiteSpace(id))
            {
                model.form = new Users();
                model.AllPublishers = ReaderRepository.GetAllPublisher();
                model.ClassSubscription = ReaderRepository.GetClassSubscription(Convert.ToInt32(id));
                // A PublisherUserid of 0 means no publisher was chosen. The first publisher is
                // then used, and its id is written back into the model and ViewBag.Pubid.
                if (PublisherUserid == 0)
                {
                    Users Publishers = model.AllPublishers.FirstOrDefault();
                    if (Publishers != null)
                    {
                        model.TotalClassContent = ReaderRepository.GetAllClass(Publishers.UserId).ToList();
                        model.PublisherName = ReaderRepository.GetPublisherName(Publishers.UserId);
                        model.PublisheruserId = model.AllPublishers.FirstOrDefault().UserId;
                        ViewBag.PageNavigation = ReaderRepository.GetPublisherName(Publishers.UserId);
                        ViewBag.Pubid = model.PublisheruserId;
                    }
                    else
                    {
                        // With no publishers at all, TotalClassContent keeps its previous value
                        // and only a warning is set.
                        model.ValidationMessageType = "warning";
                        model.ValidationMessage = "There are no publisher classes";
                    }
                }
                else
                {
                    // A given publisher id is used directly, and model.PublisheruserId is left
                    // unchanged in this branch.
                    model.TotalClassContent = ReaderRepository.GetAllClass(PublisherUserid).ToList();
                    model.PublisherName = ReaderRepository.GetPublisherName(PublisherUserid);
                    ViewBag.PageNavigation = ReaderRepository.GetPublisherName(PublisherUserid);
                    ViewBag.Pubid = PublisherUserid;
                }
            }
        }

    }
}
