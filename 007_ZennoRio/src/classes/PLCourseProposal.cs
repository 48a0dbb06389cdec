/*
 * Holds one course proposal as a mutable set of values. Each public property reads and writes its
 * own private backing field with no checks, so any value is stored exactly as given, including
 * null strings and negative numbers. The properties do not depend on each other, and they can be
 * set in any order.
 */
using System;

namespace ZennoRio.classes
{
    public class PLCourseProposal
    {
        /// <summary>
        /// The string fields have no initializers, so they stay null until they are set.
        /// </summary>
        private string courseId;
        private string courseName;
        private int _CategoryId;
        /// <summary>
        /// Decimal keeps prices exact in base ten, so sums avoid binary floating-point rounding.
        /// </summary>
        private Decimal _Price;
        private string _CourseDescription;
        /// <summary>
        /// Plain int fields default to 0, so an unset field cannot be told apart from an explicit
        /// 0.
        /// </summary>
        private int _User_Id;
        private string _Language;
        private int _Approvalstatus;
        public string CourseId
        {
            get
            {
                return courseId;
            }
            set
            {
                courseId = value;
            }
        }

        public string CourseName
        {
            get
            {
                return courseName;
            }
            set
            {
                courseName = value;
            }
        }
        public int CategoryId
        {
            get
            {
                return _CategoryId;
            }
            set
            {
                _CategoryId = value;
            }
        }

        public Decimal Price
        {
            get
            {
                return _Price;
            }
            set
            {
                _Price = value;
            }
        }



        public string CourseDescription
        {
            get
            {
                return _CourseDescription;
            }
            set
            {
                _CourseDescription = value;
            }
        }

        public int User_Id
        {
            get
            {
                return _User_Id;
            }
            set
            {
                _User_Id = value;
            }
        }

        public string Language
        {
            get
            {
                return _Language;
            }
            set
            {
                _Language = value;
            }
        }

        /// <summary>
        /// No range is enforced; every int value is accepted and returned unchanged.
        /// </summary>
        public int Approvalstatus
        {
            get
            {
                return _Approvalstatus;
            }
            set
            {
                _Approvalstatus = value;
            }
        }
    }
}
