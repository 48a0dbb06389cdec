/*
 * Reads and writes reader-side data through one Entity Framework context: class subscriptions,
 * users, and active classes listed by publisher. The context comes in through the constructor and
 * is shared by every method. InsertSubscriber and UpdatSuebscriber only stage changes, which reach
 * the database when Save is called. SaveClassChanges saves by itself. Dispose releases the
 * context, so the repository cannot be used after it.
 */
using ZalleLor.Models;
using ZalleLor.Repository;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Web;

namespace ZalleLor.DAL
{
    public partial class ReaderRepository : IReaderRepository
    {
        /// <summary>
        /// The repository owns this context: Dispose disposes it, so callers should not keep using
        /// it afterwards.
        /// </summary>
        public SQLDBContext sqldbcontext;

        public ReaderRepository(SQLDBContext sqldbcontext)
        {
            this.sqldbcontext = sqldbcontext;
        }
        public IEnumerable<ClassSubscription> GetSubscribers()
        {
            return sqldbcontext.ClassSubscriptions.ToList();
        }

        /// <summary>
        /// Only stages the add; nothing is written until Save runs.
        /// </summary>
        public void InsertSubscriber(ClassSubscription Subscribe)
        {
            sqldbcontext.ClassSubscriptions.Add(Subscribe);
        }

        /// <summary>
        /// Marks the whole entity as modified, so every mapped column is written on the next Save,
        /// not just the changed ones.
        /// </summary>
        public void UpdatSuebscriber(ClassSubscription Subscribe)
        {
            sqldbcontext.Entry(Subscribe).State = EntityState.Modified;
        }
        public void Save()
        {
            sqldbcontext.SaveChanges();
        }

        public List<Users> GetUsersOfReaders()
        {
            List<Users> users1 = sqldbcontext.Users.Where(u => u.UserTypeId == 2).ToList();
            return users1;
        }

        public List<Users> GetAllPublisher()
        {
            // Collects each publisher of an active class once, then runs one user query per id.
            // For example, active classes published by 5, 5 and 7 give ids [5, 7], two queries,
            // and at most two users. Rows with a null PublisherUserId are filtered out first, so
            // the .Value call in the projection has a value.
            var classlist = sqldbcontext.Classes.Where(c => c.PublisherUserId != null && c.ClassStatus==(int)UserStatusEnum.Active).Select(c => c.PublisherUserId.Value).Distinct().ToList();
            List<Users> PublisherList = new List<Users>();
            foreach (var PublisherUserId in classlist)
            {
                var userdetail = sqldbcontext.Users.Where(u => u.UserId == PublisherUserId);
                PublisherList.AddRange(userdetail);
            }
            return PublisherList;

        }
        public List<Users> GetAllPublisherForReader(int currentUserid)
        {
            // Same as GetAllPublisher, but also drops the current user's own classes, so a reader
            // who also publishes is not listed.
            var classlist = sqldbcontext.Classes.Where(c => c.PublisherUserId != null && c.ClassStatus==(int)UserStatusEnum.Active && c.PublisherUserId != currentUserid).Select(c => c.PublisherUserId.Value).Distinct().ToList();
            List<Users> PublisherList = new List<Users>();
            foreach (var PublisherUserId in classlist)
            {
                var userdetail = sqldbcontext.Users.Where(u => u.UserId == PublisherUserId);
                PublisherList.AddRange(userdetail);
            }
            return PublisherList;

        }
        public IEnumerable<ReaderContentModel> GetAllClass(int PublisherUserid)
        {
          
            // The subscription Count sits inside the projection, so it becomes a subquery of the
            // same SQL statement rather than a separate query per class.
            var publisherList = sqldbcontext.Classes.Where(c => c.PublisherUserId == PublisherUserid && c.ClassStatus==(int)UserStatusEnum.Active)
                .Select(c => new ReaderContentModel()
                        {
                            ClassId = c.ClassId,
                            ClassName = c.ClassName,
                            ClassDesc = c.ClassDescription,
                            ClassType = c.ClassType.Value,
                            PublishedDate = c.PublishedDate,
                            PublisherUserId = c.PublisherUserId.Value,
                            Count=sqldbcontext.ClassSubscriptions.Where(s=>s.ClassId==c.ClassId).Count()
                        });
                         
            return publisherList.ToList();
        }
       

        public int GetClassSubcriptionCount(int classid)
        {
            var count = sqldbcontext.ClassSubscriptions.Where(s => s.ClassId == classid).Count();
            return count;
        }

        public string GetPublisherName(int PublisherUserid)
        {
            // First and last name are joined with a single space. The result is null when no user
            // has this id.
            var publisherName = sqldbcontext.Users.Where(u => u.UserId == PublisherUserid).Select(u => u.FirstName + " " + u.LastName).FirstOrDefault();
            return publisherName;
        }
        public Users GetUserDetails(int id)
        {

            var userlist = sqldbcontext.Users.Where(u => u.UserId == id).FirstOrDefault();

            return userlist;

        }

        public IEnumerable<ClassSubscription> GetClassSubscription(int ReaderUserId)
        {
            // ToList runs the query at once, so the result no longer depends on the context.
            IEnumerable<ClassSubscription> list = sqldbcontext.ClassSubscriptions.Where(cs => cs.RequestedUserId == ReaderUserId).ToList();
            return list;
        }

        public int SaveClassChanges(ClassSubscription classObj)
        {
            // Adds and saves only when this reader has no subscription to this class yet. On a
            // duplicate nothing is saved, and the id already on classObj is returned unchanged,
            // for example 0 if it was never set.
            if (sqldbcontext.ClassSubscriptions.Where(item => item.RequestedUserId == classObj.RequestedUserId && item.ClassId == classObj.ClassId).Count() == 0)
            {
                sqldbcontext.ClassSubscriptions.Add(classObj);
                sqldbcontext.SaveChanges();
            }
            return classObj.SubscriptionId;
        }

        private bool disposed = false;
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated calls harmless. The context is disposed only when disposing
            // is true.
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
            GC.SuppressFinalize(this);
        }

        public IEnumerable<Users> MyAccount(int id)
        {
            // Returns a query that has not run yet. It executes against the context when
            // enumerated, so it must be read before Dispose.
            return sqldbcontext.Users.Where(c => c.UserId == id);
        }
        public string GetPassword(int userid)
        {
            // Returns the stored Password column as is, or null when no user matches.
            var password = sqldbcontext.Users.Where(c => c.UserId == userid).Select(c => c.Password).FirstOrDefault();
            return password;
        }
    }
}
