/*
 * Declares the data operations for classes: loading a class, the contents and students that belong
 * to a user or are assigned to a class, saving and deleting, access checks and class listings. It
 * extends IDisposable, so callers can release an implementation with a using block.
 */
using System;
using System.Collections.Generic;
using ZalleLor.Models;

namespace ZalleLor.Repository
{
    public interface IClassRepository:IDisposable
    {
        Classes GetMyClass(int classId);
        List<Contents> GetMyContents(int userId);
        List<Contents> GetAssignedContents(int classId);
        List<Users> GetMyStudents(int userId);
        List<Users> GetAssignedStudents(int classId);
        /// <summary>
        /// Returns a nullable int, so callers must handle a missing value before using the id.
        /// </summary>
        int? GetUserIdByMail(string email);
        List<Contents> GetContentList(List<int> previewContentIdList);
        int SaveClass(BuildClassModel classModel);
        bool CheckValidUser(string email, int currentUserId, int publisherUserId);
        AccessModel GetAccessDetails(string requestCode, string accessPwd, int _accessAttemptLimit);
        List<ClassListModel> GetAllClassList(int userId, string searchquery, PageRightsModel pageRightsModel);
        bool DeleteClass(int classId);
        List<DashboardPostContent> DashboardGetAssignedClasses(int AssignedUserId);
        void Save();
    }
}
