/*
 * Defines plain data holders for user administration and student quiz results. UserModel bundles
 * one user record, role and user lists, form state and several lists of per-student content, quiz
 * and subscription rows, while the other classes describe single rows of such lists. Every
 * property reads and writes its backing field directly, with no validation, defaulting or derived
 * values, so whatever a caller assigns is exactly what later readers see. Nothing here creates a
 * collection, so each list stays null until a caller assigns one, and numeric value fields start
 * at 0.
 */
using System;
using System.Net.Mail;
using System.Collections.Generic;

using ZalleLor.Models;


namespace ZalleLor.Models
{
    /// <summary>
    /// Aggregates everything one user screen may need into a single object. Nothing ties its
    /// members together: UserListonemail need not appear in UserList, and setting one member never
    /// changes another.
    /// </summary>
    public class UserModel
    {
        /// <summary>
        /// User and RefUser are independent references; assigning one leaves the other as it was,
        /// and neither is checked against the entries of UserList.
        /// </summary>
        private Users usr;
        private RefUsers ref_usr;
        private string usrmodel;
        /// <summary>
        /// Stored as given. If a caller assigns a deferred LINQ query rather than a materialised
        /// list, each enumeration by a reader runs that query again.
        /// </summary>
        private IEnumerable<Roles> roleList;
        private IEnumerable<UserListModel> userList;
        private UserListModel userListonemail;        
        private PageRightsModel pageRightsList;
        /// <summary>
        /// ConfirmPassword, EditPassword and userpassword are three separate strings. No member of
        /// this class compares them, so matching a confirmation against a new password has to
        /// happen wherever these values are read.
        /// </summary>
        private string confirmPassword;
        private string editPassword;
        /// <summary>
        /// ValidationMessage and ValidationMessageType are free-form strings. The type is not
        /// limited to any set of values here, and a null or empty type is stored unchanged.
        /// </summary>
        private string validationMessage;
        private string validationMessageType;
        /// <summary>
        /// These four flags are nullable, so each has three states: null when never set, true and
        /// false. A check such as AddUser == true treats null like false, whereas AddUser != false
        /// treats null like true, so readers must choose the comparison with care.
        /// </summary>
        private bool? addUser;
        private bool? addnewuser;
        private bool? edit;
        private bool? display;
        private string requestMail;
        /// <summary>
        /// Unlike the nullable flags above, this plain bool cannot be left unset. A new UserModel
        /// reports false until a caller sets it, whatever RequestMail holds.
        /// </summary>
        private bool requestMailEnabled;
        private string userPassword;
        
        /// <summary>
        /// None of these lists is created by the class, so calling Add on OverViewContStudent of a
        /// fresh model throws a NullReferenceException until a list is assigned. Assigning stores
        /// the caller's list reference, so later changes through either reference are seen by both.
        /// </summary>
        private List<OverViewContentStudent> overViewContentStudent;
        private List<StudentContent> studentCont;
        private List<StudentQuestionAnswer> studentQuizResult;
        private List<SubscribersList> subscribtionList;
        private List<SubcribedClasses> subcribedClasses;
        private List<SubcribedContentResult> subcribedContentResult;
        /// <summary>
        /// A plain int defaulting to 0, so an order that was never set cannot be told apart from an
        /// explicit 0, and no range check stops negative values.
        /// </summary>
        private int questionOrder;

        
        public Users User
        {
            get { return usr; }
            set { usr = value; }
        }

        public RefUsers RefUser
        {
            get { return ref_usr; }
            set { ref_usr = value; }
        }

        public string Usrmodel
        {
            get { return usrmodel; }
            set { usrmodel = value; }
        }
        public IEnumerable<Roles> RoleList
        {
            get { return roleList; }
            set { roleList = value; }
        }
        public IEnumerable<UserListModel> UserList
        {
            get { return userList; }
            set { userList = value; }
        }
        public UserListModel UserListonemail
        {
            get { return userListonemail; }
            set { userListonemail = value; }
        }
        public PageRightsModel PageRightsList
        {
            get { return pageRightsList; }
            set { pageRightsList = value; }
        }
        
