-- Welbefen_ManageCourseReviews: reviews and star ratings of a course, approved by the
-- administrator (ApprovalStatus 0 pending, 1 approved, 2 rejected). In the lists a filter of 0 or
-- less (CourseReview_Id -1, Course_Id 0, User_Id 0, ApprovalStatus -1) means "any", and a PageSize
-- of 0 means no paging; PageIndex counts from 1. Each listed row carries the total as RecordCount.
SET NAMES utf8mb4;

DELIMITER //
CREATE PROCEDURE Welbefen_ManageCourseReviews(
  IN ActionName VARCHAR(50),
  IN CourseReview_Id INT,
  IN ReviewDescription TEXT,
  IN RatingStar INT,
  IN Course_Id INT,
  IN User_Id INT,
  IN ApprovalStatus INT,
  IN PageIndex INT,
  IN PageSize INT,
  IN ApprovedDate DATETIME)
BEGIN
  DECLARE vOffset INT DEFAULT 0;
  DECLARE vLimit INT DEFAULT 2147483647;
  DECLARE vReviewId INT;
  IF COALESCE(PageSize, 0) > 0 THEN
    SET vLimit = PageSize;
    SET vOffset = (GREATEST(COALESCE(PageIndex, 1), 1) - 1) * PageSize;
  END IF;

  IF ActionName IN ('GetCourseReviews', 'GetTop6CourseReviews', 'GetAllCourseReviews') THEN
    -- The course page lists (top 6 and all) show only the approved reviews of one course.
    IF ActionName = 'GetTop6CourseReviews' THEN
      SET vOffset = 0, vLimit = 6;
    END IF;
    SELECT ROW_NUMBER() OVER (ORDER BY r.CreatedDate DESC, r.CourseReview_Id DESC) AS RowNumber,
      COUNT(*) OVER () AS RecordCount, COUNT(*) OVER () AS CoureReviewsCount,
      r.CourseReview_Id, r.Course_Id, c.Title, r.ReviewDescription, r.RatingStar, r.ApprovalStatus,
      r.CreatedDate, r.ApprovedDate,
      c.User_Id AS Teacher_UserId, t.Email AS Teacher_Email, t.FirstName AS TeacherFirstName,
      t.LastName AS TeacherLastName, t.ProfilePhoto AS TeacherPhoto,
      p.User_Id AS RPUserId, p.Email AS RPEmail, p.FirstName AS RPFirstName, p.LastName AS RPLastName,
      p.ProfilePhoto AS RPProfilePhoto
    FROM CourseReviews r
    JOIN Courses c ON c.Course_Id = r.Course_Id
    LEFT JOIN Users t ON t.User_Id = c.User_Id
    LEFT JOIN Users p ON p.User_Id = r.User_Id
    WHERE (COALESCE(CourseReview_Id, 0) <= 0 OR r.CourseReview_Id = CourseReview_Id)
      AND (COALESCE(Course_Id, 0) <= 0 OR r.Course_Id = Course_Id)
      AND (COALESCE(User_Id, 0) <= 0 OR r.User_Id = User_Id)
      AND (CASE WHEN ActionName = 'GetCourseReviews' THEN COALESCE(ApprovalStatus, -1) < 0 OR r.ApprovalStatus = ApprovalStatus
           ELSE r.ApprovalStatus = 1 END)
    ORDER BY r.CreatedDate DESC, r.CourseReview_Id DESC
    LIMIT vOffset, vLimit;

  ELSEIF ActionName = 'SaveCourseReview' THEN
    IF COALESCE(CourseReview_Id, 0) > 0 THEN
      UPDATE CourseReviews r SET r.ReviewDescription = COALESCE(ReviewDescription, r.ReviewDescription),
        r.RatingStar = COALESCE(RatingStar, r.RatingStar),
        r.ApprovalStatus = CASE WHEN COALESCE(ApprovalStatus, -1) < 0 THEN r.ApprovalStatus ELSE ApprovalStatus END
      WHERE r.CourseReview_Id = CourseReview_Id;
    ELSE
      INSERT INTO CourseReviews (Course_Id, User_Id, ReviewDescription, RatingStar, ApprovalStatus)
      VALUES (Course_Id, User_Id, ReviewDescription, COALESCE(RatingStar, 0), GREATEST(COALESCE(ApprovalStatus, 0), 0));
    END IF;

  ELSEIF ActionName = 'SetApprovalStatus' THEN
    UPDATE CourseReviews r SET r.ApprovalStatus = ApprovalStatus, r.ApprovedDate = COALESCE(ApprovedDate, NOW())
    WHERE r.CourseReview_Id = CourseReview_Id;

  ELSEIF ActionName = 'GetRatingInfo' THEN
    -- The stars the user gave the course, 0 when none.
    SELECT COALESCE((SELECT r.RatingStar FROM CourseReviews r WHERE r.User_Id = User_Id AND r.Course_Id = Course_Id
      ORDER BY r.CourseReview_Id DESC LIMIT 1), 0) AS RatingStar;

  ELSEIF ActionName = 'SaveRatingInfo' THEN
    -- One rating per user and course: rating again replaces the earlier one, which waits for
    -- approval again.
    SET vReviewId = (SELECT r.CourseReview_Id FROM CourseReviews r WHERE r.User_Id = User_Id AND r.Course_Id = Course_Id
      ORDER BY r.CourseReview_Id DESC LIMIT 1);
    IF vReviewId IS NULL THEN
      INSERT INTO CourseReviews (Course_Id, User_Id, ReviewDescription, RatingStar, ApprovalStatus)
      VALUES (Course_Id, User_Id, ReviewDescription, COALESCE(RatingStar, 0), COALESCE(ApprovalStatus, 0));
    ELSE
      UPDATE CourseReviews r SET r.ReviewDescription = ReviewDescription, r.RatingStar = COALESCE(RatingStar, 0),
        r.ApprovalStatus = COALESCE(ApprovalStatus, 0), r.CreatedDate = NOW(), r.ApprovedDate = NULL
      WHERE r.CourseReview_Id = vReviewId;
    END IF;
  END IF;
END//
DELIMITER ;
