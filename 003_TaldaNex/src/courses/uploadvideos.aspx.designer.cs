namespace TaldaNex.courses
{
    public partial class uploadvideos
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divApprovalAcceptedCourse;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divUploadVideo;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divCourseTitle;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divUploadImage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divhfcourseid;
        protected global::System.Web.UI.HtmlControls.HtmlImage imgPromoImage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divUpload;
        protected global::System.Web.UI.WebControls.TextBox txtPromoVideoTitle;
        protected global::System.Web.UI.WebControls.HiddenField hfPromoVideo_Id;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPromoVideoId;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPX;
        protected global::System.Web.UI.WebControls.FileUpload FUNEWPROMO;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divpromofilenamedisplay;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPromoVideoStatus;
        protected global::System.Web.UI.WebControls.TextBox txtPromooptional_imageTitle;
        protected global::System.Web.UI.WebControls.HiddenField hfPromooptional_image_Id;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPromooptional_imageId;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPoptionalimageX;
        protected global::System.Web.UI.WebControls.FileUpload FUPromoOptionalImage;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divpromooptionalfilenamedisplay;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPromooptional_imageStatus;
        protected global::System.Web.UI.WebControls.Repeater rptLessonVideos;
        protected global::TaldaNex.usercontrols.WUCFileAttachments FileAttatchments;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divUploadReportResult;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divSummary;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divApprovalPendingCourse;
    }
}
