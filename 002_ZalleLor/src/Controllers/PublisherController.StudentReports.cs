/*
 * Builds the model and ViewBag data for two paged student views in the publisher area: one
 * student's questions and answers for a quiz report, and the list of contents a student has worked
 * on. Each loader first fetches the full list from the repository and sets the menu, overview and
 * link-parameter values. It then reads the "page" query value and passes the full count to
 * PopulatePagingData. Only after that does it trim the model list to a six-item page. The count
 * must be taken before trimming, or paging would never see more than six rows.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ZalleLor.Models;
using ZalleLor.Repository;
using System.Net.Mail;
using System.Web.UI;
using System.Data.Entity;
using System.Drawing.Imaging;

namespace ZalleLor.Controllers
{
    public partial class PublisherController : Controller
    {
        //Method to load StudentQues & Ans Overview

         void LoadStudentQuizReport(UserModel model, int QuizReportId, int ClassId, int ContentId)
         {
             int PageNo = 1;
             Users  Student = new Users();
             Student = ContentRepository.StudentbyQuizRptId(QuizReportId);
             ViewBag.ContentStudent = Student.FirstName + " " + Student.LastName;
             ViewBag.StudentId = Student.UserId;
             ViewBag.QuizReportId = QuizReportId;

             //Model content
             model.StudentQuizResult = ContentRepository.StudentQuizResult(QuizReportId);

             // A ContentId of zero means the report was opened from the People menu rather than
             // from a class dashboard, so the content title is looked up from the quiz report
             // instead.
             if(ContentId != 0)
             {
                 SetMenuProperties("Dashboard", "", "");
                 Classes classobj = ContentRepository.GetClassbyId(Convert.ToInt32(ClassId));
                 string ContentTitle = ContentRepository.GetContentTitle(ContentId);
                 ViewBag.ClassId = Convert.ToInt32(ClassId);
                 ViewBag.ContentId = ContentId;
                 SetOverviewProperties(classobj.ClassName, ContentTitle, ViewBag.ContentStudent, "Question and Answers(" + model.StudentQuizResult.Count() + ")");
                 // ViewBag.Parameter is appended to the paging links, so every later page keeps
                 // the same report, content and class.
                 ViewBag.Parameter = "&QuizReportId=" + QuizReportId + "&ContentId=" + ContentId + "&ClassId=" + ClassId;
             }
             else
             {
                 Contents contentobj = ContentRepository.ContentbyQuizRptId(QuizReportId);
                 if (contentobj != null)
                 {
                     SetOverviewProperties("", contentobj.ContentTitle, ViewBag.ContentStudent, "Question and Answers(" + model.StudentQuizResult.Count() + ")");
                 }
                 SetMenuProperties("People", "", "Student");
                 ViewBag.Parameter = "&QuizReportId=" + QuizReportId;
             }

             ViewBag.Title = "ZalleLor - Question and Answers";

             // If "page" is present but not a number, TryParse sets PageNo to 0, which falls into
             // the first-page branch below.
             if (Request.QueryString["page"] != null)
             {
                 int.TryParse(Request.QueryString["page"].ToString(), out PageNo);
             }

             PopulatePagingData(model.StudentQuizResult.Count(), "Publisher", "StudentOverview", PageNo);

             if (PageNo > 1)
             {
                 // QuestionOrder is the number of the first question on the page. For page 3 it is
                 // 6*2+1 = 13, and Skip(12).Take(6) then shows questions 13 to 18.
                 model.QuestionOrder = ((6 * (PageNo - 1)) + 1);
                 model.StudentQuizResult = model.StudentQuizResult.Skip(6 * (PageNo - 1)).Take(6).ToList();
             }
             else
             {
                 model.StudentQuizResult = model.StudentQuizResult.Take(6).ToList();
                 model.QuestionOrder = PageNo;
             }

         }

         /// <summary>
         /// Fills model.StudentCont with the student's contents under the current publisher and
         /// shows them six per page, with no QuestionOrder.
         /// </summary>
         void LoadContentbyStudent(UserModel model, int StudentId)
         {
             int PageNo = 1;

             //get Content model
             model.StudentCont = ContentRepository.GetContentsbyStudentId(StudentId, accessAccount.PublisherUserId);
             UserListModel UserObj = usersRepository.GetUserbyId(StudentId);
             
             //VIEWBAG
             ViewBag.StudentId = StudentId;

             ViewBag.StudentName = UserObj.FirstName + " " + UserObj.LastName;
             SetMenuProperties("People", "", "Student");
             ViewBag.Parameter = "&StudentId=" + StudentId;
             // The overview counts distinct ContentId values, while paging below counts every row,
             // so the two figures differ whenever a content appears in more than one row.
             SetOverviewProperties("", "", "Contents(" + model.StudentCont.GroupBy(p => p.ContentId).Count() + ")", "");
            
            //PAGING
             if (Request.QueryString["page"] != null)
             {
                 int.TryParse(Request.QueryString["page"].ToString(), out PageNo);
             }

             PopulatePagingData(model.StudentCont.Count(), "Publisher", "StudentOverview", PageNo);

             if (PageNo > 1)
             {
                 model.StudentCont = model.StudentCont.Skip(6 * (PageNo - 1)).Take(6).ToList();
             }
             else
             {
                 model.StudentCont = model.StudentCont.Take(6).ToList();
             }
             ViewBag.Title = "ZalleLor - AllContent";
         }
    }
}