        public string ConfirmPassword
        {
            get { return confirmPassword; }
            set { confirmPassword = value; }
        }
        public string EditPassword
        {
            get { return editPassword; }
            set { editPassword = value; }
        }        
        public string ValidationMessage
        {
            get { return validationMessage; }
            set { validationMessage = value; }
        }
        public string ValidationMessageType
        {
            get { return validationMessageType; }
            set { validationMessageType = value; }
        }

        public bool? AddUser
        {
            get { return addUser; }
            set { addUser = value; }
        }

        public bool? AddNewUser
        {
            get { return addnewuser; }
            set { addnewuser = value; }
        }

        public bool? Edit
        {
            get { return edit; }
            set { edit = value; }
        }

        public bool? Display
        {
            get { return display; }
            set { display = value; }
        }

        public string RequestMail
        {
            get { return requestMail; }
            set { requestMail = value; }
        }

        public bool IsRequestMailEnabled
        {
            get { return requestMailEnabled; }
            set { requestMailEnabled = value; }
        }

        public string userpassword
        {
            get { return this.userPassword; }
            set { this.userPassword = value; }
        }

        public List<OverViewContentStudent> OverViewContStudent
        {
            get { return overViewContentStudent; }
            set { overViewContentStudent = value; }
        }

        public List<StudentContent> StudentCont
        {
            get { return studentCont; }
            set { studentCont = value; }
        }        
        
        public List<StudentQuestionAnswer> StudentQuizResult
        {
            get { return studentQuizResult; }
            set { studentQuizResult = value; }
        }

        public List<SubscribersList> SubscribtionList
        {
            get { return subscribtionList; }
            set { subscribtionList = value; }
        }

        public List<SubcribedClasses> SubcribedClasses
        {
            get { return subcribedClasses; }
            set { subcribedClasses = value; }
        }

        public List<SubcribedContentResult> SubcribedContentResult
        {
            get { return subcribedContentResult; }
            set { subcribedContentResult = value; }
        }

        public int QuestionOrder
        {
            get { return questionOrder; }
            set { questionOrder = value; }
        }
    }

    /// <summary>
    /// Describes one student's outcome for one content item. It carries the whole Users record in
    /// StudentForm rather than an id, and its score field is PercentageScored where StudentContent
    /// has Scored; no conversion between the two exists here.
    /// </summary>
    public class OverViewContentStudent
    {
        private int contentId;
        private Users studentForm;
        /// <summary>
        /// Both timestamps are nullable, so a row can exist with no start or end time, and nothing
        /// here requires QuizEndTime to be later than ExamAttendedOn.
        /// </summary>
        private DateTime? examAttendedOn;
        private DateTime? quizEndTime;
        /// <summary>
        /// Attempt and PercentageScored accept any int, so values such as 0 attempts or a score of
        /// 150 or -3 are stored as given; bounds must be kept by whoever fills the row.
        /// </summary>
        private int attempt;
        private int percentageScored;
        private string result;
        private int quizReportId;
        public int ContentId
        {
            get { return contentId; }
            set { contentId = value; }
        }

        public Users StudentForm
        {
            get { return studentForm; }
            set { studentForm = value; }
        }
        public DateTime? ExamAttendedOn
        {
            get { return examAttendedOn; }
            set { examAttendedOn = value; }
        }
        public DateTime? QuizEndTime
        {
            get { return quizEndTime; }
            set { quizEndTime = value; }
        }
        public int Attempt
        {
            get { return attempt; }
            set { attempt = value; }
        }
        public int PercentageScored
        {
            get { return percentageScored; }
            set { percentageScored = value; }
        }
        public string Result
        {
            get { return result; }
            set { result = value; }
        }
        public int QuizReportId
        {
            get { return quizReportId; }
            set { quizReportId = value; }
        }
    }
    /// <summary>
    /// Row for one student and one content item with a sequence of class names. It repeats the quiz
    /// outcome fields of OverViewContentStudent but identifies the student by StudentId instead of
    /// a full Users record.
    /// </summary>
    public class StudentContent
    {
        private int studentId;
        private int contentId;
        private string contentName;
        /// <summary>
        /// Null until assigned; a reader that enumerates ClassNames without a null check fails on a
        /// row where no sequence was set.
        /// </summary>
        private IEnumerable<string> classNames;
        
