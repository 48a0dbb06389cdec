/*
 * Reads and writes classes, the contents linked to them and their student subscriptions, all
 * through the one SQLDBContext given to the constructor. Lookups either return an empty result or,
 * in GetUserIdByMail and CheckValidUser, a 0 or false when nothing matches. SaveClass inserts or
 * updates a class inside a TransactionScope and rebuilds its ClassContents and ClassSubscriptions
 * link rows. DeleteClass removes those link rows before the class row itself. GetAccessDetails
 * both reads and writes, because it raises a class's attempt counter on each successful
 * access-code match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Transactions;
using ZalleLor.Models;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Data.Common;
using System.Data.SqlClient;
using ZalleLor.Repository;
using System.Data;

namespace ZalleLor.DAL
{
    public class ClassRepository : IClassRepository, IDisposable
    {
        /// <summary>
        /// The context is shared by every method and is disposed by Dispose, so the repository owns
        /// it once constructed.
        /// </summary>
        public SQLDBContext sqldbcontext;

        //Constructor 
        public ClassRepository(SQLDBContext _sqldbcontext)
        {
            sqldbcontext = _sqldbcontext;
        }

        //To get the data of MyClass
        public Classes GetMyClass(int classId)
        {
            // A missing class yields a blank Classes whose ClassId is 0, the same value SaveClass
            // treats as a new class.
            var my_class = sqldbcontext.Classes.Where(x => x.ClassId == classId).FirstOrDefault();          

            if (my_class != null)
                return my_class;
            else
                return new Classes();
        }

        public List<Contents> GetMyContents(int userId)
        {
            var contents = sqldbcontext.Contents.Where(c => c.PublisherUserId == userId).ToList();

            if (contents != null)
                return contents;
            else
                return new List<Contents>();
        }

        /// <summary>
        /// Get the contents of the given Input Class ID
        /// </summary>
        /// <param name="classId"></param>
        /// <returns></returns>
        public List<Contents> GetAssignedContents(int classId)
        {
            // Contents are reached through ClassContents link rows, so a content linked twice to
            // the same class appears twice in the result.
            var selected_contents = (from cc in sqldbcontext.ClassContents
                                     join c in sqldbcontext.Contents on cc.ContentId equals c.ContentId
                                     where cc.ClassId == classId 
                                     select c).ToList();
               
            if (selected_contents.Count > 0)
                return selected_contents;
            else
                return new List<Contents>();
        }

        public List<Users> GetMyStudents(int userId)
        {
            // Users are found as the ChildUserId side of RefUsers rows where the given user is the
            // parent and RoleId equals 3.
            var students = (from ru in sqldbcontext.RefUsers
                            join u in sqldbcontext.Users on ru.ChildUserId equals u.UserId
                            where ru.ParentUserId == userId && ru.RoleId == 3
                            select u).ToList();

            if (students != null)
                return students;
            else
                return new List<Users>();           
        }

        public List<Users> GetAssignedStudents(int classId)
        {
            // Only subscriptions with no RequestedDate count as assigned students; SaveClass and
            // the NoOfStudents count in GetAllClassList use the same filter.
            var students = (from cs in sqldbcontext.ClassSubscriptions
                            join u in sqldbcontext.Users on cs.RequestedUserId equals u.UserId
                            where cs.ClassId == classId && cs.RequestedDate == null
                            select u).ToList();

            if (students != null)
                return students;
            else
                return new List<Users>();

        }

        /// <summary>
        /// To Get the student's UserId using Email id
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public int? GetUserIdByMail(string email)
        {
            // Because the query projects to a non-nullable int before FirstOrDefault, an unknown
            // email returns 0 rather than null; with several matching users the first row's id is
            // returned.
            return sqldbcontext.Users.Where(user => user.Email == email)
                .Select(user => user.UserId).FirstOrDefault();
        }

        //To get the contents which belongs to the preview Content Id list
        public List<Contents> GetContentList(List<int> previewContentIdList)
        {
            List<Contents> contents = new List<Contents>();
            // Each id runs its own query, and results are added in input order, so [5, 2, 5]
            // yields the contents for 5, 2 and 5 again.
            foreach (int item in previewContentIdList)
            {
                Contents selected_contents = sqldbcontext.Contents.Where(x => x.ContentId == item)
                     .Select(content => content).FirstOrDefault();

                // An id with no matching row adds a null entry at its position instead of being
                // skipped.
                contents.Add(selected_contents);
            }

            return contents;
        }

        /// <summary>
        /// To Save the Built class contents
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public int SaveClass(BuildClassModel model)
        {
            // SaveChanges calls inside this scope take part in one transaction, which is committed
            // only by Complete; leaving the scope early, for example by an exception, rolls back
            // every insert and delete made here.
            using (TransactionScope _transaction = new TransactionScope())
            {
                //If Input ClassId is zero, Add new class into the DB
                if (model.ClassModel.ClassId == 0)
                {
                    // SaveChanges runs before the link rows are added so that ClassModel.ClassId
                    // holds the key assigned on insert instead of 0.
                    model.ClassModel = sqldbcontext.Classes.Add(model.ClassModel);
                    sqldbcontext.SaveChanges();

                    // Each content becomes a ClassContents row pointing at the new class id.
                    foreach (Contents item in model.Assigned_ContentList)
                    {
                        sqldbcontext.ClassContents.Add(new ClassContents
                        {
                            ClassId = model.ClassModel.ClassId,
                            ContentId = item.ContentId
                        });
                        sqldbcontext.SaveChanges();
                    }
                                       

                    // Students added here are stored as Accepted with the current time and no
                    // RequestedDate, which is what GetAssignedStudents later filters on.
                    foreach (Users item in model.Assigned_StudentList)
                    {
                        sqldbcontext.ClassSubscriptions.Add(new ClassSubscription
                        {
                            ClassId = model.ClassModel.ClassId,
                            RequestedUserId = item.UserId,
                            SubscriptionStatus = (int)ClassSubscriptionStatus.Accepted,
                            SubscriptionDate = DateTime.Now                            
                        });
                        sqldbcontext.SaveChanges();
                    }

                    // Complete must come before the return, or disposing the scope would undo the
                    // new class and its links.
                    _transaction.Complete();
                    return model.ClassModel.ClassId;
                }
                else
                {
                    //else update the class value
                    var my_class = sqldbcontext.Classes.Where(x => x.ClassId == model.ClassModel.ClassId).FirstOrDefault();
                    if (my_class != null)
                    {                        
                        // Descriptive, status and publish fields are always copied from the model
                        // onto the tracked row.
                        my_class.ClassDescription = model.ClassModel.ClassDescription;
                        my_class.ClassName = model.ClassModel.ClassName;
                        my_class.ClassStatus = model.ClassModel.ClassStatus;
                        my_class.ClassType = model.ClassModel.ClassType;                        
                        my_class.IsProfitable = model.ClassModel.IsProfitable;
                        my_class.ModifiedDate = model.ClassModel.ModifiedDate;
                        my_class.ModifiedUserId = model.ClassModel.ModifiedUserId;
                        my_class.ProfitAmount = model.ClassModel.ProfitAmount;
                        my_class.PublishedDate = model.ClassModel.PublishedDate;
                        my_class.PublishedUserId = model.ClassModel.PublishedUserId;                        

                        // Access-code fields and the assigned user and attempt counter are
                        // overwritten only when IsRequestMailEnabled is set; otherwise the stored
                        // values stay as they were.
                        if (model.IsRequestMailEnabled)
                        {
                            my_class.AccessCode = model.ClassModel.AccessCode;
                            my_class.AccessCodePwd = model.ClassModel.AccessCodePwd;
                            my_class.AssignedUserAttempts = model.ClassModel.AssignedUserAttempts;
                            my_class.AssignedUserId = model.ClassModel.AssignedUserId;
                            my_class.AssignedUserRequestDate = model.ClassModel.AssignedUserRequestDate;
                        }
                    }
                    // Marking the entity Modified makes SaveChanges write every column of the row,
                    // not only the ones changed above.
                    sqldbcontext.Entry(my_class).State = EntityState.Modified;
                    sqldbcontext.SaveChanges();

                    // The content links are replaced rather than merged: all existing rows for the
                    // class are deleted, then one row per entry in Assigned_ContentList is
                    // inserted.
                    var _ccList = sqldbcontext.ClassContents.Where(item => item.ClassId == model.ClassModel.ClassId).ToList();
                    foreach (var item in _ccList)
                    {
                        sqldbcontext.ClassContents.Remove(item);
                        sqldbcontext.SaveChanges();
                    }
                    
                    //Insert the new contents into ClassContent table which has the new class id                   
                    foreach (Contents item in model.Assigned_ContentList)
                    {
                        sqldbcontext.ClassContents.Add(new ClassContents
                        {
                            ClassId = model.ClassModel.ClassId,
                            ContentId = item.ContentId
                        });
                        sqldbcontext.SaveChanges();
                    }

                    // Only subscriptions without a RequestedDate are deleted and re-created, so
                    // rows that carry a RequestedDate survive an update untouched.
                    var _csList = sqldbcontext.ClassSubscriptions.Where(item => item.ClassId == model.ClassModel.ClassId && item.RequestedDate == null).ToList();
                    foreach (var item in _csList)
                    {
                        sqldbcontext.ClassSubscriptions.Remove(item);
                        sqldbcontext.SaveChanges();
                    }

                    //Insert the new students into ClassSubscription table which has the new class id                   
                    foreach (Users item in model.Assigned_StudentList)
                    {
                        sqldbcontext.ClassSubscriptions.Add(new ClassSubscription
                        {
                            ClassId = model.ClassModel.ClassId,
                            RequestedUserId = item.UserId,
                            SubscriptionStatus = (int)ClassSubscriptionStatus.Accepted,
                            SubscriptionDate = DateTime.Now
                        });
                        sqldbcontext.SaveChanges();
                    }

                    // Both branches return the class id, which for an update is the id the caller
                    // passed in.
                    _transaction.Complete();
                    return model.ClassModel.ClassId;
                }
            }
        }      

        //To Check whether the input email is valid. 
        //cond 1: If email is present in user table, cond2: If not publisher's email
        //cond3: If not Current User's email
        public bool CheckValidUser(string email, int currentUserId, int publisherUserId)
        {
            // Returns true only when some other account has this email; for example, when the
            // email belongs to currentUserId itself, the query excludes that row and the result is
            // false.
            Users _userObj = sqldbcontext.Users.Where(x => x.Email == email && x.UserId != currentUserId
                && x.UserId != publisherUserId).FirstOrDefault();

            if (_userObj != null)
                return true;
            else
                return false;
        }
        
        public AccessModel GetAccessDetails(string requestCode, string accessPwd, int _accessAttemptLimit)
         {
            // A class matches only when code and password both match and its attempt counter is
            // still below the limit; otherwise an AccessModel with default values is returned.
            Classes accessDetails = sqldbcontext.Classes.Where(x => x.AccessCode == requestCode 
                && x.AccessCodePwd == accessPwd &&
                x.AssignedUserAttempts < _accessAttemptLimit).FirstOrDefault();


           AccessModel accessModel = new AccessModel();
            if (accessDetails != null)
            {
                accessModel.AccessCode = requestCode;
                // A class with no assigned or publisher user maps to id 0 here, and the user
                // lookups below then find nothing for that id.
                accessModel.CurrentUserId = accessDetails.AssignedUserId ?? 0;
                accessModel.PublisherUserId = accessDetails.PublisherUserId ?? 0;
                accessModel.ClassId = accessDetails.ClassId;                

                var _puserDetails = sqldbcontext.Users.Where(x => x.UserId == accessModel.PublisherUserId)
                    .FirstOrDefault();
                if (_puserDetails != null)
                {
                    accessModel.PublisherCompanyLogo = _puserDetails.CompanyLogo;
                    accessModel.PublisherUser_FirstName = _puserDetails.FirstName;
                    accessModel.PublisherUser_LastName = _puserDetails.LastName;
                }
                
                var _cuserDetails = sqldbcontext.Users.Where(x => x.UserId == accessModel.CurrentUserId)
                    .FirstOrDefault();
                if (_cuserDetails != null)
                {
                    accessModel.DisplayName = _cuserDetails.Email;
                    accessModel.CurrentUser_FirstName = _cuserDetails.FirstName;
                    accessModel.CurrentUser_LastName = _cuserDetails.LastName;
                }
                
                // The attempt counter is raised only on the class matched above and only if its
                // assigned user equals the resolved id. With a limit of 3 and 2 stored attempts,
                // this call succeeds and stores 3, and the next call with the same code finds no
                // class.
                var _cDetails = sqldbcontext.Classes.Where(x => x.AssignedUserId == accessModel.CurrentUserId
                            && x.ClassId == accessDetails.ClassId).FirstOrDefault();
                if (_cDetails != null)
                {
                    _cDetails.AssignedUserAttempts = _cDetails.AssignedUserAttempts + 1;
                    sqldbcontext.Entry(_cDetails).State = EntityState.Modified;
                    sqldbcontext.SaveChanges();
                }
            }

            return accessModel;
        }

        //Get all the classes list of the given user
        public List<ClassListModel> GetAllClassList(int userId, string searchquery, PageRightsModel pageRightsModel )
        {           
            
            List<Classes> _classlist = new List<Classes>();

            // Page rights choose the filter: both rights give all of the user's classes, one right
            // gives only private (ClassType false) or only public (ClassType true) classes, and no
            // right leaves the list empty.
            if (pageRightsModel._view_all_private_class && pageRightsModel._view_all_public_class)
            {
                // An empty searchquery skips the name and description filter; a non-empty one
                // keeps classes whose name or description contains it.
                _classlist = sqldbcontext.Classes.Where(x => x.PublisherUserId == userId
                    && (searchquery.Length > 0 ? (x.ClassName.Contains(searchquery) ||
                    x.ClassDescription.Contains(searchquery)) : true))
                        .Select(list => list).ToList();
            }
            else if (pageRightsModel._view_all_private_class)
            {
                _classlist = sqldbcontext.Classes.Where(x => x.PublisherUserId == userId && x.ClassType == false
                    && (searchquery.Length > 0 ? (x.ClassName.Contains(searchquery) ||
                    x.ClassDescription.Contains(searchquery)) : true))
                        .Select(list => list).ToList();
            }
            else if (pageRightsModel._view_all_public_class)
            {
                _classlist = sqldbcontext.Classes.Where(x => x.PublisherUserId == userId && x.ClassType == true
                    && (searchquery.Length > 0 ? (x.ClassName.Contains(searchquery) ||
                    x.ClassDescription.Contains(searchquery)) : true))
                            .Select(list => list).ToList();
            }

            // The classes are already in memory, so this join and the per-class subscription count
            // run through LINQ to Objects over the Users set, with one count query for each class;
            // a class without a matching author still appears, thanks to DefaultIfEmpty.
            var q = from classes in _classlist
                    join author in sqldbcontext.Users on classes.PublisherUserId equals author.UserId into group2
                    from g2 in group2.DefaultIfEmpty()
                    select new ClassListModel
                    {
                        ClassId =    classes.ClassId,
                        ClassName = classes.ClassName,
                        ClassDescription = classes.ClassDescription,
                        AuthorName = g2.FirstName + " " + g2.LastName,
                        ClassType = classes.ClassType,
                        PublishedDate = classes.PublishedDate,
                        NoOfStudents = sqldbcontext.ClassSubscriptions.Where(s => s.ClassId == classes.ClassId && s.RequestedDate == null).Count(),
                        ClassStatus = classes.ClassStatus
                    };
            return q.ToList();
        }
        
        /// <summary>
        /// To Delete the given class
        /// </summary>
        /// <param name="classId"></param>
        /// <returns></returns>
        public bool DeleteClass(int classId)
        {
            // Subscriptions and content links are removed before the class row, so no link rows
            // remain that still point at it.
            List<ClassSubscription> classsubscriptionlist =
                sqldbcontext.ClassSubscriptions.Where(x => x.ClassId == classId).ToList();
            foreach (ClassSubscription item in classsubscriptionlist)
            {
                sqldbcontext.ClassSubscriptions.Remove(item);
                sqldbcontext.SaveChanges();
            }

            List<ClassContents> classcontentslist =
                sqldbcontext.ClassContents.Where(x => x.ClassId == classId).ToList();
            foreach (ClassContents item in classcontentslist)
            {
                sqldbcontext.ClassContents.Remove(item);
                sqldbcontext.SaveChanges();
            }

            // False means no class row existed, although any link rows found for that id have
            // already been deleted by then.
            var _class = sqldbcontext.Classes.Where(x => x.ClassId == classId).FirstOrDefault();
            if (_class != null)
            {
                sqldbcontext.Classes.Remove(_class);
                sqldbcontext.SaveChanges();
                return true;
            }
            else
            {
                return false;
            }
        }
                
        public List<DashboardPostContent> DashboardGetAssignedClasses(int AssignedUserId)
        {

            // Classes are joined to their publisher and kept only when assigned to the given user
            // with fewer than 3 recorded attempts.
            var qclasses = (from Clss in sqldbcontext.Classes
                           join Usrs in sqldbcontext.Users
                           on Clss.PublisherUserId equals Usrs.UserId
                           where ((Clss.AssignedUserId == AssignedUserId)
                           && (Clss.AssignedUserAttempts < 3))
                           select new DashboardPostContent { ClassForm = Clss, UserForm = Usrs });

            return qclasses.ToList();
        }

        //To Save the changes made to the DB
        public void Save()
        {
            try
            {
                sqldbcontext.SaveChanges();
            }
            catch (DbEntityValidationException e)
            {
                // Every entity's validation errors are flattened into one message string that
                // names the entity type, its state and each failing property.
                string errorMessages = string.Empty;

                foreach (var eve in e.EntityValidationErrors)
                {
                    errorMessages += string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);

                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMessages += string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                // The new exception keeps the original error list and carries the original as its
                // inner exception, so callers still get the structured details.
                throw new DbEntityValidationException(errorMessages, e.EntityValidationErrors, e);
            }
        }


        /// <summary>
        /// This flag guards against disposing the shared context twice.
        /// </summary>
        private bool disposed = false;

        //To Dispose the connection after use
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                // The context is disposed only on the explicit Dispose path; a call with disposing
                // set to false only sets the flag.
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
            // Finalization is suppressed because the context has already been released by the call
            // above.
            GC.SuppressFinalize(this);
        }

    }
}
