/*
 * Groups admin-side data. The outer PLAdmin holds an admin's id, password, email and modified
 * date, and the nested types describe payment reporting. PLPaymentHistoryDetails ties them
 * together: it holds lists of paid courses, paid teachers and payment-history rows, plus one
 * details object of totals and paging values. PLPaymentSettings keeps a PayPal email and a
 * per-course commission. Every member is a plain get/set property over its backing field with no
 * validation, so lists and nested objects stay null until a caller assigns them.
 */
using System;
using System.Collections.Generic;

namespace ZennoRio.classes
{
    public class PLAdmin
    {
        private int _Admin_User_Id;

        public int Admin_User_Id
        {
            get { return _Admin_User_Id; }
            set { _Admin_User_Id = value; }
        }
        private string _Admin_Password;

        public string Admin_Password
        {
            get { return _Admin_Password; }
            set { _Admin_Password = value; }
        }
        private string _Admin_Email;

        public string Admin_Email
        {
            get { return _Admin_Email; }
            set { _Admin_Email = value; }
        }
        /// <summary>
        /// ModifiedDate is a DateTime struct, so an instance never given a value reads
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime _ModifiedDate;

        public DateTime ModifiedDate
        {
            get { return _ModifiedDate; }
            set { _ModifiedDate = value; }
        }

        /// <summary>
        /// This type is nested inside PLAdmin, so outside code refers to it as
        /// PLAdmin.PLPaidCourseList, and the same holds for each nested type below.
        /// </summary>
        public class PLPaidCourseList
        {
            private int _Course_Id;

            public int Course_Id
            {
                get { return _Course_Id; }
                set { _Course_Id = value; }
            }
            private string _CourseName;

            public string CourseName
            {
                get { return _CourseName; }
                set { _CourseName = value; }
            }
        }

        /// <summary>
        /// This has the same shape as PLPaidCourseList: one integer id paired with a name string.
        /// </summary>
        public class PLPaidTeacherList
        {
            private int _Teacher_Id;

            public int Teacher_Id
            {
                get { return _Teacher_Id; }
                set { _Teacher_Id = value; }
            }
            private string _TeacherName;

            public string TeacherName
            {
                get { return _TeacherName; }
                set { _TeacherName = value; }
            }
        }

        /// <summary>
        /// The type name details is also used as a property name in PLPaymentHistoryDetails. C#
        /// allows a member to share its type's name and resolves each use by context.
        /// </summary>
        public class details
        {
            /// <summary>
            /// The totals are strings, not numbers, so any sum or comparison needs parsing first.
            /// This differs from CommPerCourse in PLPaymentSettings, which is a decimal.
            /// </summary>
            private string _totalamount;

            public string totalamount
            {
                get { return _totalamount; }
                set { _totalamount = value; }
            }
            private string _totalcomm;

            public string totalcomm
            {
                get { return _totalcomm; }
                set { _totalcomm = value; }
            }
            /// <summary>
            /// The four paging ints are independent. Nothing here keeps pagestart at or below
            /// pageend, or currentpageIndex within pagecount, so whoever fills them must supply
            /// consistent values.
            /// </summary>
            private int _pagecount;

            public int pagecount
            {
                get { return _pagecount; }
                set { _pagecount = value; }
            }
            private int _currentpageIndex;

            public int currentpageIndex
            {
                get { return _currentpageIndex; }
                set { _currentpageIndex = value; }
            }
            private int _pagestart;

            public int pagestart
            {
                get { return _pagestart; }
                set { _pagestart = value; }
            }
            private int _pageend;

            public int pageend
            {
                get { return _pageend; }
                set { _pageend = value; }
            }
        }

        public class PLPaymentHistory
        {
            /// <summary>
            /// rownumber is a plain int set by whoever fills the row; it is not computed from the
            /// row's position in a list.
            /// </summary>
            private int _rownumber;

            public int rownumber
            {
                get { return _rownumber; }
                set { _rownumber = value; }
            }
            private string _CourseName;

            public string CourseName
            {
                get { return _CourseName; }
                set { _CourseName = value; }
            }
            private string _TeacherName;

            public string TeacherName
            {
                get { return _TeacherName; }
                set { _TeacherName = value; }
            }
            private string _PaidBy;

            public string PaidBy
            {
                get { return _PaidBy; }
                set { _PaidBy = value; }
            }
            /// <summary>
            /// Paid, Commission and PaidOn are strings, so sorting by PaidOn compares characters,
            /// not dates.
            /// </summary>
            private string _Paid;

            public string Paid
            {
                get { return _Paid; }
                set { _Paid = value; }
            }
            private string _Commission;

            public string Commission
            {
                get { return _Commission; }
                set { _Commission = value; }
            }
            private string _PaidOn;

            public string PaidOn
            {
                get { return _PaidOn; }
                set { _PaidOn = value; }
            }
        }

        /// <summary>
        /// Bundles one report: three lists and a details summary. None of the lists is created
        /// here, so calling Add on a fresh instance's PaidCourseList throws NullReferenceException
        /// until a List is assigned.
        /// </summary>
        public class PLPaymentHistoryDetails
        {
            private List<PLPaidCourseList> _PaidCourseList;

            public List<PLPaidCourseList> PaidCourseList
            {
                get { return _PaidCourseList; }
                set { _PaidCourseList = value; }
            }
            private List<PLPaidTeacherList> _PaidTeacherList;

            public List<PLPaidTeacherList> PaidTeacherList
            {
                get { return _PaidTeacherList; }
                set { _PaidTeacherList = value; }
            }
            private List<PLPaymentHistory> _PaymentHistory;

            public List<PLPaymentHistory> PaymentHistory
            {
                get { return _PaymentHistory; }
                set { _PaymentHistory = value; }
            }
            private details _details;

            public details details
            {
                get { return _details; }
                set { _details = value; }
            }
        }

        /// <summary>
        /// Holds two settings values, and neither is checked here.
        /// </summary>
        public class PLPaymentSettings
        {
            private string _Paypal_Email;

            public string Paypal_Email
            {
                get { return _Paypal_Email; }
                set { _Paypal_Email = value; }
            }
            /// <summary>
            /// decimal keeps commission values exact in base ten, so 0.1 stays 0.1, where a double
            /// would round it.
            /// </summary>
            private decimal _CommPerCourse;

            public decimal CommPerCourse
            {
                get { return _CommPerCourse; }
                set { _CommPerCourse = value; }
            }
        }
    }
}
