/*
 * Searches published classes for a reader using up to four optional filters: class visibility,
 * category, publisher and whether content has a quiz. Each filter loads either its matching rows
 * or the whole table into memory, and sets one of two flags. Visibility and publisher set the
 * class-level flag; category and quiz set the content-level flag. The content-level pass joins
 * classes through their contents to the filtered categories and contents, and the class-level pass
 * joins classes only to publishers. When both passes run, the result keeps only classes found by
 * both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalleLor.Models;
using ZalleLor.Repository;
using System.Transactions;
using System.Data.Entity;
using System.Web.Mvc;

namespace ZalleLor.DAL
{
    public partial class ReaderRepository : IReaderRepository
    {
       /// <summary>
       /// With every filter empty neither flag is set, so the method returns an empty list rather
       /// than all classes.
       /// </summary>
       public IEnumerable<ReaderContentModel> AdvancedSearchClassesbyPublisher(string clstype, string Catid, string pubId, string IsQzt, int userid)
        {
            // flg marks a class-level filter (visibility or publisher); flg1 marks a content-level
            // filter (category or quiz).
            bool flg=false,flg1=false;

            List<ZalleLor.Models.Classes> Clss = new List<ZalleLor.Models.Classes>();
            
            // A clstype other than "Public" or "Private" leaves Clss empty but still sets flg, so
            // every later join on Clss yields nothing and the result is empty.
            if (!string.IsNullOrEmpty(clstype))
            {
                // Public maps to ClassType true and Private to false; both leave out classes
                // published by the calling user.
                if (clstype == "Public")
                {
                    Clss = (from c in sqldbcontext.Classes
                            join user in sqldbcontext.Users on c.PublisherUserId equals user.UserId
                            where c.ClassType == true && user.UserId != userid
                            select c).ToList();
                }
                else if (clstype == "Private")
                {
                    Clss = (from c in sqldbcontext.Classes
                            join user in sqldbcontext.Users on c.PublisherUserId equals user.UserId
                            where c.ClassType == false && user.UserId != userid
                            select c).ToList();
                }
                flg = true;

            }
            else
            {
                // Without a visibility filter, classes from all publishers are kept, including the
                // caller's.
                Clss = (from c in sqldbcontext.Classes select c).ToList();
            }


            List<ZalleLor.Models.Categories> Catgry = new List<Categories>();
            if (!string.IsNullOrEmpty(Catid))
            {
                // Catid and pubId must parse as Int32: non-numeric text throws FormatException and
                // out-of-range digits throw OverflowException.
                int CatgId = Convert.ToInt32(Catid);
                // Only a category published by someone other than the caller can match, so picking
                // the caller's own category gives no content-level hits.
                Catgry = (from q in sqldbcontext.Categories join  user in sqldbcontext.Users on q.PublisherUserId equals user.UserId
                          where  q.CategoryId == CatgId && user.UserId != userid select q).ToList(); 
                flg1 = true;
            }
            else
            {
                Catgry = (from q in sqldbcontext.Categories select q).ToList(); 
            }
            
            List<ZalleLor.Models.Users> publisher = new List<Users>();
            if (!string.IsNullOrEmpty(pubId))
            {
                int publisherId = Convert.ToInt32(pubId);
                // Unlike the other filters, the chosen publisher is not compared with userid.
                publisher = (from q in sqldbcontext.Users where q.UserId == publisherId select q).ToList();
                flg = true;
            }
            else
            {
                publisher = (from q in sqldbcontext.Users select q).ToList();
            }

            List<ZalleLor.Models.Contents> Qzt = new List<Contents>();
            if (!string.IsNullOrEmpty(IsQzt))
            {
                if (IsQzt == "Yes")
                {
                     // "Yes" keeps contents with a QuizId and "No" keeps those without. Any other
                     // value leaves Qzt empty, which empties the content-level result.
                     Qzt = (from q in sqldbcontext.Contents join user in sqldbcontext.Users on q.PublisherUserId equals user.UserId
                           where q.QuizId != null && user.UserId != userid  select q).ToList(); 
                }
                else if (IsQzt == "No")
                {
                    Qzt = (from q in sqldbcontext.Contents join user in sqldbcontext.Users on q.PublisherUserId equals user.UserId
                           where q.QuizId == null && user.UserId != userid select q).ToList();
                }
                flg1 = true;
            }
            else
            {
                 Qzt = (from q in sqldbcontext.Contents select q).ToList(); 
            }
            List<ReaderContentModel> primarylist = new List<ReaderContentModel>();
            List<ReaderContentModel> sublist = new List<ReaderContentModel>();
            List<ReaderContentModel> finallist = new List<ReaderContentModel>();
            if (flg1)
            {
                // Each class fans out to one row per matching content and category pair. For
                // example, a class with three contents in category 5 appears three times here
                // before deduplication. Content with no ContentCategories row drops out even when
                // only the quiz filter is given.
                var todos = Clss.Join(publisher,
                                       ClsNames => ClsNames.PublisherUserId,
                                       PubNames => PubNames.UserId,
                                       (ClsNames, PubNames) => new { ClsNames, PubNames })
                                        .Join(sqldbcontext.ClassContents,
                                              a => a.ClsNames.ClassId,
                                              ClsConts => ClsConts.ClassId,
                                              (a, ClsConts) => new { a, ClsConts })
                                        .Join(sqldbcontext.ContentCategories,
                                              a => a.ClsConts.ContentId,
                                              CatgrNames => CatgrNames.ContentId,
                                              (a, CatgrNames) => new { a, CatgrNames })
                                        .Join(Catgry,
                                              a => a.CatgrNames.CategoryId,
                                              ctname => ctname.CategoryId,
                                              (a, ctname) => new { a, ctname })
                                        .Join(Qzt,
                                              a => a.a.CatgrNames.ContentId,
                                              Conts => Conts.ContentId,
                                              (a, Conts) => new { a, Conts })
                                        .Where(a => a.a.a.a.a.ClsNames.ClassStatus == 1);

                // Count runs a separate query per row and gives the number of contents linked to
                // the class, not the number that matched the filters.
                primarylist = todos.Select(a => new ReaderContentModel
                {
                    ClassId = a.a.a.a.a.ClsNames.ClassId,
                    ClassName = a.a.a.a.a.ClsNames.ClassName,
                    ClassDesc = a.a.a.a.a.ClsNames.ClassDescription,
                    ClassType = a.a.a.a.a.ClsNames.ClassType,
                    PublishedDate = a.a.a.a.a.ClsNames.PublishedDate,
                    AuthorName = a.a.a.a.a.PubNames.FirstName + " " + a.a.a.a.a.PubNames.LastName,
                    Count = sqldbcontext.ClassContents.Count(cc => cc.ClassId == a.a.a.a.a.ClsNames.ClassId),
                    PublisherUserId = a.a.a.a.a.PubNames.UserId
                }).ToList();
                // Keeps one row per ClassId. Rows sharing a ClassId carry the same class and
                // publisher fields, so the choice of survivor does not change the values.
                primarylist = primarylist.GroupBy(u => u.ClassId).Select(grp => grp.OrderBy(u => u.ClassId).First()).ToList();
                 finallist = primarylist;
            }
            // When both flags are set this overwrites the content-level result, which the
            // intersection below brings back in.
            if (flg)//NB:Publisher Check
            {
                var result = Clss.Join(publisher,
                                       ClsNames => ClsNames.PublisherUserId,
                                       PubNames => PubNames.UserId,
                                       (ClsNames, PubNames) => new { ClsNames, PubNames })
                                        .Where(a => a.ClsNames.ClassStatus == 1);

                sublist = result.Select(a => new ReaderContentModel
                {
                    ClassId = a.ClsNames.ClassId,
                    ClassName = a.ClsNames.ClassName,
                    ClassDesc = a.ClsNames.ClassDescription,
                    ClassType = a.ClsNames.ClassType,
                    PublishedDate = a.ClsNames.PublishedDate,
                    AuthorName = a.PubNames.FirstName + " " + a.PubNames.LastName,
                    Count = sqldbcontext.ClassContents.Count(cc => cc.ClassId == a.ClsNames.ClassId),
                    PublisherUserId = a.PubNames.UserId
                }).ToList();
                finallist = sublist;
            }
            // The intersection runs only when the class-level pass found rows and a content-level
            // filter was given. For example, clstype "Public" with Catid "5" keeps active public
            // classes that also have content in category 5.
            if (sublist.Count() > 0)
            {
                if (!string.IsNullOrEmpty(IsQzt) || !string.IsNullOrEmpty(Catid))
                {
                    if (primarylist.Count > 0)
                    {
                        List<ReaderContentModel> CommonValues = new List<ReaderContentModel>();
                        foreach (var value in primarylist)
                        {
                            foreach (var value1 in sublist)
                            {
                                // Matches on ClassId only; an entry is added once for each sublist
                                // row with its id.
                                if (value.ClassId == value1.ClassId)
                                {
                                    CommonValues.Add(value);
                                }
                            }
                        }
                        finallist = CommonValues;
                    }
                    else
                    {
                        // A class-level filter combined with a content-level filter that matched
                        // nothing yields an empty result, not the class-level list.
                        finallist = new List<ReaderContentModel>();
                    }
                }
            }
            // Returns a new list holding whichever result was chosen.
            List<ReaderContentModel> Trainerlst = finallist.ToList();
            return Trainerlst;
        }
    }
}
