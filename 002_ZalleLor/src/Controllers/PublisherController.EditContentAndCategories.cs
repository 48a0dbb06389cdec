/*
 * Handles the publisher's edit-content form post and the all-content list post, branching on which
 * submit button was pressed. EditContent first gathers the checked category ids, the chosen quiz
 * and the posted class ids from the form. It then either validates and saves the content as a
 * draft or a publication, builds a preview held in Session, or runs category add, rename and
 * delete actions that re-show the same view. Most paths end in EditContentLoadData, which refills
 * the status label, category checkboxes, quiz dropdown and class lists from the posted form, the
 * stored content and Session. AllContent deletes the checked contents along with their image files
 * and reloads the list, and the helpers below check ownership and build the select lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using ZalleLor.Repository;
using ZalleLor.Models;
using System.Data.Entity.Infrastructure;
using System.IO;

namespace ZalleLor.Controllers
{
    public partial class PublisherController : Controller
    {
       
        #region Content
        /// <summary>
        /// Request validation is turned off for this action, so posted fields such as the page
        /// description may contain HTML markup without the request being rejected.
        /// </summary>
        [ValidateInput(false)]
        [HttpPost]
        public ActionResult EditContent(string btnSubmit, ContentModel model, int ContentId, FormCollection collection, string CatgId, string CatgNameId)
        {

            // When accessAccount.CurrentUserId is still zero after UserAuthentication runs, the
            // action stops and hands back whatever result that call produced instead of touching
            // any content.
            ActionResult result = UserAuthentication();
            if (accessAccount.CurrentUserId == 0)
                return result;
            SetMenuProperties("Build", "Content Tools", "Edit Content");

            // Checked category boxes all post under the name "chkCatg"; each value is converted to
            // an int here, so a non-numeric value would throw a FormatException before any branch
            // runs.
            List<int> CategoryId = new List<int>();

            if (collection.GetValues("chkCatg") != null)
            {
                int count = Convert.ToInt32((collection.GetValues("chkCatg")).Count());

                if (count != 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        int Catg = Convert.ToInt32((collection.GetValues("chkCatg"))[i]);
                        CategoryId.Add(Catg);
                    }
                }
            }
            if ((btnSubmit != "Add") || (btnSubmit != "Save"))
            {
                if (collection.GetValues("AllQuizzes") != null)
                {
                    // Count() here counts the characters of the first posted quiz value, so an
                    // empty dropdown choice ("") yields QuizId 0 rather than a parse failure.
                    if ((collection.GetValues("AllQuizzes")[0]).Count() > 0)
                    {
                        model.QuizId = Convert.ToInt32((collection.GetValues("AllQuizzes"))[0]);
                    }
                    else { model.QuizId = 0; }
                }
            }





            // Both lists are reset so only the classes posted in this request are carried forward.
            model.Assigned_ClassList = new List<Classes>();
            model.Available_ClassList = new List<Classes>();

            // The assigned list posts one "Assigned_ClassList.ClassId" value per class; with no
            // such field the count is 0 and the list stays empty.
            int ClassesCount = (collection.GetValues("Assigned_ClassList.ClassId") != null ? (collection.GetValues("Assigned_ClassList.ClassId")).Count() : 0);
            for (int i = 0; i < ClassesCount; i++)
            {
                // Only ClassId is filled in; this id-only list travels in the model into
                // UpdateContent, and LoadClasses later replaces it with full class records for the
                // view.
                model.Assigned_ClassList.Add(new Classes()
                {
                    ClassId = int.Parse((collection.GetValues("Assigned_ClassList.ClassId"))[i].ToString()),
                });
            }

            // SaveDraft requires a title that differs from the " Enter Title Here" placeholder, a
            // page description and at least one checked category; each missing piece re-shows the
            // edit view with its own error.
            if (btnSubmit == "SaveDraft")
            {

                if ((model.ContentTitle != null) && (model.ContentTitle != " Enter Title Here"))
                {
                    if (model.PageDesc != null)
                    {
                        if (collection.GetValues("chkCatg") != null)
                        {
                            // Status 0 is the draft state, matching the "Draft" label set in
                            // EditContentLoadData, and the minimum date marks it as not yet
                            // published.
                            model.Status = 0;
                            model.PublishedDate = System.DateTime.MinValue;
                            // The Publishon form value is passed to UpdateContent only on the
                            // draft path; the Publish path passes null and carries the date in
                            // model.PublishOn instead.
                            String publishon = (collection.GetValues("Publishon")).FirstOrDefault();

                            UpdateContent(model, ContentId, CategoryId, publishon, accessAccount.PublisherUserId);

                        }
                        else
                        {
                            model.MessageType = "error";
                            model.Message = "Please select atleast one category";
                            EditContentLoadData(model, collection, ContentId);
                            return View("EditContent", model);
                        }
                        //else if publish title already exist show error message here 
                        if (model.IsContentTitle == true)
                        {
                            model.MessageType = "warning";
                            model.Message = "Content title already exists";
                            EditContentLoadData(model, collection, ContentId);
                            model.IsContentTitle = false;
                            return View("EditContent", model);
                        }

                    }
                    else
                    {
                        //page description not there show error message here.
                        model.MessageType = "error";
                        model.Message = "Page description is not there to preview"; ;
                        EditContentLoadData(model, collection, ContentId);
                        return View("EditContent", model);
                    }
                }
                else
                {
                    //content title is not there show error messsage here.
                    model.MessageType = "error";
                    model.Message = "Please enter content title";
                    EditContentLoadData(model, collection, ContentId);
                    return View("EditContent", model);
                }




                // On success the fully loaded model is stashed in TempData so the AllContent page
                // reached by the redirect can pick up the success message.
                EditContentLoadData(model, collection, ContentId);
                model.MessageType = "success";
                model.Message = "Content updated successfully";
                TempData["EditContentModel"] = model;
                return RedirectToAction("AllContent", "Publisher");
            }
            else if (btnSubmit == "Publish")
            {
                // Publish applies the same title, description and category checks as SaveDraft
                // before deciding the status.
                if ((model.ContentTitle != null) && (model.ContentTitle != " Enter Title Here"))
                {
                    if (model.PageDesc != null)
                    {
                        if (collection.GetValues("chkCatg") != null)
                        {
                            // "Today" publishes at once with status 1; any other value is parsed
                            // as a date and compared by calendar day only, ignoring the time of
                            // day.
                            if (model.PublishOn == "Today")
                            {
                                model.Status = 1;
                                model.PublishedDate = DateTime.Now;
                            }
                            else
                            {
                                // Convert.ToDateTime throws a FormatException if PublishOn is
                                // neither "Today" nor a parsable date.
                                DateTime PublishedDate = System.Convert.ToDateTime(model.PublishOn);
                                // A date of today or earlier publishes now (status 1,
                                // PublishedDate set to the current time); a date two days ahead
                                // keeps that date and gets status 2, shown as "Yet to Publish".
                                if (PublishedDate.Date <= System.DateTime.Now.Date)
                                {
                                    model.Status = 1;
                                    model.PublishedDate = DateTime.Now;
                                }
                                else if (PublishedDate.Date > System.DateTime.Now.Date)
                                {
                                    model.PublishedDate = PublishedDate;
                                    model.Status = 2;
                                }
                            }
                            // The publishing user is recorded as the signed-in user, while
                            // UpdateContent below receives the publisher account id.
                            model.PublishedUserId = accessAccount.CurrentUserId;

                            UpdateContent(model, ContentId, CategoryId, null, accessAccount.PublisherUserId);

                            if (model.IsContentTitle == true)
                            {
                                model.MessageType = "warning";
                                model.Message = "Content title already exists";
                                EditContentLoadData(model, collection, ContentId);
                                model.IsContentTitle = false;
                                
                                return View("EditContent", model);
                            }


                        }
                        else
                        {
                            model.MessageType = "error";
                            model.Message = "Please select atleast one category";
                            EditContentLoadData(model, collection, ContentId);
                            return View("EditContent", model);
                        }
                    }
                    else
                    {
                        //page description not there show error message here.
                        model.MessageType = "error";
                        model.Message = "Page description is not there to preview"; ;
                        EditContentLoadData(model, collection, ContentId);
                        return View("EditContent", model);
                    }
                }
                else
                {
                    //content title is not there show error messsage here.
                    model.MessageType = "error";
                    model.Message = "Please enter content title";
                    EditContentLoadData(model, collection, ContentId);
                    return View("EditContent", model);
                }




                EditContentLoadData(model, collection, ContentId);
                model.MessageType = "success";
                model.Message = "Content updated successfully";
                TempData["EditContentModel"] = model;
                return RedirectToAction("AllContent", "Publisher");
            }

            else if (btnSubmit == "Preview")
            {
                // The preview slot is cleared first so a failed validation below doesn't leave an
                // older preview in Session.
                Session["ContentPreview"] = null;
                if ((model.ContentTitle != null) && (model.ContentTitle != " Enter Title Here"))
                {
                    if (model.PageDesc != null)
                    {

                        // The description is split into page strings by LoadContentPages and each
                        // string becomes one numbered page.
                        List<string> listAddtData = LoadContentPages(model);
                    
                        model.ContentPagingList = new List<ContentPages>();
                        // Pages are numbered from 1; with three strings the list gets
                        // ContentPageId 1, 2 and 3, each with ContentId -1 to mark it as a preview
                        // page not tied to a stored content.
                        for (var i = 1; i <= listAddtData.Count(); i++)
                        {
                            ContentPages content = new ContentPages();
                            content.ContentPageId = i;
                            content.PageDescription = listAddtData[i - 1].ToString();
                            content.ContentId = -1;
                            model.ContentPagingList.Add(content);
                        }


                        // The first page's text replaces PageDesc and page 1 is selected, so the
                        // view opens the preview on its first page; with no strings PageDesc is
                        // left as posted.
                        if (listAddtData.Count > 0)
                        {
                            model.PageDesc = listAddtData[0].ToString();
                        }
                        model.ContentPageId = 1;
                        ViewBag.IsPreview = "yes";
                    }
                    else
                    {
                        //page description not there show error message here.
                        model.MessageType = "error";
                        model.Message = "Page description is not there to preview";
                        EditContentLoadData(model, collection, ContentId);
                        return View("EditContent", model);
                    }


                }
                else
                {
                    //content title is not there show error messsage here.
                    model.MessageType = "error";
                    model.Message = "Please enter content title";
                    EditContentLoadData(model, collection, ContentId);
                    return View("EditContent", model);
                }
                // The preview model is kept in Session only after both checks pass, and the view
                // is re-rendered instead of redirecting so the preview flag set in ViewBag is
                // kept.
                Session["ContentPreview"] = model;

                EditContentLoadData(model, collection, ContentId);
                return View("EditContent", model);
            }
            // A null btnSubmit means the post came from a category link rather than a submit
            // button; CatgId carries either the literal "AddCategory" or a numeric category id to
            // delete.
            if (btnSubmit == null)
            {
                if (CatgId == "AddCategory")
                {
                    // Setting IsCategory switches the view into its add-category mode without
                    // saving anything.
                    model.IsCategory = true;
                    EditContentLoadData(model, collection, ContentId);
                    return View("EditContent", model);
                }
                else if (CatgId != null)
                {
                    // A non-numeric CatgId makes Convert.ToInt32 throw here; a null value never
                    // reaches this line because of the check above.
                    int catg = Convert.ToInt32(CatgId);

                    // Deletion is attempted only for a non-zero id whose category belongs to the
                    // current publisher; any other id skips to the plain reload below.
                    if (catg != 0 && IsOwnCategory(catg))
                    {
                        List<int> CategoryContentId = ContentRepository.GetCategoryContentId(catg);
                        int CategoryContentCount = CategoryContentId.Count();

                        // The category is deleted only when no content ids are linked to it; if
                        // any content still uses it, a warning is shown and nothing is removed.
                        if (CategoryContentCount == 0)
                        {
                            // this category does't exist in other then this content so we can delete this category. since this is not used other then content. 
                            ContentRepository.DeleteCategories(catg);
                            ContentRepository.Save();
                            model.MessageType = "success";
                            model.Message = "Category deleted successfully";
                            EditContentLoadData(model, collection, ContentId);
                            return View("EditContent", model);
                        }
                        else
                        {
                            //since this category used other then select pages so can't delete this category. 
                            model.MessageType = "warning";
                            model.Message = "Cannot delete this category because its added in content";
                            EditContentLoadData(model, collection, ContentId);
                            return View("EditContent", model);
                        }
                    }
                    // This reload fills only categories, quizzes, classes and page rights, without
                    // the status label and Session paging that EditContentLoadData would add.
                    model.ContCategoriesList = ContentCategory(ContentId);
                    LoadQuizzes(collection, model);
                    LoadClasses(model, collection);
                    model.PageRights = GetPageRights(); ;
                    return View("EditContent", model);
                }
            }
            if (btnSubmit == null)
            {
                // CatgNameId opens the rename form for one category: the current name and id are
                // copied into model.Form so the later "Save" post can send them back.
                if (CatgNameId != null)
                {
                    model.IsCatgEdit = true;
                    model.ContCategoriesList = ContentCategory(ContentId);
                    int CatgId1 = Convert.ToInt32(CatgNameId);
                    Categories Catg = ContentRepository.GetCategorybyId(CatgId1);
                    model.Form = new Categories();
                    model.Form.CategoryName = Catg.CategoryName;
                    model.Form.CategoryId = CatgId1;
                    EditContentLoadData(model, collection, ContentId);
                    return View("EditContent", model);
                }
            }
            // "Add" creates a category for this publisher only when GetCategoryId finds no
            // existing category with the trimmed name (result 0); otherwise a duplicate warning is
            // shown.
            if (btnSubmit == "Add")
            {
                if (model.Form.CategoryName != null)
                {
                    int intResult = ContentRepository.GetCategoryId(model.Form.CategoryName.Trim(), accessAccount.PublisherUserId);
                    if (intResult == 0)
                    {
                        // The new category is owned by the publisher account and records the
                        // signed-in user as creator.
                        model.Form.PublisherUserId = accessAccount.PublisherUserId;
                        model.Form.CreatedUserId = accessAccount.CurrentUserId;
                        ContentRepository.InsertCategories(model.Form);
                        ContentRepository.Save();
                        model.MessageType = "success";
                        model.Message = "Category created successfully";
                        EditContentLoadData(model, collection, ContentId);
                        return View("EditContent", model);
                    }
                    else
                    {
                        model.MessageType = "warning";
                        model.Message = "Category already exists";
                        EditContentLoadData(model, collection, ContentId);
                        return View("EditContent", model);
                    }
                }
                else
                {
                    // With an empty category name nothing is saved and the view is simply rebuilt.
                    model.ContCategoriesList = ContentCategory(ContentId);
                    LoadQuizzes(collection, model);
                    LoadClasses(model, collection);
                    model.PageRights = GetPageRights();
                    return View("EditContent", model);
                }

            }
            else if (btnSubmit == "Save")
            {
                // "Save" renames model.Form.CategoryId, but only when the trimmed new name is
                // unused (lookup result 0) and the category belongs to this publisher.
                if (model.Form.CategoryName != null)
                {
                    int intResult = ContentRepository.GetCategoryId(model.Form.CategoryName.Trim(), accessAccount.PublisherUserId);
                    if (intResult == 0 && IsOwnCategory(model.Form.CategoryId))
                    {
                        int intCatgId = model.Form.CategoryId;
                        // The stored category is loaded and changed in place so that only its
                        // owner, modifying user and name are updated.
                        Categories Category = ContentRepository.GetCategorybyId(intCatgId);
                        Category.PublisherUserId = accessAccount.PublisherUserId;
                        Category.ModifiedUserId = accessAccount.CurrentUserId;
                        Category.CategoryName = model.Form.CategoryName;
                        ContentRepository.UpdateCategories(Category);
                        ContentRepository.Save();
                        model.MessageType = "success";
                        model.Message = "Category edited successfully";
                        EditContentLoadData(model, collection, ContentId);
                        return View("EditContent", model);
                    }
                    else
                    {
                        // A lookup hit on a different category is a real duplicate; if the hit is
                        // the edited category itself (saving it under its own name), no warning is
                        // shown and nothing is updated.
                        if (intResult != model.Form.CategoryId)
                        {
                            model.MessageType = "warning";
                            model.Message = "Category already exists";
                            EditContentLoadData(model, collection, ContentId);
                            return View("EditContent", model);
                        }
                    }
                }
                EditContentLoadData(model, collection, ContentId);
                return View("EditContent", model);
            }
            
            // Any other button value, or a null button with neither CatgId nor CatgNameId, just
            // re-renders the edit view.
            EditContentLoadData(model, collection, ContentId);
            return View("EditContent", model);
        }

        /// <summary>
        /// The page number defaults to 1 when the post carries none, and page.Value is passed to
        /// LoadAllContent on every path that loads the list.
        /// </summary>
        [HttpPost]
        public ActionResult AllContent(FormCollection collection, string btnSubmit,string ContentPreview, int? page = 1)
        {
            ActionResult result = UserAuthentication();
            if (accessAccount.CurrentUserId == 0)
                return result;
            SetMenuProperties("Build", "Content Tools", "All Content");
            ContentListModel model = new ContentListModel();
            // The first posted values of the "Titles" and "Dates" filter fields are reused for
            // reloading the list and for the paging query string at the end.
            string Titles = collection.GetValues("Titles")[0].ToString();
            string Dates = collection.GetValues("Dates")[0].ToString();
            if (btnSubmit == "Apply")
            {
                // Only the "Delete" bulk action is handled; any other choice in the Actions
                // dropdown gets a "No action selected" warning.
                if (Request.Form["Actions"] == "Delete")
                {
                    if (collection.GetValues("chk") != null)
                    {
                        // The number of checked ids comes from splitting the comma-joined "chk"
                        // form value, which matches the length of GetValues("chk") as long as no
                        // id contains a comma.
                        int ContentIdCount = Request.Form["chk"].Split(',').Count();
                        List<bool> IsDelete = new List<bool>();
                        for (int i = 0; i < ContentIdCount; i++)
                        {
                            // Delete the images associated with that content from folders
                            int ContentId = Convert.ToInt32(collection.GetValues("chk")[i]);
                            // Image file names are fetched before DeleteContent runs, and each
                            // delete is saved on its own before the next id is handled.
                            List<string> AllImagesName = ContentRepository.GetContentImageUrl(ContentId);
                            bool isDeleted = ContentRepository.DeleteContent(ContentId);
                            IsDelete.Add(isDeleted);
                            ContentRepository.Save();
                            // Image files are removed only for contents whose delete returned
                            // true; each name is mapped under ~/Content/ContentImages and a file
                            // that is already gone is skipped.
                            if (isDeleted && AllImagesName.Count > 0)
                            {
                                for (int j = 0; j < AllImagesName.Count; j++)
                                {
                                    String imageFilePath = Server.MapPath("~/Content/ContentImages/" + AllImagesName[j]);
                                    FileInfo originalImage = new FileInfo(imageFilePath);
                                    if (originalImage.Exists)
                                    {
                                        originalImage.Delete();
                                    }
                                }
                            }
                        }
                        // The success message is set when at least one of the checked contents was
                        // deleted.
                        if (IsDelete.Contains(true))
                        {
                            model.MessageType = "success";
                            model.Message = "Content's deleted successfully.";
                            LoadAllContent(ref model, page.Value, Titles, Dates);
                        }
                    }
                    else
                    {
                        model.MessageType = "warning";
                        model.Message = "Please select checkbox";
                        LoadAllContent(ref model, page.Value, Titles, Dates);
                    }
                }
                else
                {
                    model.MessageType = "warning";
                    model.Message = "No action selected";
                    LoadAllContent(ref model, page.Value, Titles, Dates);
                }
            }

            // "Filter" just reloads the list with the current filters; a post with neither button
            // value returns an empty model.
            if (btnSubmit == "Filter")
            {
                LoadAllContent(ref model, page.Value, Titles, Dates);
            }
            // The query suffix keeps the filters across paging links, for example Titles "5" and
            // an empty Dates give "&CategoryId=5".
            ViewBag.Parameter = (!string.IsNullOrEmpty(Titles) ? "&CategoryId=" + Titles : "") +
                              (!string.IsNullOrEmpty(Dates) ? "&Day=" + Dates : "");

            return View("AllContent", model);
        }

        #endregion

        #region Content Methods


        /// <summary>
        /// A category counts as the publisher's own only when it exists and its PublisherUserId
        /// matches the signed-in publisher account; a missing category returns false.
        /// </summary>
        private bool IsOwnCategory(int categoryId)
        {
            Categories category = ContentRepository.GetCategorybyId(categoryId);
            return category != null && category.PublisherUserId == accessAccount.PublisherUserId;
        }

        /// <summary>
        /// Same ownership test as for categories, applied to a quiz looked up by id.
        /// </summary>
        private bool IsOwnQuiz(int quizId)
        {
            Quizzes quiz = QuizRepository.GetQuizbyId(quizId);
            return quiz != null && quiz.PublisherUserId == accessAccount.PublisherUserId;
        }

        /// <summary>
        /// Ownership is checked through the subscription's class: the subscription is loaded, its
        /// ClassId converted to an int, and that class's publisher compared; a missing subscription
        /// or class returns false.
        /// </summary>
        private bool IsOwnSubscription(int subscriptionId)
        {
            ClassSubscription subscription = QuizRepository.GetClsSubbyId(subscriptionId);
            Classes subscribedClass = subscription == null ? null : ContentRepository.GetClassbyId(Convert.ToInt32(subscription.ClassId));
            return subscribedClass != null && subscribedClass.PublisherUserId == accessAccount.PublisherUserId;
        }

        /// <summary>
        /// The category list for the view holds this publisher's categories sorted by name.
        /// </summary>
        private void SetupCategoriesModel(ContentModel model)
        {
            model.CategoriesSelectList = (from m in ContentRepository.GetCategories(accessAccount.PublisherUserId).ToList()
                                          orderby m.CategoryName
                                          select m).ToList();
        }

        /// <summary>
        /// Builds the quiz dropdown from this publisher's published quizzes and stores it in
        /// ViewData["ddlAllQuizzes"]; with no quizzes an empty list is stored so the view still
        /// finds the key.
        /// </summary>
        public void LoadQuizzes(FormCollection collection, ContentModel model)
        {
            List<SelectListItem> QuizList = new List<SelectListItem>();
            List<Quizzes> Quiz = QuizRepository.GetPublishedQuizzes(accessAccount.PublisherUserId).ToList();
            if (Quiz.Count > 0)
            {
                foreach (var item in Quiz)
                {
                    SelectListItem SelectedQuiz = new SelectListItem();
                    SelectedQuiz.Text = Convert.ToString(item.QuizTitle);
                    SelectedQuiz.Value = Convert.ToString(item.QuizId);
                    // A quiz is marked selected when it matches the first posted "AllQuizzes"
                    // value, or when it matches a non-zero model.QuizId, so either source can
                    // preselect it.
                    if (collection != null)
                    {
                        if (collection.GetValues("AllQuizzes") != null)
                        {
                            string Quizid = collection.GetValues("AllQuizzes")[0].ToString();
                            if (!string.IsNullOrEmpty(Quizid))
                            {
                                if (Quizid == (Convert.ToString(item.QuizId)))
                                {
                                    SelectedQuiz.Selected = true;
                                }
                            }
                        }
                    }
                    if(model.QuizId!=0)
                    {
                        if (model.QuizId == item.QuizId)
                        {
                            SelectedQuiz.Selected = true;
                        }
                    }
                    QuizList.Add(SelectedQuiz);
                    // ViewData is reassigned on every pass, but it always holds the same growing
                    // list, so after the loop it contains every quiz.
                    ViewData["ddlAllQuizzes"] = QuizList;
                }
            }
            else
            {
                ViewData["ddlAllQuizzes"] = QuizList;
            }
        }

        /// <summary>
        /// Fills the assigned and available class lists, preferring what was posted so the user's
        /// unsaved moves between lists survive a re-render.
        /// </summary>
        public void LoadClasses(ContentModel model, FormCollection collection)
        {

            model.Assigned_ClassList = new List<Classes>();
            model.Available_ClassList = new List<Classes>();

            // When either class field was posted, each posted id is looked up with GetClassbyId,
            // keeping the order in which the ids were posted.
            if ((collection.GetValues("Assigned_ClassList.ClassId") != null) || (collection.GetValues("Available_ClassList.ClassId") != null))
            {

                int Assignedcount = (collection.GetValues("Assigned_ClassList.ClassId") != null ? (collection.GetValues("Assigned_ClassList.ClassId")).Count() : 0);
                int Availablecount = (collection.GetValues("Available_ClassList.ClassId") != null ? (collection.GetValues("Available_ClassList.ClassId")).Count() : 0);

                for (int i = 0; i < Assignedcount; i++)
                {
                    int ClassId = int.Parse((collection.GetValues("Assigned_ClassList.ClassId"))[i].ToString());
                    model.Assigned_ClassList.Add(ContentRepository.GetClassbyId(ClassId));
                }

                for (int i = 0; i < Availablecount; i++)
                {
                    int ClassId = int.Parse((collection.GetValues("Available_ClassList.ClassId"))[i].ToString());
                    model.Available_ClassList.Add(ContentRepository.GetClassbyId(ClassId));
                }
            }
            else
            {
                // Without posted class fields the lists come from the repository: new content
                // (ContentId 0) gets every available class and none assigned, while existing
                // content gets its assigned classes and the available ones minus those.
                if (model.ContentId == 0)
                {
                    model.Available_ClassList = ContentRepository.GetAvailableClasses(accessAccount.PublisherUserId);
                    model.Assigned_ClassList = new List<Classes>();
                }
                else
                {
                    model.Assigned_ClassList = ContentRepository.GetAssignedClasses(model.ContentId);
                    model.Available_ClassList = ContentRepository.GetAvailableClasses(accessAccount.PublisherUserId).Except(model.Assigned_ClassList).ToList();
                }
            }

        }

        /// <summary>
        /// Prepares the model for the new-content view: status "New", an empty category form, the
        /// sorted category list and the posted publish date.
        /// </summary>
        public void BuildContentLoadData(ContentModel model, FormCollection collection)
        {

            model.StatusName = "New";

            model.Form = new Categories();
            SetupCategoriesModel(model);
            if (collection.GetValues("Publishon") != null)
            {
                model.PublishOn = (collection.GetValues("Publishon")).FirstOrDefault();
            }
            // The paging lists come from the ContentModel kept in Session; the page whose
            // ContentPageId equals the list length is removed, so with pages 1 to 4 page 4 is
            // dropped.
            if (Session["ContentModel"] != null)
            {
                ContentModel content = (ContentModel)Session["ContentModel"];
                if (content.ContentPagingList != null)
                {
                    model.ContentPagingList = content.ContentPagingList;
                    int TempCount = content.ContentPagingList.Count();
                    ContentPages TempContent = content.ContentPagingList.Where(m => m.ContentPageId == TempCount).FirstOrDefault();
                    if (TempContent != null)
                    {
                        // Removal acts on the list held in Session itself, so the stored model
                        // loses that page too.
                        content.ContentPagingList.Remove(TempContent);
                    }
                    model.ContentPagingList = content.ContentPagingList;
                }
                if (content.ContentPageSelectList != null)
                {
                    model.ContentPageSelectList = content.ContentPageSelectList;
                    int TempCount = content.ContentPageSelectList.Count();
                    // The select list is cast back to a List<ContentPages> so the same
                    // remove-by-count step can be applied to it.
                    content.ContentPagingList = content.ContentPageSelectList as List<ContentPages>;
                    ContentPages TempContent = content.ContentPagingList.Where(m => m.ContentPageId == TempCount).FirstOrDefault();
                    if (TempContent != null)
                    {
                        content.ContentPagingList.Remove(TempContent);
                    }
                    model.ContentPageSelectList = content.ContentPagingList;
                }
            }

            // The checked category ids are collected so the view can re-tick the same boxes; the
            // list is assigned on every pass but ends up holding all of them.
            if ((collection.GetValues("chkCatg")) != null)
            {

                List<int> CategoryId = new List<int>();
                foreach (var item in collection.GetValues("chkCatg"))
                {
                    int Catg = Convert.ToInt32(item);
                    CategoryId.Add(Catg);
                    model.IsCategorySelectId = CategoryId;
                }
            }
        }

       

        /// <summary>
        /// Refills everything the edit view needs after a post: checked categories, the publish
        /// date, the stored status label, Session paging, the category checkboxes, page rights,
        /// quizzes and classes.
        /// </summary>
        public void EditContentLoadData(ContentModel model, FormCollection collection, int ContId)
        {

            if ((collection.GetValues("chkCatg")) != null)
            {

                List<int> CategoryId = new List<int>();
                foreach (var item in collection.GetValues("chkCatg"))
                {
                    int Catg = Convert.ToInt32(item);
                    CategoryId.Add(Catg);
                    model.IsCategorySelectId = CategoryId;
                }
            }

            if (collection.GetValues("Publishon") != null)
            {
                model.PublishOn = (collection.GetValues("Publishon")).FirstOrDefault();
            }


            // The status comes from the stored content, overriding any status set earlier on the
            // model; 0, 1 and 2 map to "Draft", "Published" and "Yet to Publish", and an unknown
            // content leaves the label unchanged.
            Contents Content = ContentRepository.GetContentListById(ContId).FirstOrDefault();
            if (Content != null)
            {
                model.Status = Content.ContentStatus.Value;

                if (model.Status == 0)
                {
                    model.StatusName = "Draft";
                }
                else if (model.Status == 1)
                {
                    model.StatusName = "Published";
                }
                else if (model.Status == 2)
                {
                    model.StatusName = "Yet to Publish";
                }
            }
            // The label is also exposed through ViewBag, but only when one was set, either here or
            // earlier on the model.
            if (model.StatusName != null)
            {
                ViewBag.ContentStatus = model.StatusName;
            }

            // A paging list kept in Session under "EditContentModel" replaces the model's pages so
            // the editor keeps them across posts.
            if (Session["EditContentModel"] != null)
            {
                ContentModel content = (ContentModel)Session["EditContentModel"];
                if (content.ContentPagingList != null)
                {
                    model.ContentPagingList = content.ContentPagingList;
                }

            }

            // The checkbox list is sorted by category name for display.
            model.ContCategoriesList = ContentCategory(ContId).ToList().OrderBy(m => m.CategoryName);
            model.PageRights = GetPageRights();
            LoadQuizzes(collection, model);
            LoadClasses(model, collection);

        }

        /// <summary>
        /// Returns one entry for each category of the publisher, with ContCat set when content Id
        /// is linked to it; for example with categories 1, 2 and 3 and the content linked only to
        /// 2, just category 2 is flagged.
        /// </summary>
        public List<ContentModel.CategoryList> ContentCategory(int Id)
        {
            List<ContentModel.CategoryList> Content = new List<ContentModel.CategoryList>();
            IEnumerable<Categories> Category = ContentRepository.GetCategories(accessAccount.PublisherUserId);
            List<ContentCategories> ContCat = ContentRepository.GetContentCategory(Id);
            foreach (var item in Category)
            {
                ContentModel.CategoryList Category1 = new ContentModel.CategoryList();
                Category1.CategoryName = item.CategoryName;
                Category1.CategoryId = item.CategoryId;
                foreach (var item1 in ContCat)
                {
                    // Links with a null CategoryId never match, and an unknown content id leaves
                    // every ContCat false.
                    if ((item1.CategoryId == item.CategoryId) && (item1.CategoryId != null))
                    {
                        Category1.ContCat = true;
                    }
                }
                Content.Add(Category1);
            }
            return Content;
        }


        #endregion
    }
}
