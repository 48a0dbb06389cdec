/*
 * Gives callers one SQLDBContext and entity repositories that share it, so their tracked changes
 * are committed together. Each repository wraps the same context and is created on first access.
 * Save writes out everything pending on that context, and Dispose releases it; callers should
 * dispose the unit of work when finished.
 */
using ZalleLor.Models;
using ZalleLor.Repository;
using System;

namespace ZalleLor.DAL
{
    public class UnitOfWork : IDisposable
    {
        /// <summary>
        /// One context per unit of work, created with the instance; every repository built here
        /// receives this same object.
        /// </summary>
        private SQLDBContext context = new SQLDBContext();

        private GenericRepository<Advertisements> advertisementsRepository;
        public GenericRepository<Advertisements> AdvertisementsRepository
        {
            get
            {
                // Lazy creation: the first get builds the repository and later gets return that
                // same instance, so all advertisement work goes through one repository and one
                // context.
                if (this.advertisementsRepository == null)
                    this.advertisementsRepository = new GenericRepository<Advertisements>(context);

                return advertisementsRepository;
            }
        }

        private GenericRepository<Users> usersRepository;
        private GenericRepository<Categories> categoriesRepository;
        private GenericRepository<ClassContents> classcontentsRepository;
        private GenericRepository<Classes> classesRepository;
        private GenericRepository<ClassPayment> classpaymentsRepository;
        private GenericRepository<ClassSubscription> classsubscriptionsRepository;
        private GenericRepository<ContentAttachments> contentattachmentsRepository;
        private GenericRepository<ContentCategories> contentcategoriesRepository;
        private GenericRepository<ContentPages> contentpagesRepository;
        private GenericRepository<Contents> contentsRepository;
        private GenericRepository<QuestionAnswers> questionanswersRepository;
        private GenericRepository<QuestionImages> questionimagesRepository;
        private GenericRepository<Questions> questionsRepository;
        private GenericRepository<QuestionTypes> questiontypesRepository;
        private GenericRepository<QuizReports> quizreportsRepository;
        private GenericRepository<Quizzes> quizzesRepository;
        private GenericRepository<RefUsers> refusersRepository;
        private GenericRepository<RefUsersPermission> refuserspermissions;
        private GenericRepository<Rights> rightsRepository;
        private GenericRepository<Roles> rolesRepository;

        /// <summary>
        /// Nothing reaches the database until this runs; a single SaveChanges call commits changes
        /// from every repository, since they share the context.
        /// </summary>
        public void Save()
        {
            context.SaveChanges();
        }

        private bool disposed = false;

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls harmless, so the context is disposed at most
            // once.
            if (!this.disposed)
            {
                // The context is disposed only when called from Dispose(), with disposing set to
                // true.
                if (disposing)
                {
                    context.Dispose();
                }
            }
            this.disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            // The context is already released at this point, so no finalizer pass is needed.
            GC.SuppressFinalize(this);
        }
    }
}
