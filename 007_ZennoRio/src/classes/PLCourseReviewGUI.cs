/*
 * Flat record of public fields for showing one review, covering teacher and reviewer ids, emails,
 * names and photos, the review text, counts, a profile link and rating HTML. RatingStar and
 * ApprovalStatus are strings here, unlike the int fields in PLCourseReview.
 */
namespace ZennoRio.classes
{
    public class PLCourseReviewGUI
    {
        public int Teacher_UserId;
        public string Teacher_Email;
        public string TeacherFirstName;
        public string TeacherLastName;
        public string TeacherPhoto;

        public int RPUserId;
        public string RPEmail;
        public string RPFirstName;
        public string RPLastName;
        public string RPProfilePhoto;

        public string Title;
        public string ReviewDescription;
        public string RatingStar;
        public int CourseReview_Id;
        public string ApprovalStatus;
        public int Course_Id;
        public int CoureReviewsCount;
        public int RecordCount;

        public string ProfileLink;
        public string RatingStarHtml;
    }
}
