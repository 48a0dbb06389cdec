/*
 * Entity Framework context exposing one DbSet per model: advertisements, users, categories,
 * classes with their contents, pages, attachments, payments and subscriptions, quizzes with
 * questions, answers, images, types and reports, and RefUsers with RefUsersPermission, Rights and
 * Roles. AccessController builds a separate instance for each repository it creates.
 */
namespace ZalleLor.DAL
{
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Web;
    using ZalleLor.Models;
    using System.Data.Entity.ModelConfiguration.Conventions;

    public class SQLDBContext : DbContext
    {
        public DbSet<Advertisements> Advertisements { get; set; }
        public DbSet<Users> Users { get; set; }
        public DbSet<Categories> Categories { get; set; }
        public DbSet<ClassContents> ClassContents { get; set; }
        public DbSet<Classes> Classes { get; set; }       
        public DbSet<ClassPayment> ClassPayment { get; set; }     
        public DbSet<ClassSubscription> ClassSubscriptions { get; set; }
        public DbSet<ContentAttachments> ContentAttachments { get; set; }       
        public DbSet<ContentCategories> ContentCategories { get; set; }
        public DbSet<ContentPages> ContentPages { get; set; }
        public DbSet<Contents> Contents { get; set; }         
        public DbSet<QuestionAnswers> QuestionAnswers { get; set; }
        public DbSet<QuestionAnswerInfo> QuestionAnswerInfo { get; set; }
        public DbSet<QuestionImages> QuestionImages { get; set; }
        public DbSet<Questions> Questions { get; set; }
        public DbSet<QuestionTypes> QuestionTypes { get; set; }
        public DbSet<QuizReports> QuizReports { get; set; }
        public DbSet<Quizzes> Quizzes { get; set; }

        public DbSet<RefUsers> RefUsers { get; set; }
        public DbSet<RefUsersPermission> RefUsersPermission { get; set; }
        public DbSet<Rights> Rights { get; set; }
        public DbSet<Roles> Roles { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without the pluralizing convention each table name matches the class name as
            // written, so ClassPayment maps to table ClassPayment, not ClassPayments; renaming a
            // class therefore changes the table it maps to.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
        }
    }
}
