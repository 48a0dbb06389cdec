/*
 * Runs the reader's class searches and fills the category and publisher dropdowns. LoadSearchData
 * picks a user id, then runs a keyword search through SearchResults and, when any advanced filter
 * is set, a filtered search through AdvanceSearchResults. Where both ran, it keeps the keyword
 * hits whose ClassId also appears in the filtered hits, then sets the model's flags and
 * subscriptions and stores the model in Session["ReaderContentModel"]. The dropdown loaders each
 * turn every category and publisher from ReaderRepository into SelectListItem lists under the
 * ViewData keys "ddlContentCatg" and "ddlPublisherNames". Some of them also mark the entry
 * matching a posted or passed value as selected.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ZalleLor.Repository;
using ZalleLor.Models;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web.Configuration;
#endregion
namespace ZalleLor.Controllers
{
    public partial class ReaderController : Controller
    {
        #region Search Code
        /// <summary>
        /// To view class search results
        /// </summary>
        private void SearchResults(string searchtext, ref ReaderModel model, int page, int UserId)
        {
            // This result is kept only when IsStep2 is true; otherwise the branch below replaces
            // it.
            model.TotalClassContent = ReaderRepository.GetClasses(searchtext).ToList();
            // IsStep2 is compared with both false and null, so an unset value follows the
            // dashboard path.
            if (model.IsStep2 == false || model.IsStep2 == null)
            {
                //while comming from user dashboard
                model.TotalClassContent = ReaderRepository.GetClassbyPublisher(searchtext, UserId).ToList();
                // The dashboard path first looks for classes of the given publisher, and only when
                // none match does it search content, scoped to accessAccount.CurrentUserId.
                if (model.TotalClassContent.Count() == 0)//if there is no class name, search for Content
                {
                    model.TotalClassContent = ReaderRepository.GetContents(searchtext, accessAccount.CurrentUserId).ToList();
                }
            }
        }

        /// <summary>
        /// To view class advance search results
        /// </summary>
        private void AdvanceSearchResults(string clastype, string CatsId, string Pubsid, string IsQuiz, ref ReaderModel model, int page, int userid)
        {
            // As in SearchResults, the unscoped result stands only when IsStep2 is true; otherwise
            // the publisher-scoped query below overwrites it.
            model.ClassContentModel = ReaderRepository.AdvancedSearchClasses(clastype, CatsId, Pubsid, IsQuiz).ToList();
            if (model.IsStep2 == false || model.IsStep2 == null)
            {
                model.ClassContentModel = ReaderRepository.AdvancedSearchClassesbyPublisher(clastype, CatsId, Pubsid, IsQuiz, userid).ToList();
            }
        }

        /// <summary>
        /// To load search and advance search results into the session
        /// </summary>
        public void LoadSearchData(string search_query, ReaderModel model, string ddlselectclass, string ddlPublishervalue, string ddlCategoryvalue, string ddlHasQuiz,int page)
        {
            // A user id carried on the model takes priority; zero means none was set, and the
            // signed-in user is used instead.
            int userid = 0;
            if (model.UserId != 0)
            {
                userid = model.UserId;
            }
            else
            {
                userid = accessAccount.CurrentUserId;
            }
            // An empty or null query skips the keyword search entirely, leaving TotalClassContent
            // as it came in on the model.
            if (!string.IsNullOrEmpty(search_query))
            {
                SearchResults(search_query, ref model, 1, userid);    
                if (model.TotalClassContent.Count() > 0)
                {
                    // Only the first item is checked, so a first item with ClassId 0 leaves
                    // IsSearchClass unset even if later items are classes.
                    if (model.TotalClassContent.FirstOrDefault().ClassId > 0)
                    {
                        model.IsSearchClass = true;
                    }
                   
                }
            }
           
            // Any single non-empty dropdown value is enough to run the advanced search; the others
            // are passed through as they are, empty or not.
            if (!string.IsNullOrEmpty(ddlselectclass) || !string.IsNullOrEmpty(ddlPublishervalue) || !string.IsNullOrEmpty(ddlCategoryvalue) || !string.IsNullOrEmpty(ddlHasQuiz))
            {
                model.IsAdvancedSearch = true;
                // The arguments are reordered here: the category value goes second and the
                // publisher value third, matching AdvanceSearchResults' CatsId and Pubsid
                // parameters.
                AdvanceSearchResults(ddlselectclass, ddlCategoryvalue, ddlPublishervalue, ddlHasQuiz, ref model, 1, userid);
                // When both searches have run, this block decides which of their results reach
                // TotalClassContent.
                if (model.ClassContentModel.Count() > 0)
                {                    
                    if (!string.IsNullOrEmpty(search_query))
                    {
                        if (model.TotalClassContent.Count() > 0)
                        {
                            // Keeps each keyword hit whose ClassId also appears in the filtered
                            // hits. For example, keyword ClassIds 3, 5 and 7 against filtered
                            // ClassIds 5, 7 and 9 leave 5 and 7. A keyword hit is added once per
                            // filtered item sharing its ClassId, so a ClassId repeated in the
                            // filtered list repeats the hit.
                            List<ReaderContentModel> foundclass = new List<ReaderContentModel>();
                            foreach (var tt in model.TotalClassContent)
                            {
                                foreach (var reader in model.ClassContentModel)
                                {
                                    if (tt.ClassId == reader.ClassId)
                                    {
                                        foundclass.Add(tt);
                                    }
                                }
                            }
                            // Both lists end up referring to the same intersected list.
                            model.ClassContentModel = foundclass;
                            model.TotalClassContent = model.ClassContentModel;
                        }
                        else
                        {
                            // A query that was given but found nothing clears the results to null,
                            // even though the filtered search found items.
                            model.IsSearchClass = true;
                            model.TotalClassContent = null;
                        }
                    }
                    else
                    {
                        // With no keyword query, the filtered hits become the whole result.
                        model.TotalClassContent = model.ClassContentModel;
                        model.IsSearchClass = true;
                    }
                }
                else
                {
                    // An empty filtered result replaces any keyword hits, so the filters alone
                    // decide that the result is empty.
                    model.TotalClassContent = model.ClassContentModel;
                    model.IsSearchClass = true;
                }
            }           
             // Subscriptions are loaded for the same resolved user id whether or not any search
             // ran.
             model.ClassSubscription = ReaderRepository.GetClassSubscription(userid);
             // Both branches end with the model stored under the same key, which overwrites any
             // earlier search state.
             if (Session["ReaderContentModel"] != null)
             {
                 Session["ReaderContentModel"] = null;
                 Session["ReaderContentModel"] = (ReaderModel)model;
             }
             else
             {
                 Session["ReaderContentModel"] = (ReaderModel)model;
             }


          
        }

        #endregion

        #region"Load Dropdown Data"

        /// <summary>
        /// Fills both dropdowns with every category and every publisher, with nothing marked
        /// selected.
        /// </summary>
        private void LoadCategoriesPublishers()
        {
            List<SelectListItem> itemscats = new List<SelectListItem>();
            var Content = ReaderRepository.Getallcategories().ToList();
            foreach (var result in Content)
            {
                SelectListItem selitem1 = new SelectListItem();
                selitem1.Text = Convert.ToString(result.CategoryName);
                selitem1.Value = Convert.ToString(result.CategoryId);
                itemscats.Add(selitem1);
            }
            List<SelectListItem> itemsPubs = new List<SelectListItem>();
            var Content1 = ReaderRepository.GetAllPublisher().ToList();
            foreach (var result in Content1)
            {
                SelectListItem selitem2 = new SelectListItem();
                // The names are joined with no separator, so "Ann" and "Lee" show as "AnnLee"; the
                // value is the publisher's UserId.
                selitem2.Text = Convert.ToString(result.FirstName + result.LastName);
                selitem2.Value = Convert.ToString(result.UserId);
                itemsPubs.Add(selitem2);
            }
            ViewData["ddlContentCatg"] = itemscats;
            ViewData["ddlPublisherNames"] = itemsPubs;
        }

        /// <summary>
        /// Rebuilds both dropdowns after a post, keeping the user's choices selected.
        /// </summary>
        private void LoadSelectedCategoriesPublishers(FormCollection coll)
        {
            // The form must contain "Categrys" and "PubNames". GetValues returns null for a
            // missing key, so indexing it throws, and only the first posted value of each is used.
            string Category = coll.GetValues("Categrys")[0].ToString();
            string Pubhlisher = coll.GetValues("PubNames")[0].ToString();
            List<SelectListItem> itemscats = new List<SelectListItem>();
            var Content = ReaderRepository.Getallcategories().ToList();
            foreach (var result in Content)
            {
                SelectListItem selitem1 = new SelectListItem();
                selitem1.Text = Convert.ToString(result.CategoryName);
                selitem1.Value = Convert.ToString(result.CategoryId);
                if (!string.IsNullOrEmpty(Category))
                {
                    // Matching compares strings, so a posted "12" selects the category whose
                    // CategoryId converts to "12".
                    if (Category == Convert.ToString(result.CategoryId))
                    {
                        selitem1.Selected = true;
                    }
                }
                itemscats.Add(selitem1);
            }
            List<SelectListItem> itemsPubs = new List<SelectListItem>();
            var Content1 = ReaderRepository.GetAllPublisher().ToList();
            foreach (var result in Content1)
            {
                SelectListItem selitem2 = new SelectListItem();
                selitem2.Text = Convert.ToString(result.FirstName + result.LastName);
                selitem2.Value = Convert.ToString(result.UserId);
                if (!string.IsNullOrEmpty(Pubhlisher))
                {
                    // Publishers match on the string form of UserId, the same value the dropdown
                    // posts.
                    if (Pubhlisher == Convert.ToString(result.UserId))
                    {
                        selitem2.Selected = true;
                    }
                }
                itemsPubs.Add(selitem2);
            }
            ViewData["ddlContentCatg"] = itemscats;
            ViewData["ddlPublisherNames"] = itemsPubs;
        }

        /// <summary>
        /// To load selected categories and publishers after return from next page
        /// </summary>
        /// <param name="Pubhlisher"></param>
        /// <param name="Category"></param>
        private void LoadPageSelectedCategoriesPublishers(string Pubhlisher, string Category)
        {
            // Same lists as after a post, but the selected values come from the arguments, so the
            // choices survive a page change.
            List<SelectListItem> itemscats = new List<SelectListItem>();
            var Content = ReaderRepository.Getallcategories().ToList();
            foreach (var result in Content)
            {
                SelectListItem selitem1 = new SelectListItem();
                selitem1.Text = Convert.ToString(result.CategoryName);
                selitem1.Value = Convert.ToString(result.CategoryId);
                // A null or empty category leaves every entry unselected.
                if (!string.IsNullOrEmpty(Category))
                {
                    if (Category == Convert.ToString(result.CategoryId))
                    {
                        selitem1.Selected = true;
                    }
                }
                itemscats.Add(selitem1);
            }
            List<SelectListItem> itemsPubs = new List<SelectListItem>();
            var Content1 = ReaderRepository.GetAllPublisher().ToList();
            foreach (var result in Content1)
            {
                SelectListItem selitem2 = new SelectListItem();
                selitem2.Text = Convert.ToString(result.FirstName + result.LastName);
                selitem2.Value = Convert.ToString(result.UserId);
                // A null or empty publisher likewise leaves every publisher unselected.
                if (!string.IsNullOrEmpty(Pubhlisher))
                {
                    if (Pubhlisher == Convert.ToString(result.UserId))
                    {
                        selitem2.Selected = true;
                    }
                }
                itemsPubs.Add(selitem2);
            }
            ViewData["ddlContentCatg"] = itemscats;
            ViewData["ddlPublisherNames"] = itemsPubs;
        }

        /// <summary>
        /// Reader variant of the post handler: categories are unchanged, but publishers come from
        /// GetAllPublisherForReader for the signed-in user.
        /// </summary>
        private void LoadSelectedCategoriesPublishersReader(FormCollection coll)
        {
            // Same form-key requirement as the non-reader version: both keys must be present or
            // the indexing throws.
            string Category = coll.GetValues("Categrys")[0].ToString();
            string Pubhlisher = coll.GetValues("PubNames")[0].ToString();
            List<SelectListItem> itemscats = new List<SelectListItem>();
            var Content = ReaderRepository.Getallcategories().ToList();
            foreach (var result in Content)
            {
                SelectListItem selitem1 = new SelectListItem();
                selitem1.Text = Convert.ToString(result.CategoryName);
                selitem1.Value = Convert.ToString(result.CategoryId);
                if (!string.IsNullOrEmpty(Category))
                {
                    if (Category == Convert.ToString(result.CategoryId))
                    {
                        selitem1.Selected = true;
                    }
                }
                itemscats.Add(selitem1);
            }
            List<SelectListItem> itemsPubs = new List<SelectListItem>();
            // This publisher list is narrowed to accessAccount.CurrentUserId, so a posted
            // publisher outside it stays unselected.
            var Content1 = ReaderRepository.GetAllPublisherForReader(accessAccount.CurrentUserId).ToList();
            foreach (var result in Content1)
            {
                SelectListItem selitem2 = new SelectListItem();
                selitem2.Text = Convert.ToString(result.FirstName + result.LastName);
                selitem2.Value = Convert.ToString(result.UserId);
                if (!string.IsNullOrEmpty(Pubhlisher))
                {
                    if (Pubhlisher == Convert.ToString(result.UserId))
                    {
                        selitem2.Selected = true;
                    }
                }
                itemsPubs.Add(selitem2);
            }
            ViewData["ddlContentCatg"] = itemscats;
            ViewData["ddlPublisherNames"] = itemsPubs;
        }

        /// <summary>
        /// To load selected categories and publishers after return from next page
        /// </summary>
        /// <param name="Pubhlisher"></param>
        /// <param name="Category"></param>
        private void LoadPageSelectedCategoriesPublishersForReader(string Pubhlisher, string Category)
        {
            // Reader variant of the page-return loader, taking its selections from the arguments
            // and its publishers from the signed-in user's list.
            List<SelectListItem> itemscats = new List<SelectListItem>();
            var Content = ReaderRepository.Getallcategories().ToList();
            foreach (var result in Content)
            {
                SelectListItem selitem1 = new SelectListItem();
                selitem1.Text = Convert.ToString(result.CategoryName);
                selitem1.Value = Convert.ToString(result.CategoryId);
                if (!string.IsNullOrEmpty(Category))
                {
                    if (Category == Convert.ToString(result.CategoryId))
                    {
                        selitem1.Selected = true;
                    }
                }
                itemscats.Add(selitem1);
            }
            List<SelectListItem> itemsPubs = new List<SelectListItem>();
            // Publishers come from the reader-specific query, as in
            // LoadSelectedCategoriesPublishersReader.
            var Content1 = ReaderRepository.GetAllPublisherForReader(accessAccount.CurrentUserId).ToList();
            foreach (var result in Content1)
            {
                SelectListItem selitem2 = new SelectListItem();
                selitem2.Text = Convert.ToString(result.FirstName + result.LastName);
                selitem2.Value = Convert.ToString(result.UserId);
                if (!string.IsNullOrEmpty(Pubhlisher))
                {
                    if (Pubhlisher == Convert.ToString(result.UserId))
                    {
                        // At most one publisher is marked, unless two entries share a UserId.
                        selitem2.Selected = true;
                    }
                }
                itemsPubs.Add(selitem2);
            }
            // These keys are the same ones every loader here writes, so whichever loader runs last
            // decides what the view shows.
            ViewData["ddlContentCatg"] = itemscats;
            ViewData["ddlPublisherNames"] = itemsPubs;
        }

        #endregion        
    }
}
