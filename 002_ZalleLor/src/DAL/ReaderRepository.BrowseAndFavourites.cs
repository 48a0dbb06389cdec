/*
 * Serves the reader's browsing screens. It lists classes or contents by publisher, category, name,
 * subscription or favourite, and returns a class's or a reader's favourite contents grouped by
 * content type. It also fetches single contents by id and handles the writes for subscribing,
 * recording quiz answers and reports, and bookmarking. Most list methods return an IQueryable, so
 * nothing runs until the caller enumerates it, and it then runs on the repository's one context.
 * Single-object lookups end in FirstOrDefault and return null when nothing matches. Because all
 * writes share that context, rows added without a SaveChanges stay pending until a later call
 * saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using ZalleLor.Models;
using ZalleLor.Repository;
using System.Data;
using System.Data.Entity;

namespace ZalleLor.DAL
{
    /// <summary>
    /// Every query and write below goes through one SQLDBContext created with the repository. So
    /// anything added by one method is saved by whichever method next calls SaveChanges.
    /// </summary>
    public class ReaderRepository : IReaderRepository
    {
        /// <summary>
        /// The context lives as long as the repository instance. The IQueryable results returned
        /// below need it still usable when the caller finally enumerates them.
        /// </summary>
        public SQLDBContext sqldbcontext = new SQLDBContext();
        public IQueryable<ReaderContentModel> ClassBrowse()
        {
            // Lists all classes with status 1 that have a matching publisher user row. The join to
            // Users only filters; none of its columns are projected.
            var Get_contents = from Sr in sqldbcontext.Classes
                               join Us in sqldbcontext.Users on Sr.PublisherUserId equals Us.UserId
                               where Sr.ClassStatus == 1
                               select new ReaderContentModel
                               {
                                   ClassId = Sr.ClassId,
                                   ClassName = Sr.ClassName,
                                   ClassDesc = Sr.ClassDescription,
                                   ClassType = Sr.ClassType.Value,
                                   PublishedDate = Sr.PublishedDate,
                                   PublisherUserId = Sr.PublishedUserId.Value,
                                   Count = sqldbcontext.ClassSubscriptions.Where(s => s.ClassId == Sr.ClassId).Count()
                               };
            // The query is returned without running, so callers can add paging or filters that are
            // translated into the same SQL.
            return Get_contents;
        }

        public IQueryable<ReaderContentModel> ClassBrowse(int PublisherUserId)
        {
            // Uses the same projection as the parameterless ClassBrowse, narrowed to the given
            // publisher's status-1 classes.
            var Get_contents = from Sr in sqldbcontext.Classes
                               join Us in sqldbcontext.Users on Sr.PublisherUserId equals Us.UserId
                               where Sr.ClassStatus == 1 && Sr.PublisherUserId == PublisherUserId
                               select new ReaderContentModel
                               {
                                   ClassId = Sr.ClassId,
                                   ClassName = Sr.ClassName,
                                   ClassDesc = Sr.ClassDescription,
                                   ClassType = Sr.ClassType.Value,
                                   PublishedDate = Sr.PublishedDate,
                                   PublisherUserId = Sr.PublishedUserId.Value,
                                   Count = sqldbcontext.ClassSubscriptions.Where(s => s.ClassId == Sr.ClassId).Count()
                               };
            return Get_contents;
        }
        public IQueryable<ReaderContentModel> ClassBrowseByPublisher(int currentUserid)
        {
            // Delegates to ClassBrowse(int) with the current user as publisher, so it returns that
            // user's own status-1 classes.
            return ClassBrowse(currentUserid);
        }

        public IQueryable<ReaderContentModel> ClassByCategoryId(int CatgId)
        {
            // Reaches classes through their CategoryClasses links to the given category. Only
            // classes whose status equals ClassStatus.Publish and that have a publisher user row
            // are kept. A class linked to the category more than once appears once per link.
            var Get_contents = from ClsCatgr in sqldbcontext.CategoryClasses
                               join Cat in sqldbcontext.Categories on ClsCatgr.CategoryId equals Cat.CategoryId
                               join ClsNames in sqldbcontext.Classes on ClsCatgr.ClassId equals ClsNames.ClassId
                               join PubNames in sqldbcontext.Users on ClsNames.PublisherUserId equals PubNames.UserId
                               where ClsNames.ClassStatus == (int)ClassStatus.Publish && Cat.CategoryId == CatgId
                               select new ReaderContentModel
                               {
                                   ClassId = ClsNames.ClassId,
                                   ClassName = ClsNames.ClassName,
                                   ClassDesc = ClsNames.ClassDescription,
                                   ClassType = ClsNames.ClassType.Value,
                                   PublishedDate = ClsNames.PublishedDate,
                                   PublisherUserId = ClsNames.PublishedUserId.Value,
                                   Count = sqldbcontext.ClassSubscriptions.Where(s => s.ClassId == ClsNames.ClassId).Count()
                               };
            return Get_contents;
        }
        public IQueryable<ReaderContentModel> ClassByPublisher(int PublisherUserId)
        {
            // Runs the same query as ClassBrowse(int): status-1 classes of one publisher, each
            // with its subscription count.
            var Get_contents = from Sr in sqldbcontext.Classes
                               join Us in sqldbcontext.Users on Sr.PublisherUserId equals Us.UserId
                               where Sr.ClassStatus == 1 && Sr.PublisherUserId == PublisherUserId
                               select new ReaderContentModel
                               {
                                   ClassId = Sr.ClassId,
                                   ClassName = Sr.ClassName,
                                   ClassDesc = Sr.ClassDescription,
                                   ClassType = Sr.ClassType.Value,
                                   PublishedDate = Sr.PublishedDate,
                                   PublisherUserId = Sr.PublishedUserId.Value,
                                   Count = sqldbcontext.ClassSubscriptions.Where(s => s.ClassId == Sr.ClassId).Count()
                               };
            return Get_contents;
        }

        public IQueryable<ReaderContentModel> ContentByCategoryId(int CatgId)
        {
            // Returns one row per content of each published class in the category, reached through
            // ClassCategories and then ClassContents. ContentCategories is joined but not
            // filtered, so a content in two categories yields two identical rows. A content with
            // no category row is dropped.
            var Get_contents = from ClsCatgr in sqldbcontext.ClassCategories
                               join Cat in sqldbcontext.Categories on ClsCatgr.CategoryId equals Cat.CategoryId
                               join ClsConts in sqldbcontext.ClassContents on ClsCatgr.ClassId equals ClsConts.ClassId
                              join CatgrNames in sqldbcontext.ContentCategories on ClsConts.ContentId equals CatgrNames.ContentId
                               join ClsNames in sqldbcontext.Classes on ClsConts.ClassId equals ClsNames.ClassId
                               join Conts in sqldbcontext.Contents on ClsConts.ContentId equals Conts.ContentId
                               join PubNames in sqldbcontext.Users on ClsNames.PublisherUserId equals PubNames.UserId
                               where ClsNames.ClassStatus == (int)ClassStatus.Publish && Cat.CategoryId == CatgId
                               select new ReaderContentModel
                               {
                                   ClassId = ClsNames.ClassId,
                                   ClassName = ClsNames.ClassName,
                                   ClassDesc = ClsNames.ClassDescription,
                                   ContentId=Conts.ContentId,
                                   ContentType = Conts.ContentType,
                                   FileExt = Conts.FileExt,
                                   ContentTitle=Conts.Title,
                                   Count = sqldbcontext.ClassSubscriptions.Where(s => s.ClassId == ClsNames.ClassId).Count()
                               };
            return Get_contents;
        }

        public IQueryable<ReaderContentModel> ClassByName(string searchtext)
        {
            // Finds status-1 classes whose name contains the text. There is no join to Users here,
            // so a class is listed even without a publisher user row.
            var Get_contents = from Sr in sqldbcontext.Classes
                               where (Sr.ClassStatus == 1 && Sr.ClassName.Contains(searchtext))
                               select new ReaderContentModel
                               {   
                                   ClassId = Sr.ClassId,
                                   ClassName = Sr.ClassName,
                                   ClassDesc = Sr.ClassDescription,
                                   ClassType = Sr.ClassType.Value,
                                   PublishedDate = Sr.PublishedDate,
                                   PublisherUserId=Sr.PublishedUserId.Value,
                                   Count = sqldbcontext.ClassSubscriptions.Where(s => s.ClassId == Sr.ClassId).Count()
                               };
            return Get_contents;
        }

        public IQueryable<ReaderContentModel> ClassByName(string searchtext, int ReaderUserId)
        {
            // Uses the same filter and projection as the one-argument ClassByName.
            var Get_contents = from Sr in sqldbcontext.Classes
                               where (Sr.ClassStatus == 1 && Sr.ClassName.Contains(searchtext))
                               select new ReaderContentModel
                               {
                                   ClassId = Sr.ClassId,
                                   ClassName = Sr.ClassName,
                                   ClassDesc = Sr.ClassDescription,
                                   ClassType = Sr.ClassType.Value,
                                   PublishedDate = Sr.PublishedDate,
                                   PublisherUserId = Sr.PublishedUserId.Value,
                                   Count = sqldbcontext.ClassSubscriptions.Where(s => s.ClassId == Sr.ClassId).Count()
                               };
            return Get_contents;
        }
        public ReaderClassModel GetAllContentsOfClass(int cls)
        {
            // Loads the class's contents with ContentStatus 1 and groups them by class id. Because
            // every row belongs to the one class, there is at most one group.
            var Get_contents = from Sr in sqldbcontext.ClassContents
                               join Cts in sqldbcontext.Contents on Sr.ContentId equals Cts.ContentId
                               join Cls in sqldbcontext.Classes on Sr.ClassId equals Cls.ClassId
                               where Sr.ClassId == cls && Cts.ContentStatus == 1
                               group new { Sr, Cts, Cls } by Cls.ClassId into grp
                               select new ReaderClassModel
                               {
                                   // Each list below is a query over that group that selects one
                                   // ContentType: 1 goes to AttachFiles, 2 to Web_Html, 8 to
                                   // Videos, 7 to Quiz and 5 to Resources. Contents of any other
                                   // type appear in none of them. Every Id is the content id taken
                                   // from ClassContents.
                                   ClassId = grp.Key,
                                   AttachFiles = from c in grp
                                                 where c.Cts.ContentType == 1
                                                 select new File { Id = c.Sr.ContentId, Type = c.Cts.ContentType.Value, Title = c.Cts.Title, Extension = c.Cts.FileExt },

                                   Web_Html = from c in grp
                                              where c.Cts.ContentType == 2
                                              select new WebHTML { Id = c.Sr.ContentId, Type = c.Cts.ContentType.Value, Title = c.Cts.Title, Html = c.Cts.OriginalContent },

                                   Videos = from c in grp
                                            where c.Cts.ContentType == 8
                                            select new Video { Id = c.Sr.ContentId, Title = c.Cts.Title, ShortDesc = c.Cts.ShortDescription, Type = c.Cts.ContentType.Value, Url = c.Cts.OtherUrl },

                                   Quiz = from c in grp
                                          where c.Cts.ContentType == 7
                                          select new Question
                                          {
                                              Id = c.Sr.ContentId,
                                              Type = Question.QuestionType.SingleSelect,
                                              Title = c.Cts.Title,

                                              Answers = from Ans in sqldbcontext.Answers

                                                        where Ans.QuizId == c.Cts.Quizzes.QuizId
                                                        select new Answer
                                                        {
                                                            Id = Ans.Id,
                                                            Desc = Ans.Description,
                                                            IsAnswer = Ans.IsAnswer,
                                                            Name = Ans.AnswerName
                                                        },
                                              Durations = c.Cts.Duration.HasValue ? c.Cts.Duration.Value : ConstantsHelper.QuestionDuration
                                          },
                                   Resources = from c in grp
                                               where c.Cts.ContentType == 5
                                               select new File { Id = c.Sr.ContentId, Type = c.Cts.ContentType.Value, Title = c.Cts.Title, Extension = c.Cts.FileExt }
                               };
            // FirstOrDefault returns null when the class has no content with status 1 or does not
            // exist.
            return Get_contents.FirstOrDefault();
        }

        public ClassInfoModel GetClassInfo(int cls)
        {
            // Reads header data for one class. Null comes back when the class is not status 1 or
            // has no publisher user row.
            var Get_contents = from Cls in sqldbcontext.Classes
                               join Pub in sqldbcontext.Users on Cls.PublisherUserId equals Pub.UserId
                               where Cls.ClassId == cls && Cls.ClassStatus == 1

                               select new ClassInfoModel
                               {
                                   // ClassId is filled from the argument itself rather than read
                                   // from the row.
                                   ClassId = cls,
                                   ClassName = Cls.ClassName,
                                   ClassDesc = Cls.ClassDescription,
                                   ClassType = Cls.ClassType.Value,
                                   PublishedDate = Cls.PublishedDate,
                                   PublisherUserId = Cls.PublishedUserId.Value
                               };
            return Get_contents.FirstOrDefault();
        }


        public IQueryable<ReaderContentModel> ClassBrowseByCategory(int CatgId)
        {
            // Runs the same query as ClassByCategoryId: published classes linked to the category
            // through CategoryClasses.
            var Get_contents = from ClsCatgr in sqldbcontext.CategoryClasses
                               join Cat in sqldbcontext.Categories on ClsCatgr.CategoryId equals Cat.CategoryId
                               join ClsNames in sqldbcontext.Classes on ClsCatgr.ClassId equals ClsNames.ClassId
                               join PubNames in sqldbcontext.Users on ClsNames.PublisherUserId equals PubNames.UserId

                               where ClsNames.ClassStatus == (int)ClassStatus.Publish && Cat.CategoryId == CatgId
                               select new ReaderContentModel
                               {
                                   ClassId = ClsNames.ClassId,
                                   ClassName = ClsNames.ClassName,
                                   ClassDesc = ClsNames.ClassDescription,
                                   ClassType=ClsNames.ClassType.Value,
                                   PublishedDate=ClsNames.PublishedDate,
                                   PublisherUserId = ClsNames.PublishedUserId.Value,
                                   Count = sqldbcontext.ClassSubscriptions.Where(s => s.ClassId == ClsNames.ClassId).Count()
                               };

            return Get_contents;
        }

        public IQueryable<ReaderContentModel> ContentBrowseByCategory(int CatgId)
        {

            // Runs the same query as ContentByCategoryId, with one row per content per content
            // category.
            var Get_contents = from ClsCatgr in sqldbcontext.ClassCategories
                               join Cat in sqldbcontext.Categories on ClsCatgr.CategoryId equals Cat.CategoryId
                               join ClsConts in sqldbcontext.ClassContents on ClsCatgr.ClassId equals ClsConts.ClassId
                               join CatgrNames in sqldbcontext.ContentCategories on ClsConts.ContentId equals CatgrNames.ContentId
                               join ClsNames in sqldbcontext.Classes on ClsConts.ClassId equals ClsNames.ClassId
                               join Conts in sqldbcontext.Contents on ClsConts.ContentId equals Conts.ContentId
                               join PubNames in sqldbcontext.Users on ClsNames.PublisherUserId equals PubNames.UserId
                               where ClsNames.ClassStatus == (int)ClassStatus.Publish && Cat.CategoryId == CatgId
                               select new ReaderContentModel
                               {
                                   ClassId = ClsNames.ClassId,
                                   ClassName = ClsNames.ClassName,
                                   ClassDesc = ClsNames.ClassDescription,
                                   ContentId = Conts.ContentId,
                                   ContentType = Conts.ContentType,
                                   FileExt = Conts.FileExt,
                                   ContentTitle = Conts.Title,
                                   Count = sqldbcontext.ClassSubscriptions.Where(s => s.ClassId == ClsNames.ClassId).Count()
                               };

            return Get_contents;
        }

        public IQueryable<ReaderContentModel> ClassBrowseBySubscribe(int ReaderUserId)
        {
            // Lists the status-1 classes the reader has a subscription row for, whatever that
            // subscription's status. Two subscription rows for one class give two result rows, and
            // Count is left unset.
            var Get_subscribe = from Cls in sqldbcontext.Classes
                                join Sub in sqldbcontext.ClassSubscriptions on Cls.ClassId equals Sub.ClassId

                                join Pub in sqldbcontext.Users on Cls.PublisherUserId equals Pub.UserId
                                where Sub.ReaderUserId == ReaderUserId && Cls.ClassStatus == 1

                                select new ReaderContentModel
                                {
                                    // A ClassId of 0 is reported as 1; every other id passes
                                    // through unchanged.
                                    ClassId = Cls.ClassId == 0 ? 1 : Cls.ClassId,
                                    ClassName = Cls.ClassName,
                                    ClassDesc = Cls.ClassDescription,
                                    ClassType = Cls.ClassType.Value,
                                    PublishedDate = Cls.PublishedDate,
                                    PublisherUserId = Cls.PublishedUserId.Value
                                };
            return Get_subscribe;
        }

        public void ReaderUserClassSubscribe(ClassSubscription class_subscribe)
        {
            // Status is forced to true whatever the caller set. SaveChanges then also stores any
            // other changes pending on the shared context, such as attempts added by
            // ReaderQuizzesAttempt.
            class_subscribe.Status = true;
            sqldbcontext.ClassSubscriptions.Add(class_subscribe);
            sqldbcontext.SaveChanges();
        }

        public IQueryable<ReaderAttemptQuiz> ReaderAttemptQuizzes(int ClassId, int ReaderUserId)
        {
              // Returns one item per ClassContents row of the class. Each item carries every
              // attempt the reader made anywhere in that class, so the same attempt list repeats
              // for every content.
              var Get_contents = from a in sqldbcontext.ClassContents
                               where a.ClassId == ClassId
                               select new ReaderAttemptQuiz
                               {
                                   ClassId = a.ClassId,
                                   UserId = ReaderUserId,
                                   NumberOfRetry=3,
                                   Quizzes = "1/3",
                                   ReaderQuizzesAttempt = from Sr in sqldbcontext.ReaderQuizzesAttempts 

                                                         where Sr.ClassId == a.ClassId && Sr.ReaderUserId==ReaderUserId
                                                         select new RQuizzesAttempt { ClassId = a.ClassId,AttemptDateTime=Sr.AttemptDateTime,QuestionsId=Sr.QuestionsId,ReaderUserId=Sr.ReaderUserId,RetryStatus=Sr.RetryStatus }
                                   
                               };
              return Get_contents;
        }

        public IQueryable<ReaderAttemptQuiz> ReaderAttemptQuizzes(int ClassId, int ReaderUserId,int quizid)
        {
            // Narrows to the class's row for this one content, and to the reader's attempts on
            // that content only.
            var Get_contents = from a in sqldbcontext.ClassContents
                               where a.ClassId == ClassId && a.ContentId == quizid
                               select new ReaderAttemptQuiz
                               {
                                   ClassId = a.ClassId,
                                   UserId = ReaderUserId,
                                   NumberOfRetry = 3,
                                   Quizzes = "1/3",
                                   ReaderQuizzesAttempt = from Sr in sqldbcontext.ReaderQuizzesAttempts

                                                          where Sr.ClassId == a.ClassId && Sr.ReaderUserId == ReaderUserId && Sr.ContentId==quizid
                                                          select new RQuizzesAttempt { ClassId = a.ClassId, AttemptDateTime = Sr.AttemptDateTime, QuestionsId = Sr.QuestionsId, ReaderUserId = Sr.ReaderUserId, RetryStatus = Sr.RetryStatus }

                               };
            return Get_contents;
        }

        public IQueryable<ReaderSubmitQuiz> ReaderAttemptQuiz(int ClassId, int QuizId, int ReaderUserId)
        {
            // Left-joins the attempts on this quiz to the class's quiz row. The where clause after
            // DefaultIfEmpty then needs a matching attempt, so the reader gets one row per own
            // attempt and nothing when there is none.
            var Get_contents = from a in sqldbcontext.ClassContents
                               where a.ClassId == ClassId && a.ContentId == QuizId
                               join b in sqldbcontext.ReaderQuizzesAttempts on QuizId equals b.ContentId
                               into tmpGrp

                               from Sr in tmpGrp.DefaultIfEmpty()
                               where Sr.ClassId == ClassId && Sr.ReaderUserId == ReaderUserId && Sr.ContentId == QuizId

                             
                               select new ReaderSubmitQuiz
                               {
                                   ClassId = a.ClassId,
                                   QuizId = a.ContentId,
                                   ReaderUserId = a.ClassSubscriptions.Where(s => s.ReaderUserId == ReaderUserId).FirstOrDefault().ReaderUserId,
                                   AttemptDateTime = DateTime.Now,                                
                                   QuestionId=Sr.QuestionsId,
                                   ReaderAnswers = from Ans in sqldbcontext.ReaderQuizzesAttempts 

                                                            where Ans.ClassId == ClassId && Ans.ReaderUserId == ReaderUserId && Ans.ContentId == QuizId
                                                            select new ReaderAnsQuiz { AnswerNames=Ans.Answers }
                               };
            return Get_contents;
        }

          public IQueryable<ReaderAttemptClass> ReaderAttemptClass(int ClassId,int ReaderUserId)
        {
              // Runs immediately and keeps only the reader's most recent report for the class, by
              // RetryDateTime descending. Its values are then copied into every item of the
              // deferred query below.
              var LastQuizRpt = (from a in sqldbcontext.QuizReports where a.UserId == ReaderUserId && a.ClassId == ClassId orderby a.RetryDateTime descending select a).FirstOrDefault();
              var Get_contents = from a in sqldbcontext.ClassContents 

                               where a.ClassId == ClassId
                               select new ReaderAttemptClass
                               {
                                   // Every content of the class gets the same last attempt time
                                   // and RetriesAllowed. Both are null when the reader has no
                                   // report for the class.
                                   ReaderQuizAttempt=new ReaderAttemptQuiz{ClassId=a.ClassId,QuizId=a.ContentId,QuizLastAttemptDatetime=LastQuizRpt!=null?(DateTime?)LastQuizRpt.RetryDateTime:null,UserId = ReaderUserId,NumberOfRetry=LastQuizRpt!=null?LastQuizRpt.RetriesAllowed:null}
                               };
            return Get_contents;
        }

        public void ReaderQuizzesAttempt(List<ReaderAnswers> rd_ans, List<QuizReports> lstQuizReports)
        {
            //Add reader's answer in readerquizzesattempt table
            foreach (var rd in rd_ans)
            {
                // Each answer becomes an attempt row with AnsStatus true, RetryStatus 0 and the
                // current time. This method never calls SaveChanges, so the rows are stored only
                // when a later save on this repository runs, such as in QuizReports.
                sqldbcontext.ReaderQuizzesAttempts.Add(new ReaderQuizzesAttempt
                {
                    QuestionsId = rd.question_id_fk,
                    Answers = rd.Answer,
                    AttemptDateTime = DateTime.Now,
                    AnsStatus = true,
                    ClassId = rd.Class_id_fk,
                    ReaderUserId = rd.UserId,
                    ContentId = rd.ContentId_fk,
                    RetryStatus = 0
                });

            }
        }

       
        public bool QuizReports(List<QuizReports> lstQuizReports)
        {
            // Looks up an existing report with the same QuizId and UserId. If there is none the
            // new report is inserted; otherwise RetryStatus and RetryDateTime are copied onto the
            // first one found.
            foreach (var rd in lstQuizReports)
            {
                var LastQuizRpt = (from a in sqldbcontext.QuizReports where a.QuizId == rd.QuizId && a.UserId == rd.UserId select a).FirstOrDefault();
                if (LastQuizRpt == null)
                {
                  var msg =   sqldbcontext.QuizReports.Add(rd);
                }
                else
                {
                    LastQuizRpt.RetryStatus = rd.RetryStatus;
                    LastQuizRpt.RetryDateTime = rd.RetryDateTime;
                }
               
                try
                {
                   // Saves after each item, so the first save also stores any attempts still
                   // pending from ReaderQuizzesAttempt.
                   sqldbcontext.SaveChanges();
                   
                }
                catch (Exception exp)
                {
                    exp.Message.ToString();
                    // The method stops at the first failed save and returns false. Earlier items
                    // stay saved, later items are not processed, and the failed changes stay
                    // tracked by the context.
                    return false;
                }
            }
            return true;
        }

        public void BookMarkContent(ReaderFavourite rd_fav)
        {
            sqldbcontext.ReaderFavourites.Add(rd_fav);            
            try
            {
                // The favourite is saved at once, together with anything else pending on the
                // shared context.
                sqldbcontext.SaveChanges();
            }
            catch (Exception exp)
            {
                exp.Message.ToString();
                // The failed favourite is detached before the rethrow, so the next SaveChanges on
                // this context does not try to insert it again. The exception still reaches the
                // caller.
                sqldbcontext.Entry(rd_fav).State = EntityState.Detached;
                throw;
            }
           
        }

        public Users GetPublisherByUserName(string username, string Password)
        {
            // Returns the first user whose PublisherName and PublisherPwd both equal the arguments
            // exactly, or null.
            return sqldbcontext.Users.Where(X => X.PublisherName == username && X.PublisherPwd == Password).FirstOrDefault();
        }

        public ReaderClassModel GetReaderFavContents(int userid)
        {
            // Groups the reader's favourites whose content exists, using the reader's user id as
            // the key. The result is then split by content type exactly as in
            // GetAllContentsOfClass.
            var Get_contents = from Rf in sqldbcontext.ReaderFavourites
                               join Sr in sqldbcontext.Contents on Rf.ContentId equals Sr.ContentId
                               where Rf.UserId == userid
                               group new { Rf, Sr } by Rf.UserId into grp
                               select new ReaderClassModel
                               {
                                   
                                   // grp.Key is Rf.UserId, so this ClassId holds the reader's id,
                                   // not a class id.
                                   ClassId = grp.Key,
                                   AttachFiles = from c in grp where c.Rf.Contents.ContentType == 1 select new File { Id = c.Rf.ContentId, Type = c.Rf.Contents.ContentType.Value, Title = c.Rf.Contents.Title, Extension = c.Rf.Contents.FileExt },

                                   Web_Html = from c in grp
                                                where c.Rf.Contents.ContentType == 2
                                           select new WebHTML { Id = c.Rf.ContentId,Type=c.Rf.Contents.ContentType.Value, Title = c.Rf.Contents.Title, Html = c.Rf.Contents.OriginalContent },

                                   Videos = from c in grp
                                                        where c.Rf.Contents.ContentType ==8
                                            select new Video { Id = c.Rf.ContentId, Title = c.Rf.Contents.Title, ShortDesc = c.Rf.Contents.ShortDescription, Type = c.Rf.Contents.ContentType.Value, Url = c.Rf.Contents.OtherUrl },

                                   Quiz = from c in grp
                                          where c.Rf.Contents.ContentType == 7
                                        select new Question
                                          {
                                              Id = c.Rf.ContentId,
                                              Type = Question.QuestionType.SingleSelect,
                                              Title = c.Rf.Contents.Title,
                                              Answers =from Ans in sqldbcontext.Answers
                                                       where Ans.QuizId == c.Rf.Contents.Quizzes.QuizId
                                                       select new Answer
                                                       {
                                                           Id = Ans.Id,
                                                           Desc = Ans.Description,
                                                           IsAnswer = Ans.IsAnswer,
                                                           Name = Ans.AnswerName
                                                       },
                                              Durations = c.Rf.Contents.Duration.HasValue ? c.Rf.Contents.Duration.Value : ConstantsHelper.QuestionDuration
                                          },
                                   Resources = from c in grp
                                                            where c.Rf.Contents.ContentType == 5
                                               select new File { Id = c.Rf.ContentId, Type = c.Rf.Contents.ContentType.Value, Title = c.Rf.Contents.Title, Extension = c.Rf.Contents.FileExt }
                               };
            // Returns null when the reader has no favourite with an existing content.
            return Get_contents.FirstOrDefault();
        }

        
        public IQueryable<ReaderContentModel> ClassBrowsefromFav(int readerUserId)
        {
            // Lists the published classes that hold a content the reader marked as favourite. The
            // class-category joins only filter: a class with no category drops out, and one with
            // several categories appears once per category and per favourite content.
            var Get_contents = from Fav in sqldbcontext.ReaderFavourites

                               join ClsConts in sqldbcontext.ClassContents on Fav.ContentId equals ClsConts.ContentId
                               join Cts in sqldbcontext.Contents on ClsConts.ContentId equals Cts.ContentId
                               join ClsCatgr in sqldbcontext.ClassCategories on ClsConts.ClassId equals ClsCatgr.ClassId
                               join Cat in sqldbcontext.Categories on ClsCatgr.CategoryId equals Cat.CategoryId
                               join ClsNames in sqldbcontext.Classes on ClsConts.ClassId equals ClsNames.ClassId
                               join PubNames in sqldbcontext.Users on ClsNames.PublisherUserId equals PubNames.UserId

                               where Fav.UserId == readerUserId && ClsNames.ClassStatus == (int)ClassStatus.Publish
                               select new ReaderContentModel
                               {
                                   ClassId = (int)ClsConts.ClassId,
                                   ClassName = ClsNames.ClassName,
                                   ClassDesc = ClsNames.ClassDescription,
                                   ClassType = ClsNames.ClassType.Value,
                                   PublishedDate = ClsNames.PublishedDate,
                                   PublisherUserId = ClsNames.PublishedUserId.Value,
                                   Count = sqldbcontext.ClassSubscriptions.Where(s => s.ClassId == ClsConts.ClassId).Count()
                               };

            return Get_contents;
        }

        public IQueryable<ReaderContentModel> ContentBrowsefromFav(int readerUserId)
        {
            // Returns the reader's favourite contents with their class data. Both the class's and
            // the content's category tables are joined without being narrowed. So each content
            // repeats once per combination of the two, and any class or content with no category
            // drops out.
            var Get_contents = from Fav in sqldbcontext.ReaderFavourites

                               join ClsConts in sqldbcontext.ClassContents on Fav.ContentId equals ClsConts.ContentId
                               join Cts in sqldbcontext.Contents on ClsConts.ContentId equals Cts.ContentId
                               join ClsCatgr in sqldbcontext.ClassCategories on ClsConts.ClassId equals ClsCatgr.ClassId
                               join Cat in sqldbcontext.Categories on ClsCatgr.CategoryId equals Cat.CategoryId
                               join ClsNames in sqldbcontext.Classes on ClsConts.ClassId equals ClsNames.ClassId
                               join CatgrNames in sqldbcontext.ContentCategories on ClsConts.ContentId equals CatgrNames.ContentId
                               join PubNames in sqldbcontext.Users on ClsNames.PublisherUserId equals PubNames.UserId

                               where Fav.UserId == readerUserId && ClsNames.ClassStatus == (int)ClassStatus.Publish
                               select new ReaderContentModel
                               {
                                   ClassId = ClsNames.ClassId,
                                   ClassName = ClsNames.ClassName,
                                   ClassDesc = ClsNames.ClassDescription,
                                   ContentId = Cts.ContentId,
                                   ContentType = Cts.ContentType,
                                   FileExt = Cts.FileExt,
                                   ContentTitle = Cts.Title,
                                   Count = sqldbcontext.ClassSubscriptions.Where(s => s.ClassId == ClsConts.ClassId).Count()
                               };

            return Get_contents;
        }

        public IQueryable<ReaderContentModel> ClassBrowsefromFav(string searchtext, int readerUserId)
        {
            // Searches by class name among published classes that hold a favourite content. Unlike
            // the one-argument overload, it needs a ContentCategories row instead of a class
            // category, does not join Users, and leaves Count unset.
            var q = from a in sqldbcontext.Classes
                    join b in sqldbcontext.ClassContents on a.ClassId equals b.ClassId
                    join c in sqldbcontext.Contents on b.ContentId equals c.ContentId
                    join d in sqldbcontext.ContentCategories on c.ContentId equals d.ContentId
                    join e in sqldbcontext.ReaderFavourites on c.ContentId equals e.ContentId
                    where e.UserId == readerUserId && a.ClassStatus == (int)ClassStatus.Publish && a.ClassName.Contains(searchtext)
                    select new ReaderContentModel
                    {
                        ClassId = a.ClassId
                        ,ClassName = a.ClassName,
                        ClassDesc = a.ClassDescription,
                        ClassType = a.ClassType.Value,
                        PublishedDate = a.PublishedDate,
                        PublisherUserId = a.PublisherUserId.Value

                    };
            return q;
        }

        public IQueryable<ReaderContentModel> ContentBrowsefromFav(string searchtext, int readerUserId)
        {
            // Works like ContentBrowsefromFav(int), but the content title must also contain the
            // search text.
            var Get_contents = from Fav in sqldbcontext.ReaderFavourites

                               join ClsConts in sqldbcontext.ClassContents on Fav.ContentId equals ClsConts.ContentId
                               join Cts in sqldbcontext.Contents on ClsConts.ContentId equals Cts.ContentId
                               join ClsCatgr in sqldbcontext.ClassCategories on ClsConts.ClassId equals ClsCatgr.ClassId
                               join Cat in sqldbcontext.Categories on ClsCatgr.CategoryId equals Cat.CategoryId
                               join ClsNames in sqldbcontext.Classes on ClsConts.ClassId equals ClsNames.ClassId
                               join CatgrNames in sqldbcontext.ContentCategories on ClsConts.ContentId equals CatgrNames.ContentId
                               join PubNames in sqldbcontext.Users on ClsNames.PublisherUserId equals PubNames.UserId

                               where Fav.UserId == readerUserId && Cts.Title.Contains(searchtext) && ClsNames.ClassStatus ==(int)ClassStatus.Publish
                               select new ReaderContentModel
                               {

                                   ClassId = ClsNames.ClassId,
                                   ClassName = ClsNames.ClassName,
                                   ClassDesc = ClsNames.ClassDescription,
                                   ContentId = Cts.ContentId,
                                   ContentType = Cts.ContentType,
                                   FileExt = Cts.FileExt,
                                   ContentTitle = Cts.Title,
                                   Count = sqldbcontext.ClassSubscriptions.Where(s => s.ClassId == ClsConts.ClassId).Count()
                               };

            return Get_contents;

        }
        public ReaderContentModel ContentById(int id)
        {
            var q = from reader in sqldbcontext.Contents

                    where reader.ContentId == id
                    select new ReaderContentModel
                    {
                        ContentId = reader.ContentId,
                        ContentTitle = reader.Title,
                        ContentType = reader.ContentType,
                        FileUrl =  reader.ContentType==0? "http://"+reader.OtherUrl:reader.FileUrl,
                        FileExt = reader.FileExt,
                        ShortDescription = reader.ShortDescription,
                        FullDescription = reader.OriginalContent
                    };
            return q.FirstOrDefault();
        }

        public ReaderContentModel QuizById(int id)
        {
            // Loads one content together with a Question built from it. Its answers come from the
            // content's linked quiz, its type is always SingleSelect, and Durations falls back to
            // ConstantsHelper.QuestionDuration. Returns null for an unknown id.
            var Get_contents = from Sr in sqldbcontext.Contents 
                               where Sr.ContentId == id
                               select new ReaderContentModel
                               {
                                   ContentId = Sr.ContentId,
                                   ContentType = Sr.ContentType,
                                   FileExt = Sr.FileExt,
                                   FileUrl = Sr.FileUrl,
                                   ContentTitle = Sr.Title,

                                   RQuiz=new Question
                                          {
                                              Id = Sr.ContentId,
                                              Type = Question.QuestionType.SingleSelect,
                                              Title = Sr.Title,

                                              Answers = from Ans in sqldbcontext.Answers

                                                        where Ans.QuizId == Sr.Quizzes.QuizId
                                                        select new Answer
                                                        {
                                                            Id = Ans.Id,
                                                            Desc = Ans.Description,
                                                            IsAnswer = Ans.IsAnswer,
                                                            Name = Ans.AnswerName
                                                        },
                                              Durations = Sr.Duration.HasValue ? Sr.Duration.Value : ConstantsHelper.QuestionDuration
                                          }
                               };
            return Get_contents.FirstOrDefault();
        }

        public ReaderContentModel VideoById(int id)
        {
            // Works like ContentById, except FileUrl always holds OtherUrl as stored, with no
            // prefix and whatever the content type.
            var q = from reader in sqldbcontext.Contents

                    where reader.ContentId == id
                    select new ReaderContentModel
                    {
                        ContentId = reader.ContentId,
                        ContentTitle = reader.Title,
                        ContentType = reader.ContentType,
                        FileUrl =  reader.OtherUrl,
                        FileExt = reader.FileExt,
                        ShortDescription = reader.ShortDescription,
                        FullDescription = reader.OriginalContent
                    };
            return q.FirstOrDefault();
        }
    }
}
