/*
 * Turns the page-rights rows that the users repository returns for a current user and a publisher
 * user into one PageRightsModel of boolean flags. PageAction builds its own UsersRepository over a
 * new SQLDBContext when it is constructed, and _DoRightsAction queries that repository once per
 * call. It then tests the returned rows by exact page name, and for some names by module name too.
 * Flags are filled only when roleId is above 3; otherwise the freshly constructed model is
 * returned untouched. Each call replaces the model held in the instance field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using ZalleLor.DAL;
using ZalleLor.Models;
using ZalleLor.Repository;

namespace ZalleLor.Utilities
{
    /// <summary>
    /// No setup call is needed before _DoRightsAction, because the constructor already wires up the
    /// repository the method reads from.
    /// </summary>
    public class PageAction
    {
        private IUsersRepository usersRepository;
        /// <summary>
        /// Reassigned at the start of every _DoRightsAction call, so it only reflects the latest
        /// call, and it is the same reference the method returns.
        /// </summary>
        PageRightsModel pageRightsModel = null;
        public PageAction()
        {
            // Every PageAction gets its own context, so rights read through two different
            // instances come from two separate contexts.
            usersRepository = new UsersRepository(new SQLDBContext());
        }
        /// <summary>
        /// Fetches the rights rows for the pair of user ids once and derives every flag from that
        /// one result. Each flag is true when at least one row matches, so duplicate rows count the
        /// same as a single row, and an empty result leaves every flag assigned below false.
        /// </summary>
        public PageRightsModel _DoRightsAction(int currentUserId, int publisherUserId, int roleId)
        {
            // If this returns null, the first Where call below throws ArgumentNullException, since
            // LINQ's Where rejects a null source.
            var liPageRightsDataModels = usersRepository.GetPageRights(currentUserId, publisherUserId);
            // A new model is made even when roleId is 3 or less, so callers always get a non-null
            // object. In that case its flags keep whatever values the model's constructor gives
            // them.
            pageRightsModel = new PageRightsModel();
            // Only roleId values above 3 have their flags looked up: roleId 4 takes this branch,
            // while roleId 3 returns the unfilled model.
            if (roleId > 3)
            {
                // Names are compared with string ==, which is exact and case-sensitive, so a row
                // named "add new student for public class" would not set this flag.
                pageRightsModel._add_new_student_for_public_class = liPageRightsDataModels.Where(x => x.PageName == "Add New Student for Public Class").Count() > 0;
                pageRightsModel._add_new_public_class = liPageRightsDataModels.Where(x => x.PageName == "Add New Public Class").Count() > 0;
                pageRightsModel._view_all_public_class = liPageRightsDataModels.Where(x => x.PageName == "View All Public Class").Count() > 0;
                pageRightsModel._edit_public_class = liPageRightsDataModels.Where(x => x.PageName == "Edit Public Class").Count() > 0;
                pageRightsModel._delete_public_class = liPageRightsDataModels.Where(x => x.PageName == "Delete Public Class").Count() > 0;
                pageRightsModel._save_public_class_in_draft = liPageRightsDataModels.Where(x => x.PageName == "Save Public Class in Draft").Count() > 0;
                pageRightsModel._public_class_preview = liPageRightsDataModels.Where(x => x.PageName == "Public Class Preview").Count() > 0;
                pageRightsModel._public_class_publish = liPageRightsDataModels.Where(x => x.PageName == "Public Class Publish").Count() > 0;
                pageRightsModel._view_subscribed_students = liPageRightsDataModels.Where(x => x.PageName == "View Subscribed Students").Count() > 0;
                pageRightsModel._activate_deactivate_subscribed_students = liPageRightsDataModels.Where(x => x.PageName == "Activate/Deactivate Subscribed Students").Count() > 0;


                pageRightsModel._add_new_private_class = liPageRightsDataModels.Where(x => x.PageName == "Add New Private Class").Count() > 0;
                pageRightsModel._view_all_private_class = liPageRightsDataModels.Where(x => x.PageName == "View All Private Class").Count() > 0;
                pageRightsModel._edit_private_class = liPageRightsDataModels.Where(x => x.PageName == "Edit Private Class").Count() > 0;
                pageRightsModel._delete_private_class = liPageRightsDataModels.Where(x => x.PageName == "Delete Private Class").Count() > 0;
                pageRightsModel._save_private_class_in_draft = liPageRightsDataModels.Where(x => x.PageName == "Save Private Class in Draft").Count() > 0;
                pageRightsModel._private_class_preview = liPageRightsDataModels.Where(x => x.PageName == "Private Class Preview").Count() > 0;
                pageRightsModel._private_class_publish = liPageRightsDataModels.Where(x => x.PageName == "Private Class Publish").Count() > 0;


                pageRightsModel._add_new_student_for_private_class = liPageRightsDataModels.Where(x => x.PageName == "Add New Student for Private Class").Count() > 0;
                // Edit Student and Delete Student exist under more than one module, so the module
                // name picks the flag. For example, a row {PageName "Edit Student", ModuleName
                // "Class Tools"} sets _class_edit_student but leaves _edit_student false.
                pageRightsModel._class_edit_student = liPageRightsDataModels.Where(x => x.PageName == "Edit Student" && x.ModuleName == "Class Tools").Count() > 0;
                pageRightsModel._class_delete_student = liPageRightsDataModels.Where(x => x.PageName == "Delete Student" && x.ModuleName == "Class Tools").Count() > 0;

                pageRightsModel._add_new_content = liPageRightsDataModels.Where(x => x.PageName == "Add New Content").Count() > 0;
                pageRightsModel._save_content_in_draft = liPageRightsDataModels.Where(x => x.PageName == "Save Content in Draft").Count() > 0;
                pageRightsModel._content_preview = liPageRightsDataModels.Where(x => x.PageName == "Content Preview").Count() > 0;
                pageRightsModel._content_publish = liPageRightsDataModels.Where(x => x.PageName == "Content Publish").Count() > 0;
                pageRightsModel._view_all_content_list = liPageRightsDataModels.Where(x => x.PageName == "View All Content List").Count() > 0;
                pageRightsModel._edit_content = liPageRightsDataModels.Where(x => x.PageName == "Edit Content").Count() > 0;
                pageRightsModel._delete_content = liPageRightsDataModels.Where(x => x.PageName == "Delete Content").Count() > 0;

                pageRightsModel._add_new_category = liPageRightsDataModels.Where(x => x.PageName == "Add New Category").Count() > 0;
                pageRightsModel._view_categories = liPageRightsDataModels.Where(x => x.PageName == "View Categories").Count() > 0;
                pageRightsModel._edit_category = liPageRightsDataModels.Where(x => x.PageName == "Edit Category").Count() > 0;
                pageRightsModel._delete_category = liPageRightsDataModels.Where(x => x.PageName == "Delete Category").Count() > 0;
                pageRightsModel._view_most_used_category = liPageRightsDataModels.Where(x => x.PageName == "View Most Used Category").Count() > 0;

                // These four require ModuleName "Students", which keeps them apart from the Class
                // Tools student flags set above even where the page names are identical.
                pageRightsModel._edit_student = liPageRightsDataModels.Where(x => x.PageName == "Edit Student" && x.ModuleName == "Students").Count() > 0;
                pageRightsModel._delete_student = liPageRightsDataModels.Where(x => x.PageName == "Delete Student" && x.ModuleName == "Students").Count() > 0;
                pageRightsModel._add_new_student = liPageRightsDataModels.Where(x => x.PageName == "Add New Student" && x.ModuleName == "Students").Count() > 0;
                pageRightsModel._view_student = liPageRightsDataModels.Where(x => x.PageName == "View Student" && x.ModuleName == "Students").Count() > 0;

                
                // The admin-user flags match on module "Admin Users" as well as page name, so an
                // "Add New User" row under any other module sets none of them.
                pageRightsModel._add_new_adminuser = liPageRightsDataModels.Where(x => x.PageName == "Add New User" && x.ModuleName == "Admin Users").Count() > 0;
                pageRightsModel._edit_adminuser = liPageRightsDataModels.Where(x => x.PageName == "Edit User" && x.ModuleName == "Admin Users").Count() > 0;
                pageRightsModel._delete_adminuser = liPageRightsDataModels.Where(x => x.PageName == "Delete User" && x.ModuleName == "Admin Users").Count() > 0;
                pageRightsModel._view_user = liPageRightsDataModels.Where(x => x.PageName == "View User" && x.ModuleName == "Admin Users").Count() > 0;
                // Set to false for every caller in this branch, without reading any row, so no
                // rights data can turn it on here.
                pageRightsModel._view_user_permission = false;

                
                // Quiz, question and report flags match on page name alone, so a row with one of
                // these names counts whatever module it belongs to.
                pageRightsModel._build_quiz = liPageRightsDataModels.Where(x => x.PageName == "Build Quiz").Count() > 0;
                pageRightsModel._save_quiz_in_draft = liPageRightsDataModels.Where(x => x.PageName == "Save Quiz in Draft").Count() > 0;
                pageRightsModel._preview_quiz = liPageRightsDataModels.Where(x => x.PageName == "Preview Quiz").Count() > 0;
                pageRightsModel._publish_quiz = liPageRightsDataModels.Where(x => x.PageName == "Publish Quiz").Count() > 0;
                pageRightsModel._view_all_quiz = liPageRightsDataModels.Where(x => x.PageName == "View All Quiz").Count() > 0;
                pageRightsModel._edit_quiz = liPageRightsDataModels.Where(x => x.PageName == "Edit Quiz").Count() > 0;
                pageRightsModel._delete_quiz = liPageRightsDataModels.Where(x => x.PageName == "Delete Quiz").Count() > 0;

                
                pageRightsModel._add_question = liPageRightsDataModels.Where(x => x.PageName == "Add Question").Count() > 0;
                pageRightsModel._edit_question = liPageRightsDataModels.Where(x => x.PageName == "Edit Question").Count() > 0;
                pageRightsModel._view_question = liPageRightsDataModels.Where(x => x.PageName == "View Question").Count() > 0;
                pageRightsModel._delete_question = liPageRightsDataModels.Where(x => x.PageName == "Delete Question").Count() > 0;

                

                // The three report flags follow the same at-least-one-row test as the rest; a user
                // with no report rows gets all three false.
                pageRightsModel._view_quiz_reports = liPageRightsDataModels.Where(x => x.PageName == "View Quiz Reports").Count() > 0;
                pageRightsModel._view_student_reports = liPageRightsDataModels.Where(x => x.PageName == "View Student Reports").Count() > 0;
                pageRightsModel._view_exam_reports = liPageRightsDataModels.Where(x => x.PageName == "View Exam Reports").Count() > 0;


            }

            // Returns the object now held in the field; a later call on this instance builds a new
            // model and leaves this returned one unchanged.
            return pageRightsModel;

        }


    }

}
