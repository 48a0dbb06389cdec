/*
 * Saves and lists a publisher's content items. CreateContent and UpdateContent take a posted
 * ContentModel and refuse a title the user already has by setting Model.IsContentTitle. Otherwise
 * they write the Contents row first, then its child rows: pages split by LoadContentPages,
 * category links, image attachments listed in Session["UploadContentImages"], and class links,
 * calling Save after each insert. LoadAllContent drives the list screen: PropertiesToModel filters
 * the publisher's items by category and by a day count and maps them to ContentListModel rows, and
 * ContentListLoadData fills the three dropdowns in ViewData. The chosen filters and the model are
 * kept in Session for later requests.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Web.Mvc;
using System.Data;
using System.Collections;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Web.Security;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.Entity;

using ZalleLor.Repository;

using ZalleLor.Models;

namespace ZalleLor.Controllers
{
    public partial class PublisherController : Controller
    {

        #region "Publisher Screen"
        /// <summary>
        /// Writes nothing when the user already has content with this title (only
        /// Model.IsContentTitle is set) or when ContentTitle is null, so callers check the flag
        /// rather than a return value. The Contents row is inserted and saved before any child row,
        /// and every child row takes content.ContentId as read after that save. UserId is used only
        /// for the title lookup; the publisher and creator ids come from accessAccount.
        /// </summary>
        public void CreateContent(ContentModel Model, List<int> CategoryId, int UserId)
        {
            var content = new Contents();
            var contentPages = new ContentPages();
            var contentCategories = new ContentCategories();

            Contents cont = ContentRepository.GetContentList(Model.ContentTitle, UserId).FirstOrDefault();

            if (cont != null)
            {
                Model.IsContentTitle = true;
            }
            else
            {
                if (Model.ContentTitle != null)
                {
                    content.ContentTitle = Model.ContentTitle;
                    content.CreatedDate = DateTime.Now;
                    content.ModifiedDate = null;
                    // Publish date and status: with no Model.PublishedDate, the null is copied.
                    // Otherwise an empty PublishOn clears the date, "Today" stores today's date at
                    // midnight and keeps Model.Status, and any other text is parsed with
                    // Convert.ToDateTime, which throws on text it cannot read. A parsed date equal
                    // to today gives Status 1 with the current time. A later date gives Status 2
                    // with that date, so a PublishOn three days ahead is stored as scheduled. A
                    // parsed date in the past matches neither branch: no PublishedDate is assigned
                    // and Model.Status is kept.
                    if (Model.PublishedDate != null)
                    {
                        if (string.IsNullOrEmpty(Model.PublishOn) == false)
                        {
                            if (Model.PublishOn == "Today")
                            {
                                DateTime now = DateTime.Now;
                                content.PublishedDate = now.Date;
                            }
                            else
                            {
                                DateTime pDate = Convert.ToDateTime(Model.PublishOn);
                                if (pDate.Date == DateTime.Now.Date)
                                {
                                    Model.Status = 1;
                                    Model.PublishedDate = DateTime.Now;
                                    content.PublishedDate = Model.PublishedDate;
                                }
                                else if (pDate.Date > DateTime.Now.Date)
                                {
                                    Model.PublishedDate = pDate;
                                    content.PublishedDate = Model.PublishedDate;
                                    Model.Status = 2;
                                }
                            }

                        }
                        else
                        {                            
                            content.PublishedDate = null;
                        }
                    }
                    else
                    {
                        content.PublishedDate = Model.PublishedDate;
                    }

                    // Copied after the branch above so that a Status of 1 or 2 chosen from
                    // PublishOn reaches the stored row.
                    content.ContentStatus = Model.Status;

                    // A QuizId of 0 means no quiz, and the field is then left unassigned on the
                    // new row.
                    if (Model.QuizId != 0)
                    {
                        content.QuizId = Model.QuizId;
                    }

                    content.PublisherUserId = accessAccount.PublisherUserId;
                    content.CreatedUserId = accessAccount.CurrentUserId;
                    content.PublishedUserId = Model.PublishedUserId;
                    ContentRepository.InsertContent(content);
                    ContentRepository.Save();

                    // LoadContentPages returns the non-empty pages split at page breaks, and each
                    // becomes one ContentPages row in order. When it returns none, for example for
                    // a PageDesc of only spaces, the raw PageDesc is still stored as a single page
                    // unless it is null.
                    List<string> lists = LoadContentPages(Model);
                    if (lists.Count > 0)
                    {
                        // i runs from 1 to Count, so lists[i - 1] visits every page starting with
                        // the first.
                        for (int i = 1; i <= lists.Count(); i++)
                        {
                            contentPages.PageDescription = lists[i - 1].ToString();
                            contentPages.ContentId = content.ContentId;
                            ContentRepository.InsertContentPage(contentPages);
                            ContentRepository.Save();
                            ViewBag.IsPageDiscard = false;
                        }
                    }
                    else
                    {
                        if (Model.PageDesc != null)
                        {
                            contentPages.PageDescription = Model.PageDesc;
                            contentPages.ContentId = content.ContentId;
                            ContentRepository.InsertContentPage(contentPages);
                            ContentRepository.Save();
                            ViewBag.IsPageDiscard = false;
                        }
                    }

                    // A null CategoryId list adds no category links. Each id in the list adds one
                    // row, duplicates included.
                    if (CategoryId != null)
                    {
                        foreach (var k in CategoryId)
                        {
                            contentCategories.CategoryId = k;
                            contentCategories.ContentId = content.ContentId;
                            ContentRepository.InsertContCategories(contentCategories);
                            ContentRepository.Save();
                        }
                    }

                    Model.ContentId = content.ContentId;

                    // FileName and FolderName in the session object are read as parallel lists,
                    // where entry i of each forms one attachment. FolderName therefore needs at
                    // least as many entries as FileName.
                    if (Session["UploadContentImages"] != null)
                    {
                        ZalleLor.Models.ContentModel.UploadImages uploadImages = new ZalleLor.Models.ContentModel.UploadImages();
                        uploadImages = (ZalleLor.Models.ContentModel.UploadImages)Session["UploadContentImages"];
                        for (int i = 0; i < uploadImages.FileName.Count; i++)
                        {
                            ZalleLor.Models.ContentAttachments objAttach = new Models.ContentAttachments();
                            objAttach.ContentId = content.ContentId;
                            objAttach.ContentFilename = uploadImages.FileName[i];
                            objAttach.FolderFileName = uploadImages.FolderName[i];
                            ContentRepository.InsertContentPageAttach(objAttach);
                            ContentRepository.Save();

                        }
                    }
                    #region Assign to class
                    #region Insert in ClassContent table                  
                    // Each class in Assigned_ClassList gets one ClassContents link; a null or
                    // empty list adds none.
                    if (Model.Assigned_ClassList != null && Model.Assigned_ClassList.Count > 0)
                    {
                        foreach (var item in Model.Assigned_ClassList)
                        {
                            ClassContents objCont = new ClassContents();
                            objCont.ClassId = item.ClassId;
                            objCont.ContentId = content.ContentId;
                            ContentRepository.InsertClassCont(objCont);
                            ContentRepository.Save();
                        }
                    }
                    #endregion
                    #endregion
                }
            }
        }

        /// <summary>
        /// Updates content ContId in place. The Contents fields are overwritten, pages, category
        /// links and class links are deleted and rebuilt from the model, and session images are
        /// added as new attachments. ContId must name an existing item, because its row is
        /// dereferenced without a null check once the title test passes.
        /// </summary>
        public void UpdateContent(ContentModel Model, int ContId, List<int> CategoryId, string Publishon, int UserId)
        {
            var contentPage = new ContentPages();
            var category = new ContentCategories();

            var cat = ContentRepository.GetContentListById(ContId).FirstOrDefault();
            Contents cont = ContentRepository.GetContentList(Model.ContentTitle, UserId).FirstOrDefault();

            // The title test blocks only a rename onto another existing title. Keeping the current
            // title finds the item itself, but the titles are equal, so the update goes ahead.
            // Renaming "A" to "B" while the user already has "B" sets IsContentTitle and writes
            // nothing.
            if (cont != null && (cat.ContentTitle != Model.ContentTitle))
            {
                Model.IsContentTitle = true;
            }
            else
            {
                cat.ContentTitle = Model.ContentTitle;

                cat.ContentStatus = Model.Status;
                cat.PublishedUserId = Model.PublishedUserId;
                cat.ModifiedDate = DateTime.Now;


                // DateTime.MinValue stands for "no date" here and is stored as null.
                if (Model.PublishedDate == DateTime.MinValue)
                {
                    cat.PublishedDate = null;
                }
                else
                {
                    cat.PublishedDate = Model.PublishedDate;
                }

                // Unlike CreateContent, a QuizId of 0 here actively clears any quiz link on the
                // row.
                if (Model.QuizId != 0)
                {
                    cat.QuizId = Model.QuizId;
                }
                else
                {
                    cat.QuizId = null;
                }
                cat.ModifiedUserId = accessAccount.CurrentUserId;
                ContentRepository.UpdateContent(cat);
                ContentRepository.Save();

                //Update Description
                IEnumerable<ContentPages> objPage = ContentRepository.GetContentPages(ContId);
                // Existing pages are removed one by one before the new set is written, so the
                // stored pages match the posted PageDesc. A null result from GetContentPages skips
                // the whole page rewrite.
                if (objPage != null)
                {
                    foreach (var item in objPage)
                    {
                        ContentRepository.DeleteContPagebyId(item.ContentPageId);
                        ContentRepository.Save();
                    }

                    // Same splitting and single-page fallback as in CreateContent.
                    List<string> lists = LoadContentPages(Model);
                    if (lists.Count > 0)
                    {
                        for (int i = 1; i <= lists.Count(); i++)
                        {
                            contentPage.PageDescription = lists[i - 1].ToString();
                            contentPage.ContentId = ContId;
                            ContentRepository.InsertContentPage(contentPage);
                            ContentRepository.Save();
                            ViewBag.IsPageDiscard = false;
                        }
                    }
                    else
                    {
                        if (Model.PageDesc != null)
                        {
                            contentPage.PageDescription = Model.PageDesc;
                            contentPage.ContentId = ContId;
                            ContentRepository.InsertContentPage(contentPage);
                            ContentRepository.Save();
                            ViewBag.IsPageDiscard = false;
                        }
                    }

                }

                //Update Category selected 
                ContentRepository.DeleteContCategories(ContId);
                ContentRepository.Save();
                // CategoryId is iterated without a null check, so it must be a list. An empty list
                // leaves the item with no categories after the delete above.
                foreach (var i in CategoryId)
                {
                    category.CategoryId = i;
                    category.ContentId = ContId;
                    ContentRepository.InsertContCategories(category);
                    ContentRepository.Save();
                }

                //Update selected Content Images
                if (Session["UploadContentImages"] != null)
                {
                    // Attachments are only appended. Unlike pages, categories and classes,
                    // existing attachments are not deleted first, so earlier attachments stay
                    // alongside the new ones.
                    ZalleLor.Models.ContentModel.UploadImages uploadImages = new ZalleLor.Models.ContentModel.UploadImages();
                    uploadImages = (ZalleLor.Models.ContentModel.UploadImages)Session["UploadContentImages"];

                    for (int i = 0; i < uploadImages.FileName.Count; i++)
                    {
                        ZalleLor.Models.ContentAttachments objAttach = new Models.ContentAttachments();

                        objAttach.ContentId = ContId;
                        objAttach.ContentFilename = uploadImages.FileName[i];
                        objAttach.FolderFileName = uploadImages.FolderName[i];

                        ContentRepository.InsertContentPageAttach(objAttach);
                        ContentRepository.Save();

                    }
                }
                #region Assign to class
                #region Insert in ClassContent table                  
                // Class links are cleared first and then rebuilt, so an empty or null
                // Assigned_ClassList removes every assignment.
                ContentRepository.DeleteClassCont(ContId);
                ContentRepository.Save();
                if (Model.Assigned_ClassList != null && Model.Assigned_ClassList.Count > 0)
                {
                    foreach (var item in Model.Assigned_ClassList)
                    {
                        ClassContents objCont = new ClassContents();
                        objCont.ClassId = item.ClassId;
                        objCont.ContentId = ContId;
                        ContentRepository.InsertClassCont(objCont);
                        ContentRepository.Save();
                    }
                }
                #endregion
                #endregion
            }

        }

        /// <summary>
        /// PageRights is set first because ContentListLoadData reads model.PageRights to decide
        /// whether the Delete action is offered. The model is kept in Session under
        /// "PagedModelData", and the filter values under "CategoryId" and "Date".
        /// </summary>
        private void LoadAllContent(ref ContentListModel model, int page, string CategoryId, string Date)
        {
            model.PageRights = GetPageRights();
            model.TotalContentList = PropertiesToModel(CategoryId, Date);
            Session["PagedModelData"] = model;
            ContentListLoadData(CategoryId, Date, ref model);
            Session["CategoryId"] = CategoryId;
            Session["Date"] = Date;


        }

        /// <summary>
        /// Returns the list rows for accessAccount.PublisherUserId, newest ContentId first. Which
        /// of four branches runs depends on which filters are non-empty: none, category only, day
        /// count only, or both. CategoryId must be an integer and Date a day count such as "7",
        /// since both go through Convert.ToInt32, which throws on other text. Every branch maps
        /// items the same way; the branches differ only in which items pass.
        /// </summary>
        public List<ContentListModel> PropertiesToModel(string CategoryId, string Date)
        {

            List<ZalleLor.Models.Contents> lstContent = ContentRepository.GetContentListbyUserId(accessAccount.PublisherUserId).OrderByDescending(m => m.ContentId).ToList();

            List<ContentListModel> cl = new List<ContentListModel>();

            #region Filter

            string filterdAuthor = string.Empty;
            string filterdStatus = string.Empty;
            string publisheddate = string.Empty;
            string createdDate = string.Empty;
            // No filter: every content item of the publisher becomes a row.
            if (string.IsNullOrEmpty(CategoryId) && string.IsNullOrEmpty(Date))
            {
                foreach (var con in lstContent)
                {
                    DateTime time;

                    var content = con;
                    ContentListModel cont = new ContentListModel();

                    cont.ContentTitle = content.ContentTitle;
                    //Select Created Date

                    if (string.IsNullOrEmpty(Convert.ToString(content.CreatedDate)))
                    {
                        cont.DateAdded = null;
                    }
                    else
                    {
                        // Dates are shown as MM/dd/yyyy, and the "/" in the pattern is replaced by
                        // the current culture's date separator.
                        time = Convert.ToDateTime(Convert.ToString(content.CreatedDate));
                        createdDate = string.Format("{0:MM/dd/yyyy}", time);
                        cont.DateAdded = createdDate;
                    }
                    cont.Status = (int)content.ContentStatus;
                    cont.ContentId = (int)content.ContentId;
                    // Category and Author come from separate repository calls per item. Author
                    // stays unset when GetUsername returns null.
                    cont.Category = ContentRepository.GetCategoryName(content.ContentId);
                    // Bind Author Name
                    var author = ContentRepository.GetUsername((int)content.PublisherUserId);
                    if (author != null)
                    {
                        cont.Author = author;
                    }

                    if (string.IsNullOrEmpty(Convert.ToString(content.PublishedDate)))
                    {
                        cont.PublishedDate = null;
                    }
                    else
                    {
                        // A PublishedDate later than today marks a scheduled item and is shown as
                        // empty, so the list displays only dates already reached.
                        time = Convert.ToDateTime(Convert.ToString(content.PublishedDate));
                        if (time.Date <= System.DateTime.Now.Date)
                        {
                            createdDate = string.Format("{0:MM/dd/yyyy}", time);
                            cont.PublishedDate = createdDate;
                        }
                        else
                        {
                            cont.PublishedDate = null;
                        }
                    }

                    cl.Add(cont);



                }
            }
            else if (!String.IsNullOrEmpty(CategoryId) && string.IsNullOrEmpty(Date))
            {
                // Category filter: an item passes when its ContentId appears among the ids linked
                // to the category. The inner loop adds one row per match, so an id listed twice
                // yields two rows.
                var lstContentId = ContentRepository.GetCategoryContentId(Convert.ToInt32(CategoryId));

                foreach (var con in lstContent)
                {

                    DateTime time;

                    var content = con;

                    foreach (var contId in lstContentId)
                    {
                        var ContentId= contId;

                        if (content.ContentId == ContentId)
                        {
                            ContentListModel cont = new ContentListModel();

                            cont.ContentTitle = content.ContentTitle;
                            //Select Created Date

                            if (string.IsNullOrEmpty(Convert.ToString(content.CreatedDate)))
                            {
                                cont.DateAdded = null;
                            }
                            else
                            {
                                time = Convert.ToDateTime(Convert.ToString(content.CreatedDate));
                                createdDate = string.Format("{0:MM/dd/yyyy}", time);
                                cont.DateAdded = createdDate;
                            }
                            cont.Status = (int)content.ContentStatus;
                            cont.ContentId = (int)content.ContentId;
                            // Bind Author Name
                            var author = ContentRepository.GetUsername((int)content.PublisherUserId);
                            if (author != null)
                            {
                                cont.Author = author;
                            }

                            cont.Category = ContentRepository.GetCategoryName((int)content.ContentId);
                            if (string.IsNullOrEmpty(Convert.ToString(content.PublishedDate)))
                            {
                                cont.PublishedDate = null;
                            }
                            else
                            {
                                time = Convert.ToDateTime(Convert.ToString(content.PublishedDate));
                                if (time.Date <= System.DateTime.Now.Date)
                                {
                                    createdDate = string.Format("{0:MM/dd/yyyy}", time);
                                    cont.PublishedDate = createdDate;
                                }
                                else
                                {
                                    cont.PublishedDate = null;
                                }
                            }
                            cl.Add(cont);

                        }

                    }
                }

            }
            else if (!string.IsNullOrEmpty(Date) && string.IsNullOrEmpty(CategoryId))
            {
                foreach (var con in lstContent)
                {
                    DateTime time;

                    var content = con;
                    DateTime datetimecontentDate = Convert.ToDateTime(content.CreatedDate);

                    // The cut-off is measured from the current time, not from midnight. With Date
                    // "7" the cut-off is exactly 7 × 24 hours before now, so an item created 7
                    // days and 1 hour ago is dropped.
                    if (datetimecontentDate >= DateTime.Now.AddDays(-(Convert.ToInt32(Date))))
                    {
                        ContentListModel cont = new ContentListModel();

                        cont.ContentTitle = content.ContentTitle;
                        
                        //Select Created Date
                        if (string.IsNullOrEmpty(Convert.ToString(content.CreatedDate)))
                        {
                            cont.DateAdded = null;
                        }
                        else
                        {
                            time = Convert.ToDateTime(Convert.ToString(content.CreatedDate));
                            createdDate = string.Format("{0:MM/dd/yyyy}", time);
                            cont.DateAdded = createdDate;
                        }
                        cont.Status = (int)content.ContentStatus;
                        cont.ContentId = (int)content.ContentId;
                        cont.Category = ContentRepository.GetCategoryName((int)content.ContentId);
                        var author = ContentRepository.GetUsername((int)content.PublisherUserId);
                        if (author != null)
                        {
                            cont.Author = author;
                        }
                        if (string.IsNullOrEmpty(Convert.ToString(content.PublishedDate)))
                        {
                            cont.PublishedDate = null;
                        }
                        else
                        {
                            time = Convert.ToDateTime(Convert.ToString(content.PublishedDate));
                            if (time.Date <= System.DateTime.Now.Date)
                            {
                                createdDate = string.Format("{0:MM/dd/yyyy}", time);
                                cont.PublishedDate = createdDate;
                            }
                            else
                            {
                                cont.PublishedDate = null;
                            }
                        }
                        cl.Add(cont);
                    }
                }

            }
            else if (!string.IsNullOrEmpty(Date) && !string.IsNullOrEmpty(CategoryId))
            {
                foreach (var con in lstContent)
                {
                    DateTime time;

                    var content = con;
                    DateTime datetimecontentDate = Convert.ToDateTime(content.CreatedDate);
                    //If condition check for date filter
                    var lstContentId = ContentRepository.GetCategoryContentId(Convert.ToInt32(CategoryId));
                    // Both filters: an item must pass the day cut-off and also be among the
                    // category's ids.
                    if (datetimecontentDate >= DateTime.Now.AddDays(-(Convert.ToInt32(Date))))
                    {

                        foreach (var contId in lstContentId)
                        {
                            var ContentId = contId;

                            if (content.ContentId == ContentId)
                            {
                                ContentListModel cont = new ContentListModel();

                                cont.ContentTitle = content.ContentTitle;
                                //Select Created Date
                                if (string.IsNullOrEmpty(Convert.ToString(content.CreatedDate)))
                                {
                                    cont.DateAdded = null;
                                }
                                else
                                {
                                    time = Convert.ToDateTime(Convert.ToString(content.CreatedDate));
                                    createdDate = string.Format("{0:MM/dd/yyyy}", time);
                                    cont.DateAdded = createdDate;
                                }
                                cont.Status = (int)content.ContentStatus;
                                cont.ContentId = (int)content.ContentId;
                                cont.Category = ContentRepository.GetCategoryName((int)content.ContentId);
                                var author = ContentRepository.GetUsername((int)content.PublisherUserId);
                                if (author != null)
                                {
                                    cont.Author = author;
                                }
                                if (string.IsNullOrEmpty(Convert.ToString(content.PublishedDate)))
                                {
                                    cont.PublishedDate = null;
                                }
                                else
                                {
                                    time = Convert.ToDateTime(Convert.ToString(content.PublishedDate));
                                    if (time.Date <= System.DateTime.Now.Date)
                                    {
                                        createdDate = string.Format("{0:MM/dd/yyyy}", time);
                                        cont.PublishedDate = createdDate;
                                    }
                                    else
                                    {
                                        cont.PublishedDate = null;
                                    }
                                }
                                cl.Add(cont);

                            }
                        }


                    }


                }
            }

            #endregion


            return cl;
        }


        //Bind Content Category and Page across the Category page 
        public void ContentListLoadData(string selectedContentvalue, string selectedDateValue, ref ContentListModel model)
        {
            #region

            // Category dropdown: one entry per category of the publisher. The entry whose id
            // equals selectedContentvalue is marked selected; a null or unmatched value selects
            // none.
            List<SelectListItem> lstSelectlist = new List<SelectListItem>();

            var lstCategory = ContentRepository.GetCategories(accessAccount.PublisherUserId).ToList();
            foreach (var con in lstCategory)
            {
                SelectListItem selectListItem = new SelectListItem();
                selectListItem.Text = Convert.ToString(con.CategoryName);
                selectListItem.Value = Convert.ToString(con.CategoryId);
                if (selectedContentvalue == Convert.ToString(con.CategoryId))
                {
                    selectListItem.Selected = true;
                }
                lstSelectlist.Add(selectListItem);
            }

            // The bulk action list stays empty unless the user has the delete-content right, so
            // model.PageRights must be set before this call.
            List<SelectListItem> lstActionlist = new List<SelectListItem>();
            if (model.PageRights._delete_content)
            {
                lstActionlist.Add(new SelectListItem
                {
                    Text = "Delete",
                    Value = "Delete",
                });
            }

            #endregion

            #region Date filter 
            // The values 7, 15 and 30 are the day counts that PropertiesToModel subtracts from the
            // current time when filtering by Date.
            List<SelectListItem> lstDateslist = new List<SelectListItem>();
            lstDateslist.Add(new SelectListItem { Text = "Last 7 Days", Value = "7" });
            lstDateslist.Add(new SelectListItem { Text = "Last 15 Days", Value = "15" });
            lstDateslist.Add(new SelectListItem { Text = "Last 30 Days", Value = "30" });

            foreach (var selectlist in lstDateslist)
            {
                // Only the first entry matching selectedDateValue is marked; a value outside the
                // three leaves none selected.
                if (selectlist.Value == selectedDateValue)
                {
                    selectlist.Selected = true;
                    break;
                }
            }
            #endregion


            ViewData["ddlActions"] = lstActionlist;
            ViewData["ddlContentCatg"] = lstSelectlist;
            ViewData["Dates"] = lstDateslist;


        }
        #endregion
    }
}
