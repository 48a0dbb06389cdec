/*
 * Serves the reader's class subscription page: a user with no current id gets the authentication
 * result, a user with an access code is sent to the publisher's class builder, and anyone else
 * gets a filled ReaderModel view. If any search filter is given, a filtered search runs and its
 * results are cut into pages of six; otherwise every class for the reader is loaded and the stored
 * content model is cleared from session.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using ZalleLor.Models;

namespace ZalleLor.Controllers
{
	public partial class ReaderController : Controller
	{
		public ActionResult ClassSubscription(ReaderModel model, List<ReaderContentModel> list, string id, string Quiz, string keyword, string Classes, string Pubhlisher, string Category, string ddlHasQuiz, int? page = 1, int PublisherUserid = 0)
		{
			var UserAuthentication = this.UserAuthentication();
			if (accessAccount.CurrentUserId == 0)
			{
				return UserAuthentication;
			}
			else if (!string.IsNullOrEmpty(accessAccount.AccessCode))
			{
				return this.RedirectToAction("BuildClass", "Publisher");
			}
			else
			{
				ViewBag.Userid = id;
				ViewBag.Pubid = PublisherUserid;
				_ObjectInitializer(model, PublisherUserid, id);
				if (id != null)
				{
					// Joins each non-empty filter as an "&name=value" pair, so paging links can
					// repeat the current search.
					ViewBag.Parameter = (PublisherUserid == 0 ? "" : "&PublisherUserid=" + ViewBag.Pubid) + "" + (id == null ? "" : "&id=" + ViewBag.Userid) + "" + (!string.IsNullOrEmpty(keyword) ? "&keyword=" + keyword : "") + "" + (!string.IsNullOrEmpty(Classes) ? "&Classes=" + Classes : "") + "" + (!string.IsNullOrEmpty(Pubhlisher) ? "&Pubhlisher=" + Pubhlisher : "") + "" + (!string.IsNullOrEmpty(Category) ? "&Category=" + Category : "") + "" + (!string.IsNullOrEmpty(ddlHasQuiz) ? "&ddlHasQuiz=" + ddlHasQuiz : "");
				}
				//showing blank instead.
				if (keyword == "Enter Class Name Or Publisher Name")
				{
					// Once the placeholder is cleared, a request whose only filter was the
					// placeholder goes to the all-classes branch.
					keyword = null;
				}
				if (Pubhlisher != null || keyword != null || Category != null || ddlHasQuiz != null || Classes != null)
				{
					model.IsStep2 = true;
					model.IsAdvancedSearch = false;
					id = id?.Replace(" ", "");
					model.Search = true;
					// A blank id or "0" skips the second initialisation and the UserId assignment.
					if (!string.IsNullOrWhiteSpace(id) && id != "0")
					{
						_ObjectInitializer(model, PublisherUserid, id);
						model.UserId = Convert.ToInt32(id);
					}
					LoadSearchData(keyword, model, Classes, Pubhlisher, Category, ddlHasQuiz, page.Value);
					if (model.TotalClassContent != null)
					{
						if (model.TotalClassContent.Count() > 0)
						{
							if (page <= 1 && page != null)
							{
								// A page of null or 1 or less shows the first six results.
								model.PageClassContent = model.TotalClassContent?.Take(6).ToList();
							}
							else
							{
								// For page 3, the first 12 results are skipped and items 13 to 18
								// are taken.
								model.PageClassContent = model.TotalClassContent.Skip(6 * (page.Value - 1)).Take(6).ToList();
							}
							//Set the paging properties
							PopulatePagingData(model.TotalClassContent.Count(), "Reader", "ClassSubscription", page);
							model.CurrentPage = page.Value;
						}
					}

					LoadPageSelectedCategoriesPublishers(Pubhlisher, Category);


					ViewBag.Quiz = ddlHasQuiz;
					ViewBag.Classes = Classes;
				}
				else
				{
					// Convert.ToInt32 turns a null id into 0.
					model.UserId = Convert.ToInt32(id);
					model.PublisheruserId = PublisherUserid;
					model.IsStep2 = true;
					// A null page is passed as 0.
					LoadAllClasses(id, ref model, page ?? 0, PublisherUserid); //loading list of all classes for a reader
					LoadCategoriesPublishers();
					model.IsAdvancedSearch = false;
					if (Session["ReaderContentModel"] != null)
					{
						Session["ReaderContentModel"] = null;
					}
				}
				SetMenuProperties("", "All Publishers", ViewBag.PageNavigation, "");
				return View(model);
			}
		}
	}
}
#pragma warning restore 1591
