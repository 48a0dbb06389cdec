/*
 * Plain data-holding classes for the application's views: permission flags, module and page names,
 * user-permission screens, subscription pairings, a form for building a class, and a paged list of
 * classes. Each class stores private fields behind get/set properties that contain no logic, so
 * nothing here validates, derives or keeps values in step with each other. PageRightsModel is
 * nested inside UserPermissionsModel, BuildClassModel and AllClassModel. In each of them that
 * reference starts null until a caller assigns an instance. Reference-typed members start null and
 * value-typed members start at their language defaults; the only exception is the permission
 * flags, which are each initialized to true.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace ZalleLor.Models
{
    /// <summary>
    /// One yes/no flag per action a user may take on content, categories, classes, students,
    /// quizzes, questions, admin users, reports and users. Every backing field is initialized to
    /// true, so a newly constructed instance permits every action. Restrictions appear only after a
    /// caller sets the matching property to false. A new flag should copy the same
    /// field-plus-property pattern and be given an explicit initializer, because a bool with no
    /// initializer starts false and would deny that action by default.
    /// </summary>
    public class PageRightsModel
    {
        /// <summary>
        /// Each backing field ends in _value, and its property has the same name without that
        /// suffix. The leading underscore is part of the public property name, so anything that
        /// reads or binds these properties by name has to use them exactly as written.
        /// </summary>
        private bool _add_new_content_value = true;

        public bool _add_new_content
        {
            get { return _add_new_content_value; }
            set { _add_new_content_value = value; }
        }

        private bool _save_content_in_draft_value = true;

        public bool _save_content_in_draft
        {
            get { return _save_content_in_draft_value; }
            set { _save_content_in_draft_value = value; }
        }

        /// <summary>
        /// Preview and publish are independent flags, so a caller can allow previewing content
        /// while denying publishing it, or the other way round.
        /// </summary>
        private bool _content_preview_value = true;

        public bool _content_preview
        {
            get { return _content_preview_value; }
            set { _content_preview_value = value; }
        }

        private bool _content_publish_value = true;

        public bool _content_publish
        {
            get { return _content_publish_value; }
            set { _content_publish_value = value; }
        }

        /// <summary>
        /// Viewing the full content list, editing content and deleting content are separate flags;
        /// clearing one of them does not affect the others.
        /// </summary>
        private bool _view_all_content_list_value = true;

        public bool _view_all_content_list
        {
            get { return _view_all_content_list_value; }
            set { _view_all_content_list_value = value; }
        }

        private bool _edit_content_value = true;

        public bool _edit_content
        {
            get { return _edit_content_value; }
            set { _edit_content_value = value; }
        }

        private bool _delete_content_value = true;

        public bool _delete_content
        {
            get { return _delete_content_value; }
            set { _delete_content_value = value; }
        }

        /// <summary>
        /// The category rights start here. Each is a separate field with its own true default;
        /// nothing groups them, so all of them have to be cleared one by one to deny category
        /// access entirely.
        /// </summary>
        private bool _add_new_category_value = true;

        public bool _add_new_category
        {
            get { return _add_new_category_value; }
            set { _add_new_category_value = value; }
        }

        private bool _view_categories_value = true;

        public bool _view_categories
        {
            get { return _view_categories_value; }
            set { _view_categories_value = value; }
        }

        private bool _edit_category_value = true;

        public bool _edit_category
        {
            get { return _edit_category_value; }
            set { _edit_category_value = value; }
        }

        private bool _delete_category_value = true;

        public bool _delete_category
        {
            get { return _delete_category_value; }
            set { _delete_category_value = value; }
        }

        private bool _view_most_used_category_value = true;

        public bool _view_most_used_category
        {
            get { return _view_most_used_category_value; }
            set { _view_most_used_category_value = value; }
        }

        /// <summary>
        /// Public-class rights come next and mirror the private-class rights further down. The two
        /// sets are independent, so a right can be granted for public classes and denied for
        /// private ones.
        /// </summary>
        private bool _add_new_public_class_value = true;

        public bool _add_new_public_class
        {
            get { return _add_new_public_class_value; }
            set { _add_new_public_class_value = value; }
        }

        private bool _view_all_public_class_value = true;

        public bool _view_all_public_class
        {
            get { return _view_all_public_class_value; }
            set { _view_all_public_class_value = value; }
        }

        private bool _edit_public_class_value = true;

        public bool _edit_public_class
        {
            get { return _edit_public_class_value; }
            set { _edit_public_class_value = value; }
        }

        private bool _delete_public_class_value = true;

        public bool _delete_public_class
        {
            get { return _delete_public_class_value; }
            set { _delete_public_class_value = value; }
        }

        private bool _save_public_class_in_draft_value = true;

        public bool _save_public_class_in_draft
        {
            get { return _save_public_class_in_draft_value; }
            set { _save_public_class_in_draft_value = value; }
        }

        private bool _public_class_preview_value = true;

        public bool _public_class_preview
        {
            get { return _public_class_preview_value; }
            set { _public_class_preview_value = value; }
        }

        private bool _public_class_publish_value = true;

        public bool _public_class_publish
        {
            get { return _public_class_publish_value; }
            set { _public_class_publish_value = value; }
        }

        /// <summary>
        /// Viewing subscribed students and activating or deactivating them are separate rights, so
        /// read-only access to the subscriber list is possible.
        /// </summary>
        private bool _view_subscribed_students_value = true;

        public bool _view_subscribed_students
        {
            get { return _view_subscribed_students_value; }
            set { _view_subscribed_students_value = value; }
        }

        /// <summary>
        /// A single flag covers both activating and deactivating a subscribed student; the two
        /// directions cannot be granted separately.
        /// </summary>
        private bool _activate_deactivate_subscribed_students_value = true;

        public bool _activate_deactivate_subscribed_students
        {
            get { return _activate_deactivate_subscribed_students_value; }
            set { _activate_deactivate_subscribed_students_value = value; }
        }

        /// <summary>
        /// Private-class rights have the same shape as the public-class set, with their own draft,
        /// preview and publish flags.
        /// </summary>
        private bool _add_new_private_class_value = true;

        public bool _add_new_private_class
        {
            get { return _add_new_private_class_value; }
            set { _add_new_private_class_value = value; }
        }

        private bool _view_all_private_class_value = true;

        public bool _view_all_private_class
        {
            get { return _view_all_private_class_value; }
            set { _view_all_private_class_value = value; }
        }

        private bool _edit_private_class_value = true;

        public bool _edit_private_class
        {
            get { return _edit_private_class_value; }
            set { _edit_private_class_value = value; }
        }

        private bool _delete_private_class_value = true;

        public bool _delete_private_class
        {
            get { return _delete_private_class_value; }
            set { _delete_private_class_value = value; }
        }

        private bool _save_private_class_in_draft_value = true;

        public bool _save_private_class_in_draft
        {
            get { return _save_private_class_in_draft_value; }
            set { _save_private_class_in_draft_value = value; }
        }

        private bool _private_class_preview_value = true;

        public bool _private_class_preview
        {
            get { return _private_class_preview_value; }
            set { _private_class_preview_value = value; }
        }

        private bool _private_class_publish_value = true;

        public bool _private_class_publish
        {
            get { return _private_class_publish_value; }
            set { _private_class_publish_value = value; }
        }

        /// <summary>
        /// This is one of three separate add-student flags, together with
        /// _add_new_student_for_public_class and _add_new_student further down. Setting any one of
        /// them leaves the other two unchanged.
        /// </summary>
        private bool _add_new_student_for_private_class_value = true;

        public bool _add_new_student_for_private_class
        {
            get { return _add_new_student_for_private_class_value; }
            set { _add_new_student_for_private_class_value = value; }
        }

        /// <summary>
        /// Editing and deleting a student within a class have their own flags here, separate from
        /// _edit_student and _delete_student further down.
        /// </summary>
        private bool _class_edit_student_value = true;

        public bool _class_edit_student
        {
            get { return _class_edit_student_value; }
            set { _class_edit_student_value = value; }
        }

        private bool _class_delete_student_value = true;

        public bool _class_delete_student
        {
            get { return _class_delete_student_value; }
            set { _class_delete_student_value = value; }
        }

        /// <summary>
        /// Quiz rights follow the same build, draft, preview, publish, list, edit and delete
        /// pattern used for content and classes.
        /// </summary>
        private bool _build_quiz_value = true;

        public bool _build_quiz
        {
            get { return _build_quiz_value; }
            set { _build_quiz_value = value; }
        }

        private bool _save_quiz_in_draft_value = true;

        public bool _save_quiz_in_draft
        {
            get { return _save_quiz_in_draft_value; }
            set { _save_quiz_in_draft_value = value; }
        }

        private bool _preview_quiz_value = true;

        public bool _preview_quiz
        {
            get { return _preview_quiz_value; }
            set { _preview_quiz_value = value; }
        }

        private bool _publish_quiz_value = true;

        public bool _publish_quiz
        {
            get { return _publish_quiz_value; }
            set { _publish_quiz_value = value; }
        }

        private bool _view_all_quiz_value = true;

        public bool _view_all_quiz
        {
            get { return _view_all_quiz_value; }
            set { _view_all_quiz_value = value; }
        }

        private bool _edit_quiz_value = true;

        public bool _edit_quiz
        {
            get { return _edit_quiz_value; }
            set { _edit_quiz_value = value; }
        }

        private bool _delete_quiz_value = true;

        public bool _delete_quiz
        {
            get { return _delete_quiz_value; }
            set { _delete_quiz_value = value; }
        }

        /// <summary>
        /// Question-level rights are independent of the quiz-level rights above, so a caller could
        /// allow editing questions while denying editing the quiz that holds them.
        /// </summary>
        private bool _add_question_value = true;

        public bool _add_question
        {
            get { return _add_question_value; }
            set { _add_question_value = value; }
        }

        private bool _edit_question_value = true;

        public bool _edit_question
        {
            get { return _edit_question_value; }
            set { _edit_question_value = value; }
        }

        private bool _view_question_value = true;

        public bool _view_question
        {
            get { return _view_question_value; }
            set { _view_question_value = value; }
        }

        private bool _delete_question_value = true;

        public bool _delete_question
        {
            get { return _delete_question_value; }
            set { _delete_question_value = value; }
        }

        /// <summary>
        /// Admin-user management has add, edit and delete flags but no separate view flag in this
        /// group; _view_user and _view_user_permission appear at the end of the class.
        /// </summary>
        private bool _add_new_adminuser_value = true;

        public bool _add_new_adminuser
        {
            get { return _add_new_adminuser_value; }
            set { _add_new_adminuser_value = value; }
        }

        private bool _edit_adminuser_value = true;

        public bool _edit_adminuser
        {
            get { return _edit_adminuser_value; }
            set { _edit_adminuser_value = value; }
        }

        private bool _delete_adminuser_value = true;

        public bool _delete_adminuser
        {
            get { return _delete_adminuser_value; }
            set { _delete_adminuser_value = value; }
        }

        /// <summary>
        /// Quiz, student and exam reports each have their own view flag.
        /// </summary>
        private bool _view_quiz_reports_value = true;

        public bool _view_quiz_reports
        {
            get { return _view_quiz_reports_value; }
            set { _view_quiz_reports_value = value; }
        }

        private bool _view_student_reports_value = true;

        public bool _view_student_reports
        {
            get { return _view_student_reports_value; }
            set { _view_student_reports_value = value; }
        }

        private bool _view_exam_reports_value = true;

        public bool _view_exam_reports
        {
            get { return _view_exam_reports_value; }
            set { _view_exam_reports_value = value; }
        }

        /// <summary>
        /// This public-class add-student flag sits apart from its private-class counterpart near
        /// the middle of the class. Their positions in the class have no effect on behavior.
        /// </summary>
        private bool _add_new_student_for_public_class_value = true;

        public bool _add_new_student_for_public_class
        {
            get { return _add_new_student_for_public_class_value; }
            set { _add_new_student_for_public_class_value = value; }
        }

        /// <summary>
        /// These general student rights (add, edit, delete, view) are separate from the
        /// class-scoped student flags above.
        /// </summary>
        private bool _add_new_student_value = true;

        public bool _add_new_student
        {
            get { return _add_new_student_value; }
            set { _add_new_student_value = value; }
        }

        private bool _edit_student_value = true;

        public bool _edit_student
        {
            get { return _edit_student_value; }
            set { _edit_student_value = value; }
        }

        private bool _delete_student_value = true;

        public bool _delete_student
        {
            get { return _delete_student_value; }
            set { _delete_student_value = value; }
        }

        private bool _view_student_value = true;

        public bool _view_student
        {
            get { return _view_student_value; }
            set { _view_student_value = value; }
        }

        private bool _view_user_value = true;

        public bool _view_user
        {
            get { return _view_user_value; }
            set { _view_user_value = value; }
        }

        /// <summary>
        /// Viewing users and viewing user permissions are separate rights, so the permission screen
        /// can be hidden from someone who may still see the user list.
        /// </summary>
        private bool _view_user_permission_value = true;

        public bool _view_user_permission
        {
            get { return _view_user_permission_value; }
            set { _view_user_permission_value = value; }
        }
    }

    /// <summary>
    /// Pairs a module name with a page name. Both strings start null and nothing requires either
    /// one to be set.
    /// </summary>
    public class PageRightDataModel
    {
        private string _ModuleName;
        public string ModuleName
        {
            get { return _ModuleName; }
            set { _ModuleName = value; }
        }
        private string _PageName;
        public string PageName
        {
            get { return _PageName; }
            set { _PageName = value; }
        }
    }

    /// <summary>
    /// Gathers everything a user-permission screen works with: the rights flags, the users, the
    /// modules and pages, the rights and roles select lists, a feedback message and the selected
    /// role.
    /// </summary>
    public class UserPermissionsModel
    {
        /// <summary>
        /// Holds a single PageRightsModel, not a collection. It starts null, so the all-true
        /// defaults of that class apply only after an instance is assigned here; reading a flag
        /// through this property before then dereferences null.
        /// </summary>
        private PageRightsModel _PageRightsList;
        public PageRightsModel PageRightsList
        {
            get { return _PageRightsList; }
            set { _PageRightsList = value; }
        }

        /// <summary>
        /// Exposed as IEnumerable, so whatever sequence a caller assigns is kept as given. If a
        /// deferred query is assigned, it runs again each time the property is enumerated.
        /// </summary>
        private IEnumerable<UserListModel> _UsersList;
        public IEnumerable<UserListModel> UsersList
        {
            get { return _UsersList; }
            set { _UsersList = value; }
        }

        private IEnumerable<PageRightDataModel> _ModuleList;
        public IEnumerable<PageRightDataModel> ModuleList
        {
            get { return _ModuleList; }
            set { _ModuleList = value; }
        }

        /// <summary>
        /// RightList and AssignedRightSelectList share the Rights element type but are separate
        /// sequences. Nothing here ensures the assigned rights are a subset of the full list.
        /// </summary>
        private IEnumerable<Rights> _RightList;
        public IEnumerable<Rights> RightList
        {
            get { return _RightList; }
            set { _RightList = value; }
        }

        private IEnumerable<Rights> _AssignedRightSelectList;
        public IEnumerable<Rights> AssignedRightSelectList
        {
            get { return _AssignedRightSelectList; }
            set { _AssignedRightSelectList = value; }
        }

        /// <summary>
        /// The select list of user rights is typed by RefUsers rather than by Rights.
        /// </summary>
        private IEnumerable<RefUsers> _UserRightsSelectList;
        public IEnumerable<RefUsers> UserRightsSelectList
        {
            get { return _UserRightsSelectList; }
            set { _UserRightsSelectList = value; }
        }

        private IEnumerable<Roles> _RoleList;
        public IEnumerable<Roles> RoleList
        {
            get { return _RoleList; }
            set { _RoleList = value; }
        }

        /// <summary>
        /// Message text and message type are plain strings with no enum behind them. Which type
        /// values are meaningful is decided wherever they are set and read, and both start null.
        /// </summary>
        private string _ValidationMessage;
        public string ValidationMessage
        {
            get { return _ValidationMessage; }
            set { _ValidationMessage = value; }
        }

        private string _ValidationMessageType;
        public string ValidationMessageType
        {
            get { return _ValidationMessageType; }
            set { _ValidationMessageType = value; }
        }

        /// <summary>
        /// RoleId is a non-nullable int, so an unset role reads as 0 and cannot be told apart from
        /// a role whose id is actually 0.
        /// </summary>
        private int _RoleId;

        public int RoleId
        {
            get { return _RoleId; }
            set { _RoleId = value; }
        }
    }

    /// <summary>
    /// Pairs a Users record with the number of classes that user subscribes to. The count is
    /// stored, not computed from anything in this type, so whoever fills it has to keep it correct.
    /// </summary>
    public class SubscribersList
    {
        private Users _UserForm;
        public Users UserForm
        {
            get { return _UserForm; }
            set { _UserForm = value; }
        }

        private int _SubscribedClassCount;
        public int SubscribedClassCount
        {
            get { return _SubscribedClassCount; }
            set { _SubscribedClassCount = value; }
        }
    }

    /// <summary>
    /// Groups a class with a payment record and a subscription record. All three references start
    /// null, and nothing checks that they refer to the same class.
    /// </summary>
    public class SubcribedClasses
    {
        private Classes _ClassForm;
        public Classes ClassForm
        {
            get { return _ClassForm; }
            set { _ClassForm = value; }
        }

        private ClassPayment _ClassPaymentForm;
        public ClassPayment ClassPaymentForm
        {
            get { return _ClassPaymentForm; }
            set { _ClassPaymentForm = value; }
        }

        /// <summary>
        /// Property and field names are used as written; they differ in spelling from the
        /// ClassSubscription type they hold.
        /// </summary>
        private ClassSubscription _ClassSubscribtion;
        public ClassSubscription ClassSubscribtion
        {
            get { return _ClassSubscribtion; }
            set { _ClassSubscribtion = value; }
        }
    }

    /// <summary>
    /// Pairs a Contents record with a QuizReports record. Either one can stay null, for example
    /// content that has no report attached.
    /// </summary>
    public class SubcribedContentResult
    {
        private Contents _Content;
        public Contents Content
        {
            get { return _Content; }
            set { _Content = value; }
        }

        private QuizReports _QuizRptForm;
        public QuizReports QuizRptForm
        {
            get { return _QuizRptForm; }
            set { _QuizRptForm = value; }
        }
    }

    /// <summary>
    /// Backs a form for building a class. It carries the class itself, request-mail settings,
    /// preview content ids, available and assigned contents and students, removed students, rights
    /// flags and a feedback message.
    /// </summary>
    public class BuildClassModel
    {
        private Classes _ClassModel;
        public Classes ClassModel
        {
            get { return _ClassModel; }
            set { _ClassModel = value; }
        }

        /// <summary>
        /// The mail address and its enabled flag are independent: the flag can be true while the
        /// address is still null, and the flag starts false.
        /// </summary>
        private string _RequestMail;
        public string RequestMail
        {
            get { return _RequestMail; }
            set { _RequestMail = value; }
        }

        private bool _IsRequestMailEnabled;
        public bool IsRequestMailEnabled
        {
            get { return _IsRequestMailEnabled; }
            set { _IsRequestMailEnabled = value; }
        }

        /// <summary>
        /// Content ids for preview are held as ints, while SelectedItemId below holds strings, so
        /// converting between the two is left to whoever uses them.
        /// </summary>
        private List<int> _PreviewContentIdList;
        public List<int> PreviewContentIdList
        {
            get { return _PreviewContentIdList; }
            set { _PreviewContentIdList = value; }
        }

        /// <summary>
        /// These four counts are stored values, not computed from the matching lists. For example,
        /// assigning a three-item Available_ContentList leaves Available_ContentsList_Count at 0
        /// until a caller also sets it to 3.
        /// </summary>
        private int _Available_ContentsList_Count;
        public int Available_ContentsList_Count
        {
            get { return _Available_ContentsList_Count; }
            set { _Available_ContentsList_Count = value; }
        }

        private int _Assigned_ContentList_Count;
        public int Assigned_ContentList_Count
        {
            get { return _Assigned_ContentList_Count; }
            set { _Assigned_ContentList_Count = value; }
        }

        private int _Available_StudentList_Count;
        public int Available_StudentList_Count
        {
            get { return _Available_StudentList_Count; }
            set { _Available_StudentList_Count = value; }
        }

        private int _Assigned_StudentList_Count;
        public int Assigned_StudentList_Count
        {
            get { return _Assigned_StudentList_Count; }
            set { _Assigned_StudentList_Count = value; }
        }

        /// <summary>
        /// Selected item ids arrive as strings and can be any sequence. The type does not say
        /// whether they refer to contents or students.
        /// </summary>
        private IEnumerable<string> _SelectedItemId;
        public IEnumerable<string> SelectedItemId
        {
            get { return _SelectedItemId; }
            set { _SelectedItemId = value; }
        }

        /// <summary>
        /// Available and assigned lists are separate List instances. Moving an item between them is
        /// up to the caller, and nothing prevents an item from appearing in both.
        /// </summary>
        private List<Contents> _Available_ContentList;
        public List<Contents> Available_ContentList
        {
            get { return _Available_ContentList; }
            set { _Available_ContentList = value; }
        }

        private List<Contents> _Assigned_ContentList;
        public List<Contents> Assigned_ContentList
        {
            get { return _Assigned_ContentList; }
            set { _Assigned_ContentList = value; }
        }

        private List<Users> _Available_StudentList;
        public List<Users> Available_StudentList
        {
            get { return _Available_StudentList; }
            set { _Available_StudentList = value; }
        }

        private List<Users> _Assigned_StudentList;
        public List<Users> Assigned_StudentList
        {
            get { return _Assigned_StudentList; }
            set { _Assigned_StudentList = value; }
        }

        /// <summary>
        /// A further list of Contents, separate from the available and assigned lists. All of these
        /// lists start null rather than empty, so code that enumerates them has to check for null
        /// first.
        /// </summary>
        private List<Contents> _ContentsViewModel;
        public List<Contents> ContentsViewModel
        {
            get { return _ContentsViewModel; }
            set { _ContentsViewModel = value; }
        }
        
        /// <summary>
        /// Removed students are kept in their own list alongside the assigned and available ones,
        /// which lets a caller keep track of which students were taken out of the class.
        /// </summary>
        private List<Users> _Removed_StudentList;
        public List<Users> Removed_StudentList
        {
            get { return _Removed_StudentList; }
            set { _Removed_StudentList = value; }
        }

        /// <summary>
        /// Starts null, so the rights carried by this form exist only once a PageRightsModel is
        /// assigned here.
        /// </summary>
        private PageRightsModel _PageRights;
        public PageRightsModel PageRights
        {
            get { return _PageRights; }
            set { _PageRights = value; }
        }

        private string _ValidationMessage;
        public string ValidationMessage
        {
            get { return _ValidationMessage; }
            set { _ValidationMessage = value; }
        }

        private string _ValidationMessageType;
        public string ValidationMessageType
        {
            get { return _ValidationMessageType; }
            set { _ValidationMessageType = value; }
        }
    }

    /// <summary>
    /// Backs a paged, searchable list of classes. It holds the search text, the rows for the
    /// current page, summary counts by status, a bulk-action select list, a page number, an
    /// overview list, a date range and rights flags.
    /// </summary>
    public class AllClassModel
    {
        private string _SearchBoxValue;
        public string SearchBoxValue
        {
            get { return _SearchBoxValue; }
            set { _SearchBoxValue = value; }
        }

        /// <summary>
        /// Holds only the rows for the current page. The total number of matching classes is not
        /// kept alongside it, so this list cannot be used to work out page counts.
        /// </summary>
        private List<ClassListModel> _CurrentPageList;
        public List<ClassListModel> CurrentPageList
        {
            get { return _CurrentPageList; }
            set { _CurrentPageList = value; }
        }

        /// <summary>
        /// The total, published, yet-to-publish and draft counts are independent ints. Nothing
        /// requires AllClassCount to equal the sum of the others; for example, values of 10, 4, 3
        /// and 2 would be stored exactly as given.
        /// </summary>
        private int _AllClassCount;
        public int AllClassCount
        {
            get { return _AllClassCount; }
            set { _AllClassCount = value; }
        }

        private int _AllPublishedCount;
        public int AllPublishedCount
        {
            get { return _AllPublishedCount; }
            set { _AllPublishedCount = value; }
        }

        private int _AllYetToPublishCount;
        public int AllYetToPublishCount
        {
            get { return _AllYetToPublishCount; }
            set { _AllYetToPublishCount = value; }
        }

        private int _AllDraftCount;
        public int AllDraftCount
        {
            get { return _AllDraftCount; }
            set { _AllDraftCount = value; }
        }

        private string _ValidationMessage;
        public string ValidationMessage
        {
            get { return _ValidationMessage; }
            set { _ValidationMessage = value; }
        }

        private string _ValidationMessageType;
        public string ValidationMessageType
        {
            get { return _ValidationMessageType; }
            set { _ValidationMessageType = value; }
        }

        /// <summary>
        /// Uses System.Web.Mvc.SelectList, which ties this model to ASP.NET MVC. It starts null
        /// until a caller builds the list.
        /// </summary>
        private System.Web.Mvc.SelectList _BulkActionList;
        public System.Web.Mvc.SelectList BulkActionList
        {
            get { return _BulkActionList; }
            set { _BulkActionList = value; }
        }

        /// <summary>
        /// The page number is a plain int that starts at 0. Nothing here checks it against a range,
        /// so whoever reads it decides whether counting starts at 0 or 1.
        /// </summary>
        private int _page;
        public int page
        {
            get { return _page; }
            set { _page = value; }
        }

        private List<OverViewClasses> _OverViewClass;
        public List<OverViewClasses> OverViewClass
        {
            get { return _OverViewClass; }
            set { _OverViewClass = value; }
        }

        /// <summary>
        /// The from and to dates are stored as strings rather than DateTime values. Parsing, format
        /// and checking that from comes before to are all left to the code that reads them.
        /// </summary>
        private string _FromDate;
        public string FromDate
        {
            get { return _FromDate; }
            set { _FromDate = value; }
        }

        private string _ToDate;
        public string ToDate
        {
            get { return _ToDate; }
            set { _ToDate = value; }
        }
        private PageRightsModel _PageRights;
        public PageRightsModel PageRights
        {
            get { return _PageRights; }
            set { _PageRights = value; }
        }
    }

    /// <summary>
    /// One row in a class listing. Most fields are nullable so a row can carry partial data;
    /// NoOfStudents is the exception and always holds a number.
    /// </summary>
    public class ClassListModel
    {
        private int _ClassId;
        public int ClassId
        {
            get { return _ClassId; }
            set { _ClassId = value; }
        }

        private string _ClassName;
        public string ClassName
        {
            get { return _ClassName; }
            set { _ClassName = value; }
        }

        private string _ClassDescription;
        public string ClassDescription
        {
            get { return _ClassDescription; }
            set { _ClassDescription = value; }
        }

        /// <summary>
        /// The created, modified and published timestamps and user ids are each nullable and
        /// independent, so a class can have a published date with no publishing user recorded.
        /// </summary>
        private Nullable<System.DateTime> _CreatedDate;
        public Nullable<System.DateTime> CreatedDate
        {
            get { return _CreatedDate; }
            set { _CreatedDate = value; }
        }

        private Nullable<int> _CreatedUserId;
        public Nullable<int> CreatedUserId
        {
            get { return _CreatedUserId; }
            set { _CreatedUserId = value; }
        }

        private Nullable<System.DateTime> _ModifiedDate;
        public Nullable<System.DateTime> ModifiedDate
        {
            get { return _ModifiedDate; }
            set { _ModifiedDate = value; }
        }

        private Nullable<int> _ModifiedUserId;
        public Nullable<int> ModifiedUserId
        {
            get { return _ModifiedUserId; }
            set { _ModifiedUserId = value; }
        }

        private Nullable<System.DateTime> _PublishedDate;
        public Nullable<System.DateTime> PublishedDate
        {
            get { return _PublishedDate; }
            set { _PublishedDate = value; }
        }

        private Nullable<int> _PublishedUserId;
        public Nullable<int> PublishedUserId
        {
            get { return _PublishedUserId; }
            set { _PublishedUserId = value; }
        }

        /// <summary>
        /// ClassType is a nullable bool, so it has three states: true, false and null when unknown.
        /// A check like `ClassType == true` treats null the same as false.
        /// </summary>
        private Nullable<bool> _ClassType;
        public Nullable<bool> ClassType
        {
            get { return _ClassType; }
            set { _ClassType = value; }
        }

        /// <summary>
        /// PublisherUserId is a separate field from PublishedUserId above. Both are nullable, and
        /// nothing here ties one to the other.
        /// </summary>
        private Nullable<int> _PublisherUserId;
        public Nullable<int> PublisherUserId
        {
            get { return _PublisherUserId; }
            set { _PublisherUserId = value; }
        }

        /// <summary>
        /// ClassStatus is a nullable int with no mapping to meanings given here, and StatusMessage
        /// below is a separate string that is not derived from it.
        /// </summary>
        private Nullable<int> _ClassStatus;
        public Nullable<int> ClassStatus
        {
            get { return _ClassStatus; }
            set { _ClassStatus = value; }
        }

        /// <summary>
        /// IsProfitable and ProfitAmount are independent nullables. A row can carry an amount while
        /// the flag is null or false, so the two have to be read together.
        /// </summary>
        private Nullable<bool> _IsProfitable;
        public Nullable<bool> IsProfitable
        {
            get { return _IsProfitable; }
            set { _IsProfitable = value; }
        }

        private Nullable<decimal> _ProfitAmount;
        public Nullable<decimal> ProfitAmount
        {
            get { return _ProfitAmount; }
            set { _ProfitAmount = value; }
        }

        private string _StatusMessage;
        public string StatusMessage
        {
            get { return _StatusMessage; }
            set { _StatusMessage = value; }
        }

        /// <summary>
        /// NoOfStudents is a non-nullable int, so a row for which no count was supplied shows 0
        /// students instead of an unknown value.
        /// </summary>
        private int _NoOfStudents;
        public int NoOfStudents
        {
            get { return _NoOfStudents; }
            set { _NoOfStudents = value; }
        }

        /// <summary>
        /// The author name is a display string, stored separately from the creator and publisher
        /// user ids and not derived from them.
        /// </summary>
        private string _AuthorName;

        public string AuthorName
        {
            get { return _AuthorName; }
            set { _AuthorName = value; }
        }
    }
}
