/*
 * Reads reader-facing catalogue data through the shared sqldbcontext: the publisher of one content
 * item, every category, and active classes that match a search text. Both class searches build the
 * same LINQ-to-Entities query, which joins Classes to Users on the publisher id, keeps only rows
 * with ClassStatus equal to 1 and projects each row into a ReaderContentModel carrying a
 * subscription count. GetClassbyPublisher adds one filter that drops classes published by a given
 * user. Each list method calls ToList, so its query runs before the method returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using ZalleLor.Models;

namespace ZalleLor.DAL
{
    public partial class ReaderRepository: ZalleLor.Repository.IReaderRepository
    {
        public int? GetPublisherId(int ContId)//(returns publisherUserId from contId (ContentId in Contents table))
        {
            // Projecting to the single column before FirstOrDefault fetches just that value
            // instead of the whole Contents row; when no row has ContId, the result is the default
            // of the projected column type.
            var PublisherUserId =
                sqldbcontext.Contents.Where(c => c.ContentId == ContId)
                .Select(c => c.PublisherUserId)
                .FirstOrDefault();
            return PublisherUserId;

        }


        public List<Categories> Getallcategories()
        {
            // The query is deferred until ToList, which loads every category with no filter or
            // ordering, so the order is whatever the database returns.
            IEnumerable<Categories> allcategory = from c in sqldbcontext.Categories select c;
            return allcategory.ToList();
        }



        public IEnumerable<ZalleLor.Models.ReaderContentModel> GetClasses(string searchtext)//reader
        {
            // A row matches if the search text occurs in the first name, the last name, first and
            // last name joined with no space, or the class name. For example, "AnnLee" matches a
            // user named Ann Lee only through the joined form, while "Ann Lee" matches none of the
            // name tests.
            IQueryable<ZalleLor.Models.ReaderContentModel> classname = from c in sqldbcontext.Classes
                                                                              join user in sqldbcontext.Users
                                                                              on c.PublisherUserId equals user.UserId
                                                                              where 
                                                                              (user.FirstName.Contains(searchtext) || user.LastName.Contains(searchtext) || (user.FirstName + user.LastName).Contains(searchtext) || c.ClassName.Contains(searchtext))
                                                                              && c.ClassStatus == 1

                                                                              select new ZalleLor.Models.ReaderContentModel()
                                                                              {
                                                                                  // Count is a correlated subquery over
                                                                                  // ClassSubscriptions for this ClassId, so a class
                                                                                  // with no subscriptions gets 0 rather than being
                                                                                  // dropped from the results.
                                                                                  ClassId = c.ClassId,
                                                                                  ClassName = c.ClassName,
                                                                                  ClassDesc = c.ClassDescription,
                                                                                  ClassType = c.ClassType,
                                                                                  PublishedDate=c.PublishedDate,
                                                                                  PublisherUserId = c.PublisherUserId,
                                                                                  Count = (from s in sqldbcontext.ClassSubscriptions
                                                                                           where s.ClassId == c.ClassId
                                                                                           select s).Count()

                                                                              };
            // Materializing here runs the query while the context is still available, so callers
            // get a plain list and not a deferred query.
            return classname.ToList();
        }
        public IEnumerable<ZalleLor.Models.ReaderContentModel> GetClassbyPublisher(string searchtext,int UserId)//reader
        {
            // Same search and projection as GetClasses, plus a filter on the joined user that
            // leaves out every class whose publisher is UserId, so that user's own classes never
            // appear.
            IQueryable<ZalleLor.Models.ReaderContentModel> classname = from c in sqldbcontext.Classes
                                                                              join user in sqldbcontext.Users
                                                                              on c.PublisherUserId equals user.UserId
                                                                              where (user.FirstName.Contains(searchtext) || user.LastName.Contains(searchtext) || (user.FirstName + user.LastName).Contains(searchtext) || c.ClassName.Contains(searchtext)) 
                                                                        && c.ClassStatus == 1
                                                                        && user.UserId != UserId
                                                                              select new ZalleLor.Models.ReaderContentModel()
                                                                              {
                                                                                  ClassId = c.ClassId,
                                                                                  ClassName = c.ClassName,
                                                                                  ClassDesc = c.ClassDescription,
                                                                                  ClassType = c.ClassType,
                                                                                  PublishedDate = c.PublishedDate,
                                                                                  PublisherUserId = c.PublisherUserId,
                                                                                  Count = (from s in sqldbcontext.ClassSubscriptions
                                                                                           where  s.ClassId == c.ClassId
                                                                                           select s).Count()
                                                                              };
            // ToList runs the query here; an empty list is returned when nothing matches.
            return classname.ToList();
        }
    }


}
