using ZalleLor.Models;
using System.Collections.Generic;
using System.Data.Entity;

namespace ZalleLor.DAL
{
    /// <summary>
    /// Drops and recreates the database whenever the model changes, erasing all stored data.
    /// </summary>
    public class SQLInitializer : DropCreateDatabaseIfModelChanges<SQLDBContext>
    {
        /// <summary>
        /// Runs only on a freshly created database, so rows are added without checking for existing
        /// ones.
        /// </summary>
        protected override void Seed(SQLDBContext context)
        {
            var questionType = new List<QuestionTypes>
            {
                new QuestionTypes() { QuestTypeId = 1, QuestTypeName = "Multiple Choice", QuestDataType = "optional", QuestTypeOrder =1},
                new QuestionTypes() { QuestTypeId = 2, QuestTypeName = "Fill-in-the-Blank", QuestDataType = "textbox" , QuestTypeOrder =2},
                new QuestionTypes() { QuestTypeId = 3, QuestTypeName = "True/False", QuestDataType = "radiobutton" , QuestTypeOrder =3},
                new QuestionTypes() { QuestTypeId = 4, QuestTypeName = "Matching", QuestDataType = "compare" , QuestTypeOrder =4},
            };

            questionType.ForEach(q => context.QuestionTypes.Add(q));
            context.SaveChanges();

            var roleInfo = new List<Roles>
            {
                new Roles() { RoleId = 1, RoleName = "Publisher", RoleGroup = "Users"},
                new Roles() { RoleId = 2, RoleName = "Reader", RoleGroup = "Users"},
                new Roles() { RoleId = 3, RoleName = "Student", RoleGroup = "GroupedUsers"},
                new Roles() { RoleId = 4, RoleName = "Principal", RoleGroup = "GroupedUsers"},
                new Roles() { RoleId = 5, RoleName = "Teacher", RoleGroup = "GroupedUsers"},
                new Roles() { RoleId = 6, RoleName = "Assistant", RoleGroup = "GroupedUsers"},
            };

            roleInfo.ForEach(r => context.Roles.Add(r));
            // Question types were saved by the earlier call, so a failure here leaves them stored
            // without roles.
            context.SaveChanges();
        }
    }
}
