/*
 * Handles every post from the Build Content page through one action that branches on the submitted
 * button name. Before any branch runs, it reads the checked category ids, the chosen quiz and the
 * assigned class ids from the posted form. SaveDraft and Publish check the title, description and
 * categories, call CreateContent, and then either redirect to the edit page or re-render an
 * emptied form. Preview splits the description into numbered pages without saving. A null button
 * uses id and CatgNameId to show the add-category form or to delete or edit a category, and Add
 * and Save create or rename a category.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using ZalleLor.Models;
using ZalleLor.Repository;

#endregion

namespace ZalleLor.Controllers
{
    #region Publisher Controller

    public partial class PublisherController : Controller
    {
        #region Build Content

        #region Build Content Selected Method

        [HttpPost, ValidateInput(false)]
        public ActionResult BuildContent(string btnSubmit, ContentModel model, FormCollection collection, string id, string CatgNameId)
        {
            // accessAccount is read only after UserAuthentication has run. A CurrentUserId of zero
            // stops the action here and hands back whatever result UserAuthentication produced.
            ActionResult actionResult = this.UserAuthentication();
            if (this.accessAccount.CurrentUserId == 0)
                return actionResult;

            this.SetMenuProperties("Build", "Content Tools", "Build Content");

            #region Get Category ID Collection
            // Gathers every checked category checkbox as an int. The list stays empty when none
            // were posted, and a non-numeric value makes Convert.ToInt32 throw a FormatException.
            List<int> CatgId = new List<int>();

            if (collection.GetValues("chkCatg") != null)
            {
                int i = Convert.ToInt32(collection.GetValues("chkCatg").Count());
                if (i != 0)
                {
                    for (int j = 0; j < i; j++)
                    {
                        int catId = Convert.ToInt32(collection.GetValues("chkCatg")[j]);
                        CatgId.Add(catId);
                    }
                }
            }
            #endregion

            #region Set Quiz ID
            if ((btnSubmit != "Add" || btnSubmit != "Save"))
            {
                if (collection.GetValues("AllQuizzes") != null)
                {
                    // Count() here counts the characters of the first posted AllQuizzes value, so
                    // this only skips an empty string before the value is converted to the quiz
                    // id.
                    if (Convert.ToInt32(collection.GetValues("AllQuizzes")[0].Count()) > 0)
                    {
                        model.QuizId = Convert.ToInt32(collection.GetValues("AllQuizzes")[0]);
                    }
                }
            }
            #endregion

            #region Set Class
            // Both class lists start empty on every post. Only ClassId is filled for assigned
            // classes, and Available_ClassList is not filled in this part of the method.
            model.Assigned_ClassList = new List<Classes>();
            model.Available_ClassList = new List<Classes>();

            // The number of posted Assigned_ClassList.ClassId values sets the loop bound, and it
            // is zero when the field is absent, so no class is added.
            int numOfClasses = (collection.GetValues("Assigned_ClassList.ClassId") != null) ? collection.GetValues("Assigned_ClassList.ClassId").Count() : 0;
            for (int i = 0; i < numOfClasses; i++)
            {
                model.Assigned_ClassList.Add(new Classes()
                {
                    ClassId = int.Parse(collection.GetValues("Assigned_ClassList.ClassId")[i].ToString()),
                });
            }
            #endregion

            #region Save As Draft

            // A draft is stored with Status 0, a creation timestamp and no published date. Publish
            // below uses Status 1 and fills in the published date.
            if (btnSubmit == "SaveDraft")
            {
                model.Status = 0;
                model.CreatedDate = DateTime.Now;
                model.PublishedDate = null;
                // A null title and the placeholder text " Enter Title Here", including its leading
                // space, are both treated as a missing title.
                if ((model.ContentTitle != null) && (model.ContentTitle != " Enter Title Here"))
                {
                    if (model.PageDesc != null)
                    {
                        #region First Insert New Category

                        // CreateContent is called only when at least one category box was checked.
                        // Otherwise the form is shown again with an error and nothing is saved.
                        if (collection.GetValues("chkCatg") != null)
                        {
                            CreateContent(model, CatgId, this.accessAccount.PublisherUserId);
                        }
                        else
                        {
                            model.MessageType = "error";
                            model.Message = "Please select atleast one category";

                            // Every branch that returns the BuildContent view repeats this reload
                            // of view data, page rights, quizzes and classes. A new branch needs
                            // the same calls to render like the others.
                            this.BuildContentLoadData(model, collection);
                            model.PageRights = this.GetPageRights();
                            this.LoadQuizzes(collection, model);
                            this.LoadClasses(model, collection);
                            return View("BuildContent", model);
                        }

                        // IsContentTitle is read after CreateContent has run, so it holds whatever
                        // that call left on the model. It is reset before re-rendering so the next
                        // post starts with the flag cleared.
                        if (model.IsContentTitle)
                        {
                            model.MessageType = "warning";
                            model.Message = "Content title already exists";

                            this.BuildContentLoadData(model, collection);
                            model.PageRights = this.GetPageRights();
                            model.IsContentTitle = false;
                            this.LoadQuizzes(collection, model);
                            this.LoadClasses(model, collection);
                            return View("BuildContent", model);

                        }

                        model.MessageType = "success";
                        model.Message = "Content saved in draft";

                        model.PageRights = this.GetPageRights();
                        if (model.PageRights._edit_content)
                        {
                            // TempData carries the model across the redirect to EditContent, and
                            // the ContentId that CreateContent left on the model becomes the route
                            // value.
                            TempData["ContentModel"] = model;
                            return RedirectToAction("EditContent", "Publisher", new { ContentId = model.ContentId });
                        }
                        else if (!model.PageRights._edit_content)
                        {
                            // Users without the edit-content right get a fresh form instead. The
                            // title, description and selected categories are cleared on the model.
                            this.BuildContentLoadData(model, collection);
                            model.ContentTitle = null;
                            model.PageDesc = null;
                            model.IsCategorySelectId = null;
                            // ModelState.Clear is needed because MVC HTML helpers prefer posted
                            // ModelState values over model properties. Without it the cleared
                            // fields would reappear filled in.
                            ModelState.Clear();
                            // Setting collection to null hands LoadQuizzes and LoadClasses no
                            // posted values for this re-render.
                            collection = null;
                            this.LoadQuizzes(collection, model);
                            this.LoadClasses(model, collection);
                            return View("BuildContent", model);
                        }
                        #endregion

                    }
                    else
                    {
                        model.MessageType = "error";
                        model.Message = "Please enter page description";

                        this.BuildContentLoadData(model, collection);
                        model.PageRights = this.GetPageRights();
                        this.LoadQuizzes(collection, model);
                        this.LoadClasses(model, collection);
                        return View("BuildContent", model);
                    }
                }
                else
                {
                    model.MessageType = "error";
                    model.Message = "Please enter content title";

                    this.BuildContentLoadData(model, collection);

                    model.PageRights = this.GetPageRights();
                    this.LoadQuizzes(collection, model);
                    this.LoadClasses(model, collection);
                    return View("BuildContent", model);
                }
            }
            #endregion

            #region Publish Content

            if (btnSubmit == "Publish")
            {
                model.Status = 1;
                model.PublishedUserId = accessAccount.CurrentUserId;
                // PublishedDate keeps only the date part, at midnight, while CreatedDate keeps the
                // full current time.
                model.PublishedDate = DateTime.Now.Date;
                model.CreatedDate = DateTime.Now;
                if ((model.ContentTitle != null) && (model.ContentTitle != " Enter Title Here"))
                {
                    if (model.PageDesc != null)
                    {
                        if (collection.GetValues("chkCatg") != null)
                        {
                            // Publishing records the current user as PublishedUserId and then goes
                            // through the same CreateContent call and category check as a draft.
                            CreateContent(model, CatgId, accessAccount.PublisherUserId);
                        }
                        else
                        {
                            model.MessageType = "error";
                            model.Message = "Please select atleast one category";

                            this.BuildContentLoadData(model, collection);
                            model.PageRights = this.GetPageRights();
                            this.LoadQuizzes(collection, model);
                            this.LoadClasses(model, collection);
                            return View("BuildContent", model);
                        }
                        if (model.IsContentTitle)
                        {
                            model.MessageType = "warning";
                            model.Message = "Content title already exist";

                            this.BuildContentLoadData(model, collection);
                            model.PageRights = this.GetPageRights();
                            model.IsContentTitle = false;
                            this.LoadQuizzes(collection, model);
                            this.LoadClasses(model, collection);
                            return View("BuildContent", model);
                        }
                        model.MessageType = "success";
                        model.Message = "Content published sucessfully";

                        model.PageRights = this.GetPageRights();
                        if (model.PageRights._edit_content)
                        {
                            TempData["ContentModel"] = model;
                            return RedirectToAction("EditContent", "Publisher", new { ContentId = model.ContentId });
                        }
                        else if (!model.PageRights._edit_content)
                        {
                            this.BuildContentLoadData(model, collection);
                            model.ContentTitle = null;
                            model.PageDesc = null;
                            model.IsCategorySelectId = null;
                            ModelState.Clear();
                            collection = null;
                            this.LoadQuizzes(collection, model);
                            this.LoadClasses(model, collection);
                            return View("BuildContent", model);
                        }

                    }
                    else
                    {
                        model.MessageType = "error";
                        model.Message = "Please enter page description";

                        this.BuildContentLoadData(model, collection);
                        model.PageRights = this.GetPageRights();
                        // Only the publish path sets IsPageEdit when the description is missing;
                        // the draft and preview paths leave it unchanged.
                        model.IsPageEdit = true;
                        this.LoadQuizzes(collection, model);
                        this.LoadClasses(model, collection);
                        return View("BuildContent", model);
                    }
                }
                else
                {
                    model.MessageType = "error";
                    model.Message = "Please enter content title";

                    this.BuildContentLoadData(model, collection);
                    model.PageRights = this.GetPageRights();
                    this.LoadQuizzes(collection, model);
                    this.LoadClasses(model, collection);
                    return View("BuildContent", model);
                }
            }
            #endregion


            #region Preview Content
            if (btnSubmit == "Preview")
            {
                // The preview session entry is cleared first, so a failed validation below leaves
                // no stale preview behind.
                Session["ContentPreview"] = null;
                if ((model.ContentTitle != null) && (model.ContentTitle != " Enter Title Here"))
                {
                    if (model.PageDesc != null)
                    {

                        //Preview Content Setup
                        List<string> pageDesc = new List<string>();
                        // LoadContentPages turns the model's description into a list of page
                        // texts, one entry per preview page.
                        pageDesc = LoadContentPages(model);

                        //set pages to model
                        model.ContentPagingList = new List<ContentPages>();

                        // Pages get 1-based ids in order. For example, three page texts become
                        // ContentPageId 1, 2 and 3, and every page gets ContentId -1.
                        for (int i = 1; i <= pageDesc.Count(); i++)
                        {
                            ContentPages c = new ContentPages();
                            c.ContentPageId = i;
                            c.PageDescription = pageDesc[i - 1].ToString();
                            c.ContentId = -1;
                            model.ContentPagingList.Add(c);
                        }
                        if (pageDesc.Count > 0)
                        {
                            // The model's description is replaced by the first page's text and
                            // ContentPageId is set to 1, so the view starts on page one.
                            model.PageDesc = pageDesc[0].ToString();
                        }
                        model.ContentPageId = 1;
                        ViewBag.IsPreview = "yes";
                    }
                    else
                    {
                        model.MessageType = "error";
                        model.Message = "Please enter page description";

                        this.BuildContentLoadData(model, collection);
                        model.PageRights = this.GetPageRights();
                        this.LoadQuizzes(collection, model);
                        this.LoadClasses(model, collection);
                        return View("BuildContent", model);
                    }
                }
                else
                {
                    model.MessageType = "error";
                    model.Message = "Please enter content title";

                    this.BuildContentLoadData(model, collection);
                    model.PageRights = this.GetPageRights();
                    this.LoadQuizzes(collection, model);
                    this.LoadClasses(model, collection);
                    return View("BuildContent", model);
                }

                // The model is put in session after the pages are built but before the category,
                // publish-on and quiz data below are added to it.
                Session["ContentPreview"] = model;
                #region Load Model
                model.Form = new Categories();

                SetupCategoriesModel(model);

                #region Get Publish On
                if (collection.GetValues("Publishon") != null)
                {
                    // PublishOn takes only the first posted Publishon value and keeps its previous
                    // value when the field is absent.
                    model.PublishOn = collection.GetValues("Publishon").FirstOrDefault();
                }
                #endregion

                #region Set Selected Category ID (chkCate)
                string[] dataValues = collection.GetValues("chkCatg");
                if (dataValues != null)
                {
                    var filterCategory = new List<int>();

                    foreach (string theData in dataValues)
                    {
                        int i = Convert.ToInt32(theData);
                        filterCategory.Add(i);
                        // After the loop IsCategorySelectId holds every checked id in posted
                        // order. It is left untouched when no box was checked.
                        model.IsCategorySelectId = filterCategory;
                    }
                }
                #endregion

                this.LoadQuizzes(collection, model);
                this.LoadClasses(model, collection);
                model.PageRights = this.GetPageRights();
                return View("BuildContent", model);
                #endregion
            }
            #endregion


            #region Add New Category

            else if (btnSubmit == null)
            {
                #region Add NewCategory
                // A null button means a link-style post. An id of "AddCategory" opens the category
                // form, any other id is a category to delete, and CatgNameId opens a category for
                // editing.
                if (id == "AddCategory")
                {
                    model.IsCategory = true;
                    this.BuildContentLoadData(model, collection);
                    model.PageRights = this.GetPageRights();
                    this.LoadQuizzes(collection, model);
                    this.LoadClasses(model, collection);
                    return View("BuildContent", model);
                }
                #endregion

                #region Delete
                else if (id != null)
                {
                    // The id must be numeric, or Convert.ToInt32 throws. Zero or a category not
                    // owned per IsOwnCategory skips deletion and just reloads the form.
                    int settingsCatgId = Convert.ToInt32(id);
                    if (settingsCatgId != 0 && IsOwnCategory(settingsCatgId))
                    {
                        List<int> contentIds = ContentRepository.GetCategoryContentId(settingsCatgId);
                        int content_Count = contentIds.Count();
                        // A category is deleted only when no content references it. With one or
                        // more content ids it stays and a warning is shown.
                        if (content_Count == 0)
                        {
                            ContentRepository.DeleteCategories(settingsCatgId);
                            // Save commits the pending repository change. DeleteCategories alone
                            // is not enough to persist the deletion.
                            ContentRepository.Save();
                            model.MessageType = "success";
                            model.Message = "Category deleted successfully";
                            this.BuildContentLoadData(model, collection);
                            model.PageRights = this.GetPageRights();
                            this.LoadQuizzes(collection, model);
                            this.LoadClasses(model, collection);
                            return View("BuildContent", model);
                        }
                        else
                        {
                            model.MessageType = "warning";
                            model.Message = "Cannot delete this category because its added in content";
                            this.BuildContentLoadData(model, collection);
                            model.PageRights = this.GetPageRights();
                            this.LoadQuizzes(collection, model);
                            this.LoadClasses(model, collection);
                            return View("BuildContent", model);
                        }
                    }
                    else
                    {
                        this.BuildContentLoadData(model, collection);
                        this.LoadQuizzes(collection, model);
                        this.LoadClasses(model, collection);
                        model.PageRights = this.GetPageRights();
                        // View(model) without a name resolves to the view named after the action,
                        // which is BuildContent, so it renders the same page as the named calls.
                        return View(model);
                    }
                }
                #endregion

                #region Edit
                else if (CatgNameId != null)
                {
                    // Edit mode loads the chosen category's name and id into model.Form so the
                    // category form opens pre-filled.
                    model.IsCatgEdit = true;
                    model.Form = new Categories();
                    SetupCategoriesModel(model);
                    int catId = Convert.ToInt32(CatgNameId);
                    Categories catgId = ContentRepository.GetCategorybyId(catId);
                    model.Form.CategoryName = catgId.CategoryName;
                    model.Form.CategoryId = catId;
                    int contentId = ContentRepository.GetContentId(model.ContentTitle);
                    model.PublishOn = collection.GetValues("Publishon").FirstOrDefault();
                    // Pages kept in the ContentModel session entry are copied back onto the model
                    // when present, so the re-rendered form keeps them.
                    if (Session["ContentModel"] != null)
                    {
                        ContentModel contentModel = (ContentModel)Session["ContentModel"];
                        model.ContentPagingList = contentModel.ContentPagingList;
                    }
                    #region Set Selected Category ID (chkCate)
                    string[] dataValues = collection.GetValues("chkCatg");
                    if (dataValues != null)
                    {
                        var filterCategory = new List<int>();

                        foreach (string theData in dataValues)
                        {
                            int i = Convert.ToInt32(theData);
                            filterCategory.Add(i);
                            model.IsCategorySelectId = filterCategory;
                        }
                    }
                    #endregion
                    SetupCategoriesModel(model);
                    ViewBag.ContentStatus = "New";
                    model.PageRights = this.GetPageRights();
                    this.LoadQuizzes(collection, model);
                    this.LoadClasses(model, collection);
                    return View("BuildContent", model);
                }

                #endregion

                else
                {
                    this.BuildContentLoadData(model, collection);
                    model.PageRights = this.GetPageRights();
                    this.LoadQuizzes(collection, model);
                    this.LoadClasses(model, collection);
                    return View(model);
                }
            }
            #endregion

            #region Create New Category
            else if (btnSubmit == "Add")
            {
                if (model.Form.CategoryName != null)
                {
                    // The name is looked up trimmed and scoped to the current publisher. A result
                    // of 0 means the name is not yet used, and only then is model.Form inserted,
                    // with its name as posted.
                    int catid = ContentRepository.GetCategoryId(model.Form.CategoryName.Trim(), this.accessAccount.PublisherUserId);
                    if (catid == 0)
                    {
                        model.Form.PublisherUserId = this.accessAccount.PublisherUserId;
                        model.Form.CreatedUserId = this.accessAccount.CurrentUserId;
                        ContentRepository.InsertCategories(model.Form);
                        ContentRepository.Save();
                        model.MessageType = "success";
                        model.Message = "Category created successfully";
                        this.BuildContentLoadData(model, collection);
                        model.PageRights = this.GetPageRights();
                        this.LoadQuizzes(collection, model);
                        this.LoadClasses(model, collection);
                        return View("BuildContent", model);
                    }
                    else
                    {
                        model.MessageType = "warning";
                        model.Message = "Category already exists";
                        this.BuildContentLoadData(model, collection);
                        model.PageRights = this.GetPageRights();
                        this.LoadQuizzes(collection, model);
                        this.LoadClasses(model, collection);
                        return View("BuildContent", model);
                    }
                }
                else
                {
                    this.BuildContentLoadData(model, collection);
                    model.PageRights = this.GetPageRights();
                    this.LoadQuizzes(collection, model);
                    this.LoadClasses(model, collection);
                    return View(model);
                }
            }
            #endregion

            #region Save Category 
            else if (btnSubmit == "Save")
            {
                // A rename is saved only when the trimmed name is unused by this publisher and the
                // category belongs to the current user. The stored name is the one posted,
                // untrimmed.
                if (model.Form.CategoryName != null)
                {
                    int catid = ContentRepository.GetCategoryId(model.Form.CategoryName.Trim(), this.accessAccount.PublisherUserId);
                    if (catid == 0 && IsOwnCategory(model.Form.CategoryId))
                    {
                        #region Edit Category
                        int catId = model.Form.CategoryId;
                        Categories editcatg = ContentRepository.GetCategorybyId(catId);
                        // The edited category is stamped with the current publisher and with the
                        // current user as modifier before UpdateCategories and Save persist it.
                        editcatg.PublisherUserId = this.accessAccount.PublisherUserId;
                        editcatg.ModifiedUserId = this.accessAccount.CurrentUserId;
                        editcatg.CategoryName = model.Form.CategoryName;
                        ContentRepository.UpdateCategories(editcatg);
                        ContentRepository.Save();
                        model.MessageType = "success";
                        model.Message = "Category edited successfully";
                        this.BuildContentLoadData(model, collection);
                        model.PageRights = this.GetPageRights();
                        this.LoadQuizzes(collection, model);
                        this.LoadClasses(model, collection);
                        return View("BuildContent", model);
                        #endregion
                    }
                    else if (catid != model.Form.CategoryId)
                    {
                        model.MessageType = "warning";
                        model.Message = "Category already exists";
                        this.BuildContentLoadData(model, collection);
                        model.PageRights = this.GetPageRights();
                        this.LoadQuizzes(collection, model);
                        this.LoadClasses(model, collection);
                        return View("BuildContent", model);
                    }
                }
                // Reached when the category name is null or the lookup matched the category being
                // edited; the form reloads without a message.
                this.BuildContentLoadData(model, collection);
                model.PageRights = this.GetPageRights();
                this.LoadQuizzes(collection, model);
                this.LoadClasses(model, collection);
                return View(model);
            }
            #endregion
            else
            {
                // Any other button value only reloads the form, so an unknown button changes
                // nothing.
                this.BuildContentLoadData(model, collection);
                model.PageRights = this.GetPageRights();
                this.LoadQuizzes(collection, model);
                this.LoadClasses(model, collection);
                return View(model);
            }
        }
        #endregion
        #endregion
    }
}
#endregion
