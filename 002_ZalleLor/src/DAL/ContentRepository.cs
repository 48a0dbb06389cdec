/*
 * Reads and changes content, page, attachment, category, class-link and quiz-report rows through
 * one Entity Framework context that the repository holds and shares across all its methods. The
 * insert, update and delete methods only stage changes in that context's change tracker, and those
 * changes reach the database when Save is called. DeleteCategories is the exception: it commits
 * its link removals itself. The overview methods join quiz reports, contents, classes,
 * subscriptions and users to build report rows, and GetOverviewClasses passes each matched class
 * to a private builder that runs further count and name queries. Disposing the repository disposes
 * the context, so the repository must not be used after that.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Web;
using ZalleLor.Repository;
using ZalleLor.Models;

namespace ZalleLor.DAL
{
    public partial class ContentRepository : IContentRepository
    {
        /// <summary>
        /// The context is supplied by the caller, but Dispose disposes it, so every method shares
        /// its change tracker and its pending changes.
        /// </summary>
        private SQLDBContext sqldbcontext;
        /// <summary>
        /// Set once Dispose(bool) has run, so a second call does not dispose the context again.
        /// </summary>
        private bool disposed = false;
        public ContentRepository(SQLDBContext sqldbcontext)
        {
            this.sqldbcontext = sqldbcontext;

        }

        #region Contents

        /// <summary>
        /// Matches on the exact title and the publisher. ToList runs the query at once, so the
        /// caller gets an in-memory list rather than a live query.
        /// </summary>
        public IEnumerable<Contents> GetContentList(string ContentTitle, int UserId)
        {
            return sqldbcontext.Contents.Where(c => c.ContentTitle == ContentTitle && c.PublisherUserId == UserId).ToList();
        }

        /// <summary>
        /// Returns a list even when filtering on the id; the list is empty when no content has that
        /// id.
        /// </summary>
        public IEnumerable<Contents> GetContentListById(int ContentId)
        {
            return sqldbcontext.Contents.Where(c => c.ContentId == ContentId).ToList();
        }
        public List<Contents> GetContentListbyUserId(int UserID)
        {


            // ToList materialises the rows here, so later changes to the context do not alter the
            // returned list.
            var ComprehensionList = sqldbcontext.Contents
                                       .Where(c => c.PublisherUserId == UserID)
                                       .ToList();

            return ComprehensionList;
        }

        /// <summary>
        /// Only the title is matched, with no publisher filter, so when several rows share a title,
        /// the id of whichever one the database returns first is used. An unknown title gives 0,
        /// the default for int.
        /// </summary>
        public int GetContentId(string ContentTitle)
        {


            var ComprehensionList = sqldbcontext.Contents
                                       .Where(c => c.ContentTitle == ContentTitle)
                                       .Select(c => c.ContentId)
                                       .FirstOrDefault();

            return ComprehensionList;
        }
        public IEnumerable<Contents> GetAllContentList()
        {
            // Loads the whole Contents table into memory.
            return sqldbcontext.Contents.ToList();
        }

        public IEnumerable<ContentPages> GetContentPages(int ContentId)
        {
            return sqldbcontext.ContentPages.Where(c => c.ContentId == ContentId).ToList();
        }
        public List<ContentCategories> GetContentCategory(int ContentId)
        {
            // Returns the link rows between this content and its categories, not the Categories
            // rows themselves.
            return sqldbcontext.ContentCategories.Where(c => c.ContentId == ContentId).ToList();
        }
        public string GetContentTitle(int ContentId)
        {
            // Projects only the title column; the result is null when no content has that id.
            return sqldbcontext.Contents.Where(c => c.ContentId == ContentId).Select(c => c.ContentTitle).FirstOrDefault();
        }



        public void InsertContent(Contents Content)
        {
            // Only marks the entity as Added; a database-generated key is filled in when Save runs
            // SaveChanges.
            sqldbcontext.Contents.Add(Content);

        }

        public void InsertContentPage(ContentPages ContentPage)
        {
            sqldbcontext.ContentPages.Add(ContentPage);

        }



        public void InsertContentPageAttach(ContentAttachments ContentPageAtt)
        {
            sqldbcontext.ContentAttachments.Add(ContentPageAtt);

        }

        public void UpdateContent(Contents Content)
        {


            // Marking the passed object as Modified makes SaveChanges write every mapped column
            // from it, so properties left unset on that object overwrite the stored values.
            sqldbcontext.Entry(Content).State = EntityState.Modified;

        }
        public void UpdateContentPage(ContentPages ContentPage)
        {


            sqldbcontext.Entry(ContentPage).State = EntityState.Modified;

        }

        /// <summary>
        /// PageId must exist: Find returns null for an unknown id, and Remove does not accept null.
        /// The page's attachments are not touched here.
        /// </summary>
        public void DeleteContPagebyId(int PageId)
        {
            ContentPages ContentPage = sqldbcontext.ContentPages.Find(PageId);

            sqldbcontext.ContentPages.Remove(ContentPage);

        }

        /// <summary>
        /// Stages removal of the content's dependent rows before the content itself: attachments,
        /// then pages, then category links, then class links, each loaded by id and marked Deleted.
        /// Nothing is written until Save. It returns false only when the content row is missing; in
        /// that case the dependent removals stay staged and are written by the next Save.
        /// </summary>
        public bool DeleteContent(int ContId)
        {

            // Ids are collected first and each row is then fetched with Find. Find serves rows
            // that are already tracked without a query and otherwise issues one query per id.
            var ContentAttachId = (from CA in sqldbcontext.ContentAttachments
                                   where CA.ContentId == ContId
                                   select CA.AttachmentId).ToList();

            if (ContentAttachId != null)
            {
                foreach (int ContAttachId in ContentAttachId)
                {
                    ContentAttachments ContentPageAtt = sqldbcontext.ContentAttachments.Find(ContAttachId);

                    sqldbcontext.ContentAttachments.Remove(ContentPageAtt);
                }

            }


            var ContentPageId = (from cp in sqldbcontext.ContentPages
                                 where cp.ContentId == ContId
                                 select cp.ContentPageId).ToList();

            if (ContentPageId != null)
            {
                foreach (int ContPageId in ContentPageId)
                {
                    ContentPages ContentPage = sqldbcontext.ContentPages.Find(ContPageId);

                    sqldbcontext.ContentPages.Remove(ContentPage);

                }

            }

            var ContCategoryId = (from c in sqldbcontext.ContentCategories
                                  where c.ContentId == ContId
                                  select c.ContCatId).ToList();

            if (ContCategoryId != null)
            {
                foreach (int CatgdId in ContCategoryId)
                {
                    var CatgId = CatgdId;
                    ContentCategories ContentCatg = sqldbcontext.ContentCategories.Find(CatgId);
                    sqldbcontext.ContentCategories.Remove(ContentCatg);
                }
            }

            var ClassContId = (from c in sqldbcontext.ClassContents
                               where c.ContentId == ContId
                               select c.ClassContentId).ToList();

            if (ClassContId != null)
            {
                foreach (int ClsCont in ClassContId)
                {
                    var CatgId = ClsCont;
                    ClassContents ClassCont = sqldbcontext.ClassContents.Find(CatgId);
                    sqldbcontext.ClassContents.Remove(ClassCont);
                }
            }

            // The content row is removed last, after its children are staged. A true result means
            // the delete is staged, not yet saved.
            Contents Content = sqldbcontext.Contents.Find(ContId);
            if (Content != null)
            {
                sqldbcontext.Contents.Remove(Content);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the id of one page of the content, whichever the database returns first since
        /// there is no ordering, or 0 when the content has no pages.
        /// </summary>
        public int GetContPageId(int ContId)
        {
            var ContPageId = (from c in sqldbcontext.ContentPages
                              where c.ContentId == ContId
                              select c.ContentPageId).FirstOrDefault();
            return (ContPageId);
        }

        public int GetContIdbyPageId(int PageId)
        {
            // ContentId is nullable on ContentPages; reading .Value is translated into the SQL
            // projection, and when no page matches, FirstOrDefault yields 0.
            var ContentId = (from c in sqldbcontext.ContentPages
                             where c.ContentPageId == PageId
                             select c.ContentId.Value).FirstOrDefault();
            return (int)ContentId;
        }

        public void Save()
        {


            // Commits, in one SaveChanges call, everything staged by the insert, update and delete
            // methods since the last save.
            sqldbcontext.SaveChanges();
        }

        #endregion

        #region Categories
        public IEnumerable<Categories> GetCategories(int UserId)
        {
            // Unlike most methods here, the query is returned unexecuted. It runs only when
            // enumerated, so the context must still be undisposed at that point.
            return sqldbcontext.Categories.Where(c => c.PublisherUserId == UserId);
        }

        public void InsertCategories(Categories Categories)
        {
            sqldbcontext.Categories.Add(Categories);

        }

        /// <summary>
        /// The link rows are removed and saved immediately, while the category itself is only
        /// staged, so the caller must still call Save. Example: for category 7 linked to contents 3
        /// and 9, both link rows are deleted by this call's SaveChanges, and category 7 remains
        /// until Save. An unknown category id leaves the category table untouched.
        /// </summary>
        public void DeleteCategories(int CategoryId)
        {

            var ContCategoryId = (from c in sqldbcontext.ContentCategories
                                  where c.CategoryId == CategoryId
                                  select c.ContCatId).ToList();
            // The count check skips SaveChanges when no content uses the category.
            if (ContCategoryId.Count > 0)
            {


                foreach (int CatgdId in ContCategoryId)
                {
                    var CatgId = CatgdId;
                    ContentCategories ContentCatg = sqldbcontext.ContentCategories.Find(CatgId);
                    sqldbcontext.ContentCategories.Remove(ContentCatg);
                }
                sqldbcontext.SaveChanges();
            }
            Categories Catg = sqldbcontext.Categories.Find(CategoryId);

            if (Catg != null)
            {

                sqldbcontext.Categories.Remove(Catg);


            }
        }

        public void UpdateCategories(Categories Catg)
        {


            sqldbcontext.Entry(Catg).State = EntityState.Modified;
        }

        #endregion



        #region ContentCategory

        public void InsertContCategories(ContentCategories ContCategories)
        {
            sqldbcontext.ContentCategories.Add(ContCategories);

        }

        /// <summary>
        /// Stages removal of every category link of the content; nothing is written until Save, and
        /// a content with no links leaves the context unchanged.
        /// </summary>
        public void DeleteContCategories(int ContentId)
        {
            var ContCategoryId = (from c in sqldbcontext.ContentCategories
                                  where c.ContentId == ContentId
                                  select c.ContCatId).ToList();
            foreach (var CatgdId in ContCategoryId)
            {
                var CatgId = CatgdId;
                ContentCategories ContentCatg = sqldbcontext.ContentCategories.Find(CatgId);
                sqldbcontext.ContentCategories.Remove(ContentCatg);
            }

        }

        #region Content Pages

        /// <summary>
        /// Stages removal of all pages of the content but not of their attachments; Save writes the
        /// change.
        /// </summary>
        public void DeleteContPages(int ContentId)
        {
            var ContPageId = (from c in sqldbcontext.ContentPages
                              where c.ContentId == ContentId
                              select c.ContentPageId).ToList();
            foreach (var pageId in ContPageId)
            {
                var CatgId = pageId;
                ContentPages ContentPage = sqldbcontext.ContentPages.Find(CatgId);
                sqldbcontext.ContentPages.Remove(ContentPage);
            }

        }
        #endregion

        /// <summary>
        /// One query fetches the content's category ids, then one query per id fetches that
        /// category's name. The list therefore follows the order of the link rows and holds null
        /// for a link whose category row has no match.
        /// </summary>
        public List<string> GetCategoryName(int ContId)
        {
            var CatgIdList = sqldbcontext.ContentCategories
                                      .Where(c => c.ContentId == ContId)
                                      .Select(c => c.CategoryId.Value)
                                      .ToList();

            List<string> CatList = new List<string>();



            foreach (var CatgIdLists in CatgIdList)
            {

                var CatId = sqldbcontext.Categories
                                       .Where(c => c.CategoryId == CatgIdLists)
                                       .Select(c => c.CategoryName)
                                       .FirstOrDefault();
                CatList.Add(CatId);
            }
            return CatList;

        }
        public Categories GetCategorybyId(int CatgId)
        {
            // Returns the first matching category or null.
            var Catg = sqldbcontext.Categories
                                      .Where(c => c.CategoryId == CatgId)
                                      .FirstOrDefault();
            return Catg;
        }

        public int GetCategoryId(string  CatgName, int UserId)
        {


            // Names are matched per publisher; the result is 0 when that publisher has no category
            // with that name.
            var CategoryId = sqldbcontext.Categories
                                       .Where(c => c.CategoryName == CatgName && c.PublisherUserId == UserId)
                                       .Select(c => c.CategoryId)
                                       .FirstOrDefault();

            return CategoryId;
        }

        public List<int> GetCategoryContentId(int CatgId)
        {
            // Lists the ids of every content linked to the category, one entry per link row.
            var ContId = sqldbcontext.ContentCategories
                                       .Where(c => c.CategoryId == CatgId)
                                       .Select(c => c.ContentId.Value)
                                       .ToList();
            return ContId;
        }
        #endregion

      

        #region Overview

        public List<OverViewContentStudent> GetStudentsbyContentId(int ContentId)
        {


            // Inner join of the content to every quiz report with the same QuizId, so a content
            // without matching reports yields an empty list. Each report gives one row: a student
            // who took the quiz twice appears twice, with the two AttendedOrder values as Attempt.
            var StudentsList = (from contents in sqldbcontext.Contents
                                join QuizRpt in sqldbcontext.QuizReports
                                on contents.QuizId equals QuizRpt.QuizId
                                where contents.ContentId == ContentId
                                select new
                                {
                                    contents,
                                    QuizRpt
                                });

            // The Users lookup sits inside the projection, so it becomes part of the same
            // translated query rather than a separate round trip per row. StudentForm is null when
            // no user matches the candidate id.
            var Students = StudentsList.Select(p => new OverViewContentStudent()
                    {
                        ContentId = ContentId,
                        StudentForm = sqldbcontext.Users.Where(users => users.UserId == p.QuizRpt.CandidateUserId.Value).FirstOrDefault(),
                        ExamAttendedOn = p.QuizRpt.QuizStartTime,
                        QuizEndTime = p.QuizRpt.QuizEndTime,
                        QuizReportId = p.QuizRpt.QuizReportId,
                        Attempt = p.QuizRpt.AttendedOrder.Value,
                        PercentageScored = p.QuizRpt.PassedScore.Value,
                        Result = p.QuizRpt.QuizResult
                    }).ToList();
                       
            return Students;
        }

        public List<OverViewClasses> GetOverviewClasses(int PublisherId, string FromDate, string ToDate)
        {
            var Classlist = new List<Classes>();
            // Dates arrive as strings, and Convert.ToDateTime parses them with the current
            // culture, throwing FormatException on text it cannot parse. An empty string becomes
            // DateTime.MinValue, but each branch below only filters on the dates that were
            // supplied.
            var FromDt = string.IsNullOrEmpty(FromDate) ? DateTime.MinValue : Convert.ToDateTime(FromDate);
            var ToDt = string.IsNullOrEmpty(ToDate) ? DateTime.MinValue : Convert.ToDateTime(ToDate);
            // Four branches cover which dates are present. A class matches a bound either by
            // comparing times or by falling on the same calendar day, so a bound parsed as
            // midnight still includes classes created later that day.
            if (string.IsNullOrEmpty(FromDate) && string.IsNullOrEmpty(ToDate))
            {
                // With neither date given, every class of the publisher is returned.
                Classlist = sqldbcontext.Classes.Where(classes => classes.PublisherUserId == PublisherId).ToList();
            }
            else if (!string.IsNullOrEmpty(FromDate) && !string.IsNullOrEmpty(ToDate))
            {
                // With both dates on the same day, only classes created on that day match,
                // whatever their time of creation.
                Classlist = sqldbcontext.Classes.Where(classes => classes.PublisherUserId == PublisherId &&
                                                    (classes.CreatedDate.Value > FromDt || (classes.CreatedDate.Value.Year == FromDt.Year && classes.CreatedDate.Value.Month == FromDt.Month && classes.CreatedDate.Value.Day == FromDt.Day)) &&
                                                    (classes.CreatedDate.Value < ToDt || (classes.CreatedDate.Value.Year == ToDt.Year && classes.CreatedDate.Value.Month == ToDt.Month && classes.CreatedDate.Value.Day == ToDt.Day))).ToList();
            }
            else if (string.IsNullOrEmpty(FromDate) && !string.IsNullOrEmpty(ToDate))
            {
                // With only ToDate given, only classes created on that single calendar day are
                // returned, not every class created before it.
                Classlist = sqldbcontext.Classes.Where(classes => classes.PublisherUserId == PublisherId &&
                                                 (classes.CreatedDate.Value.Year == ToDt.Year && classes.CreatedDate.Value.Month == ToDt.Month && classes.CreatedDate.Value.Day == ToDt.Day)).ToList();
            }
            else if (!string.IsNullOrEmpty(FromDate) && string.IsNullOrEmpty(ToDate))
            {
                // With only FromDate given, the classes created on or after that day are returned.
                Classlist = sqldbcontext.Classes.Where(classes => classes.PublisherUserId == PublisherId &&
                                                 (classes.CreatedDate.Value > FromDt || (classes.CreatedDate.Value.Year == FromDt.Year && classes.CreatedDate.Value.Month == FromDt.Month && classes.CreatedDate.Value.Day == FromDt.Day))).ToList();
            }
            // Each class is built by a helper that runs its own queries, so the number of database
            // calls grows with the number of classes returned.
            var OverviewClasses = Classlist.Select(buildOverviewClassFromDBClass).ToList();
            return OverviewClasses;
        }

        public List<StudentContent> GetContentsbyStudentId(int StudentId, int publisherUserId)
        {


            // Joins the student's quiz reports to this publisher's contents through QuizId, giving
            // one row per attempt.
            var ContentsList = (from QuizRpt in sqldbcontext.QuizReports
                                join Content in sqldbcontext.Contents
                                on QuizRpt.QuizId equals Content.QuizId
                                where QuizRpt.CandidateUserId == StudentId && Content.PublisherUserId == publisherUserId
                                select new
                                {
                                    QuizRpt,
                                    Content
                                });

            // ClassNames is a subquery within the projection that joins ClassContents to Classes,
            // so it lists the name of every class the content is assigned to, in one entry per
            // link row.
            var Contents = ContentsList.Select(p => new StudentContent()
                    {
                        StudentId = StudentId,
                        ContentId = p.Content.ContentId,
                        ContentName = p.Content.ContentTitle,
                        ClassNames = sqldbcontext.ClassContents.Join(sqldbcontext.Classes, ClassCont => ClassCont.ClassId, Class => Class.ClassId, (ClassCont, Class) => new { ClassCont, Class }).Where(ClassPair => ClassPair.ClassCont.ContentId == p.Content.ContentId).Select(ClassPair => ClassPair.Class.ClassName),
                        ExamAttendedOn = p.QuizRpt.QuizStartTime,
                        QuizEndTime = p.QuizRpt.QuizEndTime,
                        QuizReportId = p.QuizRpt.QuizReportId,
                        Attempt = p.QuizRpt.AttendedOrder.Value,
                        Scored = p.QuizRpt.PassedScore.Value,
                        Result = p.QuizRpt.QuizResult
                    }).ToList();

            return Contents;
        }


        public Users StudentbyQuizRptId(int QuizReportId)
        {
            // Makes two queries: first the report's candidate id, then that user. An unknown
            // report id gives 0 here, and the user lookup then returns null unless a user has id
            // 0.
            var StudentId = sqldbcontext.QuizReports
                            .Where(Report => Report.QuizReportId == QuizReportId)
                            .Select(Report => Report.CandidateUserId.Value).FirstOrDefault();
            var StudentsList = sqldbcontext.Users
                           .Where(User => User.UserId == StudentId).FirstOrDefault();

            return StudentsList;
        }

        public Classes GetClassbyId(int ClassId)
        {
            // Returns the class or null when the id is unknown.
            var class1 = sqldbcontext.Classes.Where(cls => cls.ClassId == ClassId).FirstOrDefault();
            return class1;
        }

        public Contents ContentbyQuizRptId(int QuizReportId)
        {
            // Several contents can share a quiz; only the first match is returned, with no
            // ordering, or null when nothing matches.
            var StatsList = (from Report in sqldbcontext.QuizReports
                             where Report.QuizReportId == QuizReportId
                             join Cont in sqldbcontext.Contents
                             on Report.QuizId equals Cont.QuizId
                             select Cont).FirstOrDefault();
            return StatsList;
        }

        public List<Contents> ContentbyQuizId (int QuizId)
        {
            // Unlike ContentbyQuizRptId, this returns every content that uses the quiz.
            var Conts = sqldbcontext.Contents
                  .Where(Cont => Cont.QuizId == QuizId
                      ).ToList();
            return Conts;
        }

        public List<Classes> GetAvailableClasses(int PublisherUserId)
        {
            // Only the publisher's classes whose ClassStatus equals 1 are listed.
            var list = sqldbcontext.Classes
                            .Where(Clss => Clss.PublisherUserId == PublisherUserId
                                && Clss.ClassStatus == 1).ToList();
            return list;
        }

        public List<Classes> GetAssignedClasses(int ContentId)
        {
            // Follows the ClassContents links to the class rows, so a class linked twice to the
            // same content appears twice.
            var list = (from ClsCont in sqldbcontext.ClassContents
                        where ClsCont.ContentId == ContentId
                        join Clss in sqldbcontext.Classes
                        on ClsCont.ClassId equals Clss.ClassId
                        select
                            Clss).ToList();
            return list;
        }

        public void InsertClassCont(ClassContents ClsCont)
        {
            // Only stages the link; Save writes it.
            sqldbcontext.ClassContents.Add(ClsCont);
        }

        public void DeleteClassCont(int ContentId)
        {
            // Stages removal of all class links of the content, leaving the classes themselves in
            // place; Save must follow.
            var CatClassIds = (from c in sqldbcontext.ClassContents
                               where c.ContentId == ContentId
                               select c.ClassContentId).ToList();
            foreach (var CatgdId in CatClassIds)
            {
                var CatgId = CatgdId;
                var CatgClass = sqldbcontext.ClassContents.Find(CatgId);
                sqldbcontext.ClassContents.Remove(CatgClass);
            }


        }
        #endregion

        // Builds the overview entry for a class, with its content and active student counts
        private OverViewClasses buildOverviewClassFromDBClass(Classes classes)
        {

            // CategoryName joins, with a comma and a space, the distinct names of the categories
            // of all contents assigned to the class. NoOfContents counts the class's content
            // links, and NoOfStudents counts only subscriptions whose status is 1. Each value is a
            // separate query run while this object is built.
            var OverviewClasses = new OverViewClasses()
            {
                ClasId = classes.ClassId,
                ClassName = classes.ClassName,
                CategoryName = string.Join(", ", (from cc in sqldbcontext.ClassContents
                                                  join ct in sqldbcontext.ContentCategories on cc.ContentId equals ct.ContentId
                                                  join cat in sqldbcontext.Categories on ct.CategoryId equals cat.CategoryId
                                                  where cc.ClassId == classes.ClassId
                                                  select cat.CategoryName).Distinct().ToList()),
                ClassDescription = classes.ClassDescription,
                ClassType = classes.ClassType,
                ClassStatus = classes.ClassStatus,
                PublishedDate = classes.PublishedDate,
                NoOfContents = sqldbcontext.ClassContents.Where(contents => contents.ClassId == classes.ClassId).Select(contents => contents.ClassContentId).Count(),
                NoOfStudents = sqldbcontext.ClassSubscriptions.Where(students => students.ClassId == classes.ClassId && students.SubscriptionStatus == 1).Select(students => students.SubscriptionId).Count()
            };
            return OverviewClasses;
        }

        


        #region IDisposable Members

        /// <summary>
        /// The context is disposed only when disposing is true, and the disposed flag makes later
        /// calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    sqldbcontext.Dispose();
                }
            }
            this.disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime that finalisation is no longer needed once resources are released.
            GC.SuppressFinalize(this);
        }
        #endregion


        #region Descriptions

        public string GetCategoryDescription(int catId)
        {
           // Projects only the description column; null when no category has the id.
           var Cat_desc= sqldbcontext.Categories.Where(c => c.CategoryId == catId).Select(c => c.CategoryDescription).FirstOrDefault();

           return Cat_desc;
        }
        public string GetContentDescriptionbyId(int ContId)
        { 
            // Projects only the description column; null when no content has the id.
            var Cont_Description = sqldbcontext.Contents.Where(c => c.ContentId == ContId).Select(c => c.ContentDescription).FirstOrDefault();

            return Cont_Description;

        }


        public string GetUsername(int UserId)
        {
            // The full name is concatenated inside the query as first name, a space, then last
            // name; the result is null when no user has the id.
            var FullName = sqldbcontext.Users
                                .Where(c => c.UserId == UserId)
                                .Select(c => c.FirstName + " " + c.LastName).FirstOrDefault();

            return FullName;
        }

        public string PageDesc(int PageId)
        {
            // Returns the page's description, or null for an unknown page id.
            var PageDesc = sqldbcontext.ContentPages
                                .Where(c => c.ContentPageId == PageId)
                                .Select(c => c.PageDescription).FirstOrDefault();

            return PageDesc;
        }

        public List<string> GetContentImageUrl(int ContentId)
        {
            // Returns the FolderFileName stored for each attachment of the content, in one entry
            // per attachment; the list is empty when there are none.
            var img = sqldbcontext.ContentAttachments
                                       .Where(c => c.ContentId == ContentId)
                                       .Select(c => c.FolderFileName)
                                       .ToList();

            return img;
        }
        #endregion
    }
}