        private DateTime? examAttendedOn;
        private DateTime? quizEndTime;
        private int attempt;
        private int scored;
        private string result;        
        private int quizReportId;

        public int StudentId
        {
            get { return studentId; }
            set { studentId = value; }
        }
        public int ContentId
        {
            get { return contentId; }
            set { contentId = value; }
        }
        public string ContentName
        {
            get { return contentName; }
            set { contentName = value; }
        }
        public IEnumerable<string> ClassNames
        {
            get { return classNames; }
            set { classNames = value; }
        }
        
        public DateTime? ExamAttendedOn
        {
            get { return examAttendedOn; }
            set { examAttendedOn = value; }
        }

        public DateTime? QuizEndTime
        {
            get { return quizEndTime; }
            set { quizEndTime = value; }
        }


        public int Attempt
        {
            get { return attempt; }
            set { attempt = value; }
        }

        public int Scored
        {
            get { return scored; }
            set { scored = value; }
        }

        public string Result
        {
            get { return result; }
            set { result = value; }
        }

        public int QuizReportId
        {
            get { return quizReportId; }
            set { quizReportId = value; }
        }
    }

    /// <summary>
    /// Holds one question together with the chosen and correct answers. IsCorrectAnswer is stored,
    /// not computed: with UserSelectAnswerId 5 and CorrectAnswerId 5 it still reads null until a
    /// caller sets it, so the ids and the flag can disagree if only one side is updated.
    /// </summary>
    public class StudentQuestionAnswer
    {
        private int questionId;        
        private string questionDescription;
        /// <summary>
        /// QuestionTypeId and Status are nullable ints with no fixed set of values in this class,
        /// so null is the only way to tell a missing value from a recorded one.
        /// </summary>
        private int? questionTypeId;
        private int? status;
        private DateTime? createdDate;
        private DateTime? modifiedDate;
        private IEnumerable<QuestionAnswers> answers;

        /// <summary>
        /// The answer ids are non-nullable ints, so 0 stands both for no answer and for a real id
        /// 0. The matching Value strings are kept separately and are not looked up from Answers.
        /// </summary>
        private int userSelectAnswerId;
        private int correctAnswerId;
        private string correctAnswerValue;
        private string userSelectAnswerValue;

        private IEnumerable<QuestionImages> questionImage;

        private int questionAnswerInfoId;
        private bool? isCorrectAnswer;

        public int QuestionId
        {
            get { return questionId; }
            set { questionId = value; }
        }
        
        public string QuestionDescription
        {
            get { return questionDescription; }
            set { questionDescription = value; }
        }
        public int? QuestionTypeId
        {
            get { return questionTypeId; }
            set { questionTypeId = value; }
        }
        public int? Status
        {
            get { return status; }
            set { status = value; }
        }
        public DateTime? CreatedDate
        {
            get { return createdDate; }
            set { createdDate = value; }
        }
        public DateTime? ModifiedDate
        {
            get { return modifiedDate; }
            set { modifiedDate = value; }

        }
        /// <summary>
        /// Answers and QuestionImage are stored as given and may be null, so a view that enumerates
        /// them must handle a question with no answers or images assigned.
        /// </summary>
        public IEnumerable<QuestionAnswers> Answers
        {
            get { return answers; }
            set { answers = value; }
        }

        public int UserSelectAnswerId
        {
            get { return userSelectAnswerId; }
            set { userSelectAnswerId = value; }
        }
        public int CorrectAnswerId
        {
            get { return correctAnswerId; }
            set { correctAnswerId = value; }
        }
        public string CorrectAnswerValue
        {
            get { return correctAnswerValue; }
            set { correctAnswerValue = value; }
        }

