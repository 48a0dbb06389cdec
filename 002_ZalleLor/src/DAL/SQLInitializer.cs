/*
 * Seeds a newly created database with fixed lookup data: four question types, six roles, and one
 * rights row per page name in each module. SQLInitializer derives from Entity Framework's
 * DropCreateDatabaseIfModelChanges. Whenever the model no longer matches the database, the
 * database is dropped and rebuilt, and Seed then refills these tables, so any other stored data is
 * lost at that point.
 */
using ZalleLor.Models;
using System.Collections.Generic;
using System.Data.Entity;

namespace ZalleLor.DAL
{
    public class SQLInitializer : DropCreateDatabaseIfModelChanges<SQLDBContext>
    {
        /// <summary>
        /// Adds and saves the groups in this order: question types, roles, rights. Each group is
        /// committed by its own SaveChanges call before the next list is built.
        /// </summary>
        protected override void Seed(SQLDBContext context)
        {
            // QuestTypeOrder runs 1 to 4 alongside QuestTypeId, so the listed order and the stored
            // order agree.
            var questionType = new List<QuestionTypes>
            {
                new QuestionTypes() { QuestTypeId = 1, QuestTypeName = "Multiple Choice", QuestDataType = "optional", QuestTypeOrder =1},
                new QuestionTypes() { QuestTypeId = 2, QuestTypeName = "Fill-in-the-Blank", QuestDataType = "textbox" , QuestTypeOrder =2},
                new QuestionTypes() { QuestTypeId = 3, QuestTypeName = "True/False", QuestDataType = "radiobutton" , QuestTypeOrder =3},
                new QuestionTypes() { QuestTypeId = 4, QuestTypeName = "Matching", QuestDataType = "compare" , QuestTypeOrder =4},
            };

            questionType.ForEach(q => context.QuestionTypes.Add(q));
            context.SaveChanges();

            // RoleGroup is not a simple tier. Student is grouped under Reader, which is also a
            // role name, while roles 4 to 6 share Administrator. Those are the roles above 3 that
            // the rights below are read for.
            var roleInfo = new List<Roles>
            {
                new Roles() { RoleId = 1, RoleName = "Publisher", RoleGroup = "Users"},
                new Roles() { RoleId = 2, RoleName = "Reader", RoleGroup = "Users"},
                new Roles() { RoleId = 3, RoleName = "Student", RoleGroup = "Reader"},
                new Roles() { RoleId = 4, RoleName = "Principal", RoleGroup = "Administrator"},
                new Roles() { RoleId = 5, RoleName = "Teacher", RoleGroup = "Administrator"},
                new Roles() { RoleId = 6, RoleName = "Assistant", RoleGroup = "Administrator"},
            };

            roleInfo.ForEach(r => context.Roles.Add(r));
            context.SaveChanges();

            // The page rights PageAction reads for roles above 3, by module.
            var rightsInfo = new Dictionary<string, string[]>
            {
                { "Class Tools", new[] { "Add New Student for Public Class", "Add New Public Class", "View All Public Class", "Edit Public Class",
                    "Delete Public Class", "Save Public Class in Draft", "Public Class Preview", "Public Class Publish", "View Subscribed Students",
                    "Activate/Deactivate Subscribed Students", "Add New Private Class", "View All Private Class", "Edit Private Class",
                    "Delete Private Class", "Save Private Class in Draft", "Private Class Preview", "Private Class Publish",
                    "Add New Student for Private Class", "Edit Student", "Delete Student" } },
                { "Content Tools", new[] { "Add New Content", "Save Content in Draft", "Content Preview", "Content Publish", "View All Content List",
                    "Edit Content", "Delete Content", "Add New Category", "View Categories", "Edit Category", "Delete Category", "View Most Used Category" } },
                { "Students", new[] { "Add New Student", "Edit Student", "Delete Student", "View Student" } },
                { "Admin Users", new[] { "Add New User", "Edit User", "Delete User", "View User" } },
                { "Quiz Tools", new[] { "Build Quiz", "Save Quiz in Draft", "Preview Quiz", "Publish Quiz", "View All Quiz", "Edit Quiz", "Delete Quiz",
                    "Add Question", "Edit Question", "View Question", "Delete Question" } },
                { "Reports", new[] { "View Quiz Reports", "View Student Reports", "View Exam Reports" } },
            };

            // Flattens the map into one Rights row per module and page: 54 rows from six modules
            // (20, 12, 4, 4, 11 and 3 pages). Edit Student and Delete Student appear under both
            // Class Tools and Students, so a page name alone is not unique; only ModuleName tells
            // those rows apart.
            foreach (var module in rightsInfo)
                foreach (var page in module.Value)
                    context.Rights.Add(new Rights() { ModuleName = module.Key, PageName = page });
            context.SaveChanges();
        }
    }
}
