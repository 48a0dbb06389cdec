/*
 * Gathers the page rights for the current account and copies each flag onto the ViewBag, so views
 * can show or hide actions; it also holds small format checks for email, digits-only text and
 * password confirmation. GetPageRights reads the user, publisher and role ids from accessAccount,
 * so that field must be set before it runs.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using ZalleLor.Models;
using ZalleLor.Utilities;

namespace ZalleLor.Controllers
{
    public partial class PublisherController : Controller
    {
        private PageRightsModel GetPageRights()
        {
            PageAction pg = new PageAction();
            PageRightsModel prm = new PageRightsModel();
            // Rights are looked up by the current user id, the publisher user id and the role id
            // together.
            prm = pg._DoRightsAction(accessAccount.CurrentUserId, accessAccount.PublisherUserId, accessAccount.RoleId);
            ViewBag._edit_student = prm._edit_student;
            ViewBag._delete_student = prm._delete_student;
            ViewBag._add_new_student = prm._add_new_student;
            ViewBag._add_new_adminuser = prm._add_new_adminuser;
            ViewBag._edit_adminuser = prm._edit_adminuser;
            ViewBag._delete_adminuser = prm._delete_adminuser;
            ViewBag._view_user_permission = prm._view_user_permission;
            ViewBag._add_new_private_class = prm._add_new_private_class;
            ViewBag._add_new_public_class = prm._add_new_public_class;
            ViewBag._view_all_private_class = prm._view_all_private_class;
            ViewBag._view_all_public_class = prm._view_all_public_class;
            ViewBag._add_question = prm._add_question;
            ViewBag._edit_question = prm._edit_question;
            ViewBag._view_question = prm._view_question;
            ViewBag._delete_question = prm._delete_question;
            ViewBag._view_student = prm._view_student;
            ViewBag._view_user = prm._view_user;
            ViewBag._add_new_content = prm._add_new_content;
            ViewBag._build_quiz = prm._build_quiz;
            ViewBag._view_all_content_list = prm._view_all_content_list;
            ViewBag._view_all_quiz = prm._view_all_quiz;
            // Returns the same model whose flags were just copied, so callers can also check
            // rights in code.
            return prm;
        }

        public static bool IsValidEmail(string email)
        {
            var regex =
                new Regex(@"^[-!#$%&'*+/0-9=?A-Z^_a-z{|}~](\.?[-!#$%&'*+/0-9=?A-Z^_a-z{|}~])*@[a-zA-Z](-?[a-zA-Z0-9])*(\.[a-zA-Z](-?[a-zA-Z0-9])*)+$");
            return regex.IsMatch(email);
        }
        public static bool IsNumeric(string number)
        {
            // Needs at least one digit, so empty text fails; "0123" passes, while "-5" and "1.5"
            // fail.
            var regex = new Regex("^[0-9]+$");
            return regex.IsMatch(number);
        }
        private bool IsPasswordMatch(string firstPassword, string secondPassword)
        {
            // The comparison is ordinal and case-sensitive, and two nulls count as a match.
            return firstPassword == secondPassword;
        }
        /// <summary>
        /// Read once when the type is initialized and shared by every controller instance.
        /// </summary>
        private static string mainFolder = GlobalSettings.UploadFolder;
    }
}