        public string UserSelectAnswerValue
        {
            get { return userSelectAnswerValue; }
            set { userSelectAnswerValue = value; }
        }

        public IEnumerable<QuestionImages> QuestionImage
        {
            get { return questionImage; }
            set { questionImage = value; }
        }
        public int QuestionAnswerInfoId
        {
            get { return questionAnswerInfoId; }
            set { questionAnswerInfoId = value; }
        }

        public bool? IsCorrectAnswer
        {
            get { return isCorrectAnswer; }
            set { isCorrectAnswer = value; }
        }
    }

    /// <summary>
    /// Flat row describing one user together with one role and one parent and child relation,
    /// suited to list displays. It holds no Users reference, so changing a Users object elsewhere
    /// does not change a row already filled.
    /// </summary>
    public class UserListModel
    {
        private int userId;
        private string email;
        private string password;
        private string firstName;
        private string lastName;
        private string companyName;
        private string companyLogo;
        /// <summary>
        /// Audit and status fields use System.Nullable, so null means not recorded, while the
        /// relation and role ids further down are plain ints where 0 also means not set.
        /// </summary>
        private System.Nullable<System.DateTime> forgotPassTokenReq;
        private System.Nullable<int> userTypeId;
        private System.Nullable<bool> userStatus;
        private System.Nullable<System.DateTime> createdDate;
        private System.Nullable<int> createdUserId;
        private System.Nullable<System.DateTime> modifiedDate;
        private System.Nullable<int> modifiedUserId;
        /// <summary>
        /// RefUserId, ParentUserId and ChildUserId default to 0. Since a relation to a user with id
        /// 0 would look the same, a caller that must tell a missing relation from a real one cannot
        /// rely on these fields alone.
        /// </summary>
        private int refUserId;
        private int parentUserId;
        private int childUserId;
        private int roleId;
        private string roleName;
       
        
        public int UserId
        {
            get { return userId; }
            set { userId = value; }
        }


        public string Email
        {
            get { return email; }
            set { email = value; }
        }


        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public string FirstName
        {
            get { return firstName; }
            set { firstName = value; }
        }


        public string LastName
        {
            get { return lastName; }
            set { lastName = value; }
        }


        public string CompanyName
        {
            get { return companyName; }
            set { companyName = value; }
        }


        public string CompanyLogo
        {
            get { return companyLogo; }
            set { companyLogo = value; }
        }


        public System.Nullable<System.DateTime> ForgotPassTokenReq
        {
            get { return forgotPassTokenReq; }
            set { forgotPassTokenReq = value; }
        }

        public System.Nullable<int> UserTypeId
        {
            get { return userTypeId; }
            set { userTypeId = value; }
        }


        public System.Nullable<bool> UserStatus
        {
            get { return userStatus; }
            set { userStatus = value; }
        }

        public System.Nullable<System.DateTime> CreatedDate
        {
            get { return createdDate; }
            set { createdDate = value; }
        }


        public System.Nullable<int> CreatedUserId
        {
            get { return createdUserId; }
            set { createdUserId = value; }
        }
        
        public System.Nullable<System.DateTime> ModifiedDate
        {
            get { return modifiedDate; }
            set { modifiedDate = value; }
        }
        

        public System.Nullable<int> ModifiedUserId
        {
            get { return modifiedUserId; }
            set { modifiedUserId = value; }
        }
        
        public int RefUserId
        {
            get { return refUserId; }
            set { refUserId = value; }
        }
        public int ParentUserId
        {
            get { return parentUserId; }
            set { parentUserId = value; }
        }
        public int ChildUserId
        {
            get { return childUserId; }
            set { childUserId = value; }
        }
        /// <summary>
        /// RoleId and RoleName are set independently; nothing here keeps the name in step with the
        /// id, so a row can carry RoleId 3 with any RoleName or none.
        /// </summary>
        public int RoleId
        {
            get { return roleId; }
            set { roleId = value; }
        }
        public string RoleName
        {
            get { return roleName; }
            set { roleName = value; }
        }
       }
}
