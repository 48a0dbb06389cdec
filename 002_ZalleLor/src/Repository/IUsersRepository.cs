/*
 * Declares user account operations: lookups by email, id or role, creating, updating and deleting
 * users, roles, page rights and per-user rights, profile and password changes, and dashboard and
 * subscriber reports. Many members are overloads that differ only in parameter types, so the one
 * chosen depends on whether a caller passes Users, UserModel or RefUsers.
 */
using ZalleLor.Models;
using System.Collections.Generic;
using System.Net.Mail;
using ZalleLor.Utilities;

namespace ZalleLor.Repository
{
    public interface IUsersRepository
    {
        /// <summary>
        /// GetUser has three overloads: email alone returns a UserListModel, email with password
        /// returns a Users entity, and publisher user id with role id returns a sequence.
        /// </summary>
        UserListModel GetUser(string email);
        Users GetUser(string email, string password);
        Users GetUserbyEmail(string email);
        Users GetUserByID(int id);
        IEnumerable<Users> GetUser(int publisherUserId, int roleId);
        IEnumerable<Users> GetUsers();
        UserListModel GetUserDetail(string email, string password);
        IEnumerable<UserListModel> GetUserList(int publisherUserId, string roleGroup);
        IEnumerable<Roles> GetUserRoles(string roleGroup);
        IEnumerable<UserListModel> GetUsersSearchResults(int accessAccountId, string searchquery, int roleId);
        UserListModel GetUserbyId(int id);
        UserListModel GetUsersbyIdandcurrentuserid(int id, int cid, int rid);
        /// <summary>
        /// InsertUser and UpdateUser each accept either Users or UserModel, and write members
        /// report their result as bool.
        /// </summary>
        bool InsertUser(Users model);
        bool InsertRefUser(UserModel model);
        bool InsertUser(UserModel model);
        bool RegistrationUserInsert(UserModel model);
        bool UpdateUser(Users users);
        bool UpdateUser(UserModel model);
        /// <summary>
        /// Besides the target userid, the call passes the current user and a role.
        /// </summary>
        bool DeleteUser(int userid, int CurrentUser, int Role);
        bool UpdateUser(RefUsers refuser);
        RefUsers GetUserRow(int pid, int cid);
        bool SearchEmail(UserModel model);
        UserListModel GetUserListonEmailAdmin(int publisherUserId, UserModel model);
        UserListModel GetUserListonEmailStudent(int publisherUserId, UserModel model);
        /// <summary>
        /// Page rights are requested for a user within one publisher's account.
        /// </summary>
        List<PageRightDataModel> GetPageRights(int currentUserId, int publisherUserId);
        IEnumerable<UserListModel> GetUsersbyRole(int publisherUserId, int roleId);
        IEnumerable<Rights> GetRights();
        IEnumerable<PageRightDataModel> GetModules();
        IEnumerable<Roles> GetSignUpRoles();
        IEnumerable<Rights> GetUserRights(int userId);

        bool IsValidUser(string emailId, int publisherId);
        /// <summary>
        /// Rights are passed as a list of right ids for one user under one publisher.
        /// </summary>
        bool SaveUserRights(int userId, int publisherUserId, List<int> rightid);
        void Save();
        IEnumerable<Users> GetAllStudents(int publisherUserId);
        Users GetMyProfileInfo(int userId);
        bool MyProfileUpdate(Users userInfo);
        Users GetAccountByPassword(int userId, string currentPassword);
        bool ChangePassword(ChangePasswordModel model);


        /// <summary>
        /// Overview and new-student reports take their date ranges as strings.
        /// </summary>
        IEnumerable<StudentExamOverviewModel> GetStudentExamOverView(int loggedId, string FromDate, string ToDate);
        IEnumerable<StudentExamOverviewModel> GetStudentExamOverviewByQuiz(int logged_userId,int quizid,string FromDate,string ToDate);
        IEnumerable<NewStudent> GetNewStudent(int logged_userId, string FromDate, string ToDate);
        List<DashboardRoles> DashboardRoles(int PublisherId);

        AccessModel GetRoleAccessDetails(int publisherId, int currentUserId, int roleId);
        List<SubscribersList> SubscribersList(int PublisherId);
        List<SubcribedClasses> SubcribedClasses(int UserId,int PublisherId);
        /// <summary>
        /// Results are requested per class and student pair.
        /// </summary>
        List<SubcribedContentResult> SubcribedContentResult(int ClassId, int StudentId);
    }
}
