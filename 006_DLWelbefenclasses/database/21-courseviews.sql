-- Welbefen_CourseViews: the home page, the catalogue and its filters, search, course and lesson
-- pages, the cart, dashboards and the administrator's lists, in MariaDB's dialect.
-- Paging: PageIndex is 1-based and PageSize rows (0 or NULL: no paging); each paged row carries
-- RowNumber and RecordCount (all rows). Writes end with their DML, so the call reports its rows.
SET NAMES utf8mb4;

-- A course card as the lists show it: course, teacher, category, enrolments and approved reviews.
CREATE VIEW CourseCards AS
SELECT c.Course_Id, c.Title, cat.CategoryName AS categoryname, c.Category_Id, u.Email, c.PromoImageRandom_Id,
  c.PromoImageType, u.ProfilePhoto, u.FirstName, u.LastName, c.User_Id, c.TicketPrice, c.ViewCount, c.CreatedDate,
  c.ApprovalStatus, c.Language, c.CourseDescription, c.WelcomeEmailStatus, u.Headline,
  (SELECT COUNT(*) FROM Learnings l WHERE l.Course_Id = c.Course_Id) AS studentsenrolled,
  (SELECT COUNT(*) FROM CourseReviews r WHERE r.Course_Id = c.Course_Id AND r.ApprovalStatus = 1) AS ReviewsCount,
  (SELECT CAST(COALESCE(AVG(r.RatingStar), 0) AS DECIMAL(4,2)) FROM CourseReviews r
    WHERE r.Course_Id = c.Course_Id AND r.ApprovalStatus = 1) AS rating
FROM Courses c
JOIN Users u ON u.User_Id = c.User_Id
LEFT JOIN Categories cat ON cat.Category_Id = c.Category_Id;

-- A lesson as the lesson lists show it; Duration is the video service's length in seconds.
CREATE VIEW LessonRows AS
SELECT v.Video_Id, v.Course_Id, v.Title, u.Email, c.Title AS course_title, v.hashed_Id, v.VideoLink, v.Random_Id,
  v.ApprovalStatus, v.CreatedDate,
  CAST(CASE WHEN v.Duration REGEXP '^[0-9]+(\\.[0-9]+)?$' THEN v.Duration ELSE '0' END AS DECIMAL(12,2)) AS durationdecimal,
  CASE WHEN v.Duration REGEXP '^[0-9]+(\\.[0-9]+)?$' AND v.Duration + 0 > 0
    THEN CONCAT(LPAD(FLOOR(v.Duration / 60), 2, '0'), ':', LPAD(FLOOR(v.Duration MOD 60), 2, '0')) END AS VideoDuration
FROM Videos v
JOIN Courses c ON c.Course_Id = v.Course_Id
JOIN Users u ON u.User_Id = c.User_Id
WHERE v.VideoGroup = 'LESSON';

-- A site feedback (testimonial) with its author.
CREATE VIEW FeedbackRows AS
SELECT f.Feedback_Id, f.Feedback_Id AS id, f.User_Id, f.FeedbackDescription, f.FeedbackType, f.ApprovalStatus,
  f.IsActive, f.IsTeacher, f.CreatedDate, u.FirstName, u.LastName, CONCAT_WS(' ', u.FirstName, u.LastName) AS UserName,
  u.Email, u.ProfilePhoto, u.Country, u.City
FROM Feedback f
JOIN Users u ON u.User_Id = f.User_Id;

DELIMITER //
CREATE PROCEDURE Welbefen_CourseViews(IN ActionName VARCHAR(60), IN PageIndex INT, IN PageSize INT, IN RowStart INT,
  IN RowEnd INT, IN variablecount INT, IN SearchText VARCHAR(255), IN IPAddress VARCHAR(100), IN UserName VARCHAR(200),
  IN Category VARCHAR(100), IN User_Id INT, IN Course_Id INT, IN Video_Id INT, IN ApprovalStatus INT, IN IsActive INT,
  IN CourseReview_Id INT, IN ReviewDescription TEXT, IN RatingStar INT, IN FeedbackDiscription TEXT,
  IN FeedbackType INT, IN IsTeacher INT)
BEGIN
  DECLARE vSize BIGINT DEFAULT 1000000000;
  DECLARE vOffset BIGINT DEFAULT 0;
  DECLARE vTeacher INT DEFAULT 0;
  DECLARE vCourse INT;
  IF PageSize > 0 THEN
    SET vSize = PageSize;
    SET vOffset = IF(PageIndex > 1, (PageIndex - 1) * PageSize, 0);
  END IF;

  IF ActionName IN ('HomePageLoad', 'TopCoursesList') THEN
    SET vSize = COALESCE(variablecount, 6);
    SELECT cc.* FROM CourseCards cc WHERE cc.ApprovalStatus = 1
    ORDER BY cc.rating DESC, cc.studentsenrolled DESC, cc.ViewCount DESC, cc.Course_Id DESC
    LIMIT vSize;
    IF ActionName = 'HomePageLoad' THEN
      SELECT f.* FROM FeedbackRows f WHERE f.ApprovalStatus = 1 AND f.IsActive = 1 AND f.IsTeacher = 0
      ORDER BY f.CreatedDate DESC, f.Feedback_Id DESC LIMIT 3;
    END IF;

  ELSEIF ActionName IN ('CourseListViewByPages', 'CourseListViewByCategory', 'Mostviewed', 'GetPopularCourses',
      'GetPopularCoursesAll', 'GetFreeCourses', 'GetFreeCoursesAll', 'GetPaidCourses', 'GetPaidCoursesAll',
      'GetNewCourses', 'GetNewCoursesAll') THEN
    -- The ...All actions and the paged list take every category ("todos" is ignored).
    IF RowStart IS NOT NULL THEN
      SET vOffset = GREATEST(RowStart - 1, 0);
      SET vSize = GREATEST(COALESCE(RowEnd, RowStart) - vOffset, 0);
    END IF;
    SELECT cc.*,
      ROW_NUMBER() OVER (ORDER BY
        CASE WHEN ActionName IN ('GetPopularCourses', 'GetPopularCoursesAll') THEN cc.studentsenrolled END DESC,
        CASE WHEN ActionName IN ('GetNewCourses', 'GetNewCoursesAll') THEN cc.CreatedDate END DESC,
        CASE WHEN ActionName IN ('GetNewCourses', 'GetNewCoursesAll') THEN cc.Course_Id END DESC,
        cc.ViewCount DESC, cc.Course_Id DESC) AS RowNumber,
      COUNT(*) OVER () AS RecordCount
    FROM CourseCards cc
    WHERE cc.ApprovalStatus = 1
      AND (ActionName LIKE '%All' OR ActionName = 'CourseListViewByPages' OR cc.categoryname = Category)
      AND (ActionName NOT LIKE 'GetFreeCourses%' OR cc.TicketPrice = 0)
      AND (ActionName NOT LIKE 'GetPaidCourses%' OR cc.TicketPrice > 0)
    ORDER BY RowNumber
    LIMIT vOffset, vSize;

  ELSEIF ActionName = 'GetsearchList' THEN
    SELECT cc.*, ROW_NUMBER() OVER (ORDER BY cc.ViewCount DESC, cc.Course_Id DESC) AS RowNumber,
      COUNT(*) OVER () AS RecordCount
    FROM CourseCards cc
    WHERE cc.ApprovalStatus = 1 AND (cc.Title LIKE CONCAT('%', SearchText, '%')
      OR cc.categoryname LIKE CONCAT('%', SearchText, '%')
      OR CONCAT_WS(' ', cc.FirstName, cc.LastName) LIKE CONCAT('%', SearchText, '%'))
    ORDER BY RowNumber LIMIT vOffset, vSize;

  ELSEIF ActionName = 'GetsearchListProfile' THEN
    SELECT u.User_Id, u.Email, u.ProfilePhoto, u.FirstName, u.LastName, u.Headline,
      ROW_NUMBER() OVER (ORDER BY u.FirstName, u.LastName, u.User_Id) AS RowNumber, COUNT(*) OVER () AS RecordCount
    FROM Users u
    WHERE CONCAT_WS(' ', u.FirstName, u.LastName) LIKE CONCAT('%', SearchText, '%')
    ORDER BY RowNumber LIMIT vOffset, vSize;

  ELSEIF ActionName = 'SaveSearchWord' THEN
    -- Only course searches are logged by the search page.
    INSERT INTO SearchLog (SearchText, SearchType, IPAddress, UserName) VALUES (SearchText, 'course', IPAddress, UserName);

  ELSEIF ActionName = 'GetSearchPageWise' THEN
    SELECT s.Search_Id, s.SearchText, s.SearchType, s.IPAddress AS `IP Address`, s.UserName, s.SearchDate,
      ROW_NUMBER() OVER (ORDER BY s.SearchDate DESC, s.Search_Id DESC) AS RowNumber, COUNT(*) OVER () AS RecordCount
    FROM SearchLog s ORDER BY RowNumber LIMIT vOffset, vSize;

  ELSEIF ActionName = 'Top3LearningCourseList' THEN
    SELECT cc.* FROM CourseCards cc JOIN Learnings l ON l.Course_Id = cc.Course_Id
    WHERE l.User_Id = User_Id ORDER BY l.EnrolledDate DESC, cc.Course_Id DESC LIMIT 3;

  ELSEIF ActionName = 'Top3TeachingCourseList' THEN
    SELECT cc.* FROM CourseCards cc WHERE cc.User_Id = User_Id AND cc.ApprovalStatus = 1
    ORDER BY cc.studentsenrolled DESC, cc.Course_Id DESC LIMIT 3;

  ELSEIF ActionName = 'WelcomeEmailCourses' THEN
    SELECT cc.* FROM CourseCards cc WHERE cc.ApprovalStatus = 1 AND cc.WelcomeEmailStatus = 1 ORDER BY cc.Course_Id DESC;

  ELSEIF ActionName = 'GetWelcomeEmailactivecount' THEN
    SELECT COUNT(*) AS activecount FROM Courses c WHERE c.WelcomeEmailStatus = 1;

  ELSEIF ActionName = 'UpdateWelcomeEmailActiveStatus' THEN
    UPDATE Courses c SET c.WelcomeEmailStatus = IsActive, c.ModifiedDate = NOW() WHERE c.Course_Id = Course_Id;

  ELSEIF ActionName IN ('CourseDetails', 'ApprovedCourseDetails') THEN
    -- The public course page counts a view.
    IF ActionName = 'CourseDetails' THEN
      UPDATE Courses c SET c.ViewCount = c.ViewCount + 1 WHERE c.Course_Id = Course_Id;
    END IF;
    -- One row per promo media (image first, then video), or one row without media.
    SELECT cc.Course_Id, cc.Title, cc.FirstName, cc.LastName, cc.User_Id, cc.Email, cc.TicketPrice,
      cc.CourseDescription, cc.Headline, cc.ProfilePhoto, cc.categoryname AS CategoryName, cc.Category_Id, cc.Language,
      cc.ApprovalStatus, COALESCE(cp.PromoVideoLink, pv.VideoLink) AS PromoVideoLink, pm.FileType, pm.Random_Id,
      pm.Video_Id AS PromoVideo_Id, CASE WHEN pm.FileType = 'video' THEN pm.hashed_Id END AS PromoVideoRandom_Id
    FROM CourseCards cc
    JOIN Courses cp ON cp.Course_Id = cc.Course_Id
    LEFT JOIN Videos pm ON pm.Course_Id = cc.Course_Id AND pm.VideoGroup = 'PROMO'
    LEFT JOIN Videos pv ON pv.Course_Id = cc.Course_Id AND pv.VideoGroup = 'PROMO' AND pv.FileType = 'video'
    WHERE cc.Course_Id = Course_Id
    ORDER BY pm.FileType, pm.Video_Id;
    SELECT cat.Category_Id, cat.CategoryName FROM Courses c JOIN Categories cat ON cat.Category_Id = c.Category_Id
    WHERE c.Course_Id = Course_Id;
    SELECT lr.*, (SELECT COUNT(*) FROM Learnings l WHERE l.Course_Id = lr.Course_Id) AS StudentEnrolled
    FROM LessonRows lr WHERE lr.Course_Id = Course_Id AND lr.ApprovalStatus = 1 ORDER BY lr.Video_Id;

  ELSEIF ActionName = 'LearningsData' THEN
    SELECT l.* FROM Learnings l WHERE l.User_Id = User_Id AND l.Course_Id = Course_Id;

  ELSEIF ActionName = 'GetVideoHashIdList' THEN
    -- The lessons of the course that holds the given video.
    SELECT v2.Video_Id, v2.Title, v2.hashed_Id, v2.VideoLink FROM Videos v
    JOIN Videos v2 ON v2.Course_Id = v.Course_Id AND v2.VideoGroup = 'LESSON'
    WHERE v.Video_Id = Video_Id ORDER BY v2.Video_Id;

  ELSEIF ActionName = 'GetCartDetails' THEN
    SELECT cc.Course_Id, cc.Title, CONCAT_WS(' ', cc.FirstName, cc.LastName) AS Name, cc.TicketPrice, cc.ProfilePhoto,
      cc.Email, cc.categoryname AS CategoryName,
      (SELECT MIN(v.Video_Id) FROM Videos v WHERE v.Course_Id = cc.Course_Id AND v.VideoGroup = 'LESSON'
        AND v.ApprovalStatus = 1) AS Video_Id
    FROM CourseCards cc WHERE cc.Course_Id = Course_Id;

  ELSEIF ActionName = 'UsersFeedback' THEN
    INSERT INTO Feedback (User_Id, FeedbackDescription, FeedbackType, ApprovalStatus, IsTeacher)
    VALUES (User_Id, FeedbackDiscription, COALESCE(FeedbackType, 1), COALESCE(ApprovalStatus, 0), COALESCE(IsTeacher, 0));

  ELSEIF ActionName IN ('UsersTopStories', 'TeachersTopStories') THEN
    SELECT f.* FROM FeedbackRows f WHERE f.ApprovalStatus = 1 AND f.IsActive = 1
      AND f.IsTeacher = (ActionName = 'TeachersTopStories')
    ORDER BY f.CreatedDate DESC, f.Feedback_Id DESC LIMIT 3;

  ELSEIF ActionName IN ('VideoLessons', 'GetApprovedVideoLessons') THEN
    SELECT v.Video_Id, v.Title, c.Title AS course_title, v.VideoLink, v.hashed_Id, u.Email, c.PromoImageRandom_Id,
      c.PromoImageType, CONCAT_WS(' ', u.FirstName, u.LastName) AS teachername, c.CourseDescription, cat.CategoryName,
      c.Course_Id, c.User_Id
    FROM Videos v JOIN Courses c ON c.Course_Id = v.Course_Id JOIN Users u ON u.User_Id = c.User_Id
    LEFT JOIN Categories cat ON cat.Category_Id = c.Category_Id
    WHERE v.Video_Id = Video_Id;
    SET vCourse = (SELECT v.Course_Id FROM Videos v WHERE v.Video_Id = Video_Id);
    -- Seconds watched by this user against the lesson's length give the percentages.
    SELECT lr.*, CAST(COALESCE(p.DurationCompleted, 0) AS DECIMAL(12,2)) AS DurationCompleted
    FROM LessonRows lr LEFT JOIN VideoProgress p ON p.Video_Id = lr.Video_Id AND p.User_Id = User_Id
    WHERE lr.Course_Id = vCourse AND lr.ApprovalStatus = 1 ORDER BY lr.Video_Id;

  ELSEIF ActionName = 'ApprovedVideolessons' THEN
    SELECT lr.* FROM LessonRows lr WHERE lr.Course_Id = Course_Id AND lr.ApprovalStatus = 1 ORDER BY lr.Video_Id;

  ELSEIF ActionName = 'GetCoursesPageWise' THEN
    -- Course proposals waiting for the administrator.
    SELECT cc.Course_Id, cc.Title, CONCAT_WS(' ', cc.FirstName, cc.LastName) AS TeacherName,
      cc.categoryname AS CategoryName, cc.Language, cc.TicketPrice AS Price, cc.TicketPrice, cc.Email,
      cc.PromoImageRandom_Id, cc.PromoImageType, cc.CreatedDate, cc.User_Id,
      ROW_NUMBER() OVER (ORDER BY cc.CreatedDate DESC, cc.Course_Id DESC) AS RowNumber, COUNT(*) OVER () AS RecordCount
    FROM CourseCards cc WHERE cc.ApprovalStatus = 0 ORDER BY RowNumber LIMIT vOffset, vSize;

  ELSEIF ActionName = 'GetApprovedCourses' THEN
    SELECT cc.Course_Id, cc.Title, cc.categoryname AS CategoryName, cc.TicketPrice,
      CONCAT_WS(' ', cc.FirstName, cc.LastName) AS Username, cc.studentsenrolled, cc.rating, cc.User_Id, cc.ViewCount,
      cc.Email, cc.PromoImageRandom_Id, cc.PromoImageType, cc.WelcomeEmailStatus, cc.User_Id AS Profile_Id,
      cc.ProfilePhoto, cc.Headline, cc.FirstName, cc.LastName,
      (SELECT COUNT(*) FROM Videos v WHERE v.Course_Id = cc.Course_Id AND v.ApprovalStatus = 1) AS approvevideoscount,
      (SELECT COUNT(*) FROM Videos v WHERE v.Course_Id = cc.Course_Id AND v.ApprovalStatus = 0) AS pendingvideoscount,
      (SELECT COUNT(*) FROM Videos v WHERE v.Course_Id = cc.Course_Id) AS totalvideoscount,
      (SELECT COUNT(*) FROM Attachments a WHERE a.Course_Id = cc.Course_Id AND a.ApprovalStatus = 1) AS approveattachmentcount,
      (SELECT COUNT(*) FROM Attachments a WHERE a.Course_Id = cc.Course_Id AND a.ApprovalStatus = 0) AS pendingattachmentcount,
      (SELECT COUNT(*) FROM Attachments a WHERE a.Course_Id = cc.Course_Id) AS totalattachmentcount,
      ROW_NUMBER() OVER (ORDER BY cc.Course_Id DESC) AS RowNumber, COUNT(*) OVER () AS RecordCount
    FROM CourseCards cc WHERE cc.ApprovalStatus = 1 ORDER BY RowNumber LIMIT vOffset, vSize;

  ELSEIF ActionName IN ('GetUsersFeedbackForApproval', 'GetFeedbackApprovalRejected', 'GetFeedbackApproval',
      'GetFeedbackRejected', 'GetTeachersFeedbackForApproval', 'GetTeachersFeedbackApprovalRejected',
      'GetTeacherFeedbackApproval', 'GetTeacherFeedbackRejected') THEN
    SET vTeacher = ActionName LIKE 'GetTeacher%';
    SELECT f.*, ROW_NUMBER() OVER (ORDER BY f.CreatedDate DESC, f.Feedback_Id DESC) AS RowNumber,
      COUNT(*) OVER () AS RecordCount
    FROM FeedbackRows f
    WHERE f.IsTeacher = vTeacher AND CASE
      WHEN ActionName LIKE '%ForApproval' THEN f.ApprovalStatus = 0
      WHEN ActionName LIKE '%ApprovalRejected' THEN f.ApprovalStatus IN (1, 2)
      WHEN ActionName LIKE '%Rejected' THEN f.ApprovalStatus = 2
      ELSE f.ApprovalStatus = 1 END
    ORDER BY RowNumber LIMIT vOffset, vSize;

  ELSEIF ActionName = 'SetApprovalStatusForFeedback' THEN
    -- User_Id carries the feedback id.
    UPDATE Feedback f SET f.ApprovalStatus = ApprovalStatus, f.ModifiedDate = NOW() WHERE f.Feedback_Id = User_Id;

  ELSEIF ActionName = 'SetApprovalStatusForFeedbackRejected' THEN
    UPDATE Feedback f SET f.ApprovalStatus = ApprovalStatus, f.IsActive = COALESCE(IsActive, f.IsActive),
      f.ModifiedDate = NOW() WHERE f.Feedback_Id = User_Id;

  ELSEIF ActionName = 'UpdateActiveStatus' THEN
    UPDATE Feedback f SET f.IsActive = IsActive, f.ModifiedDate = NOW() WHERE f.Feedback_Id = User_Id;

  ELSEIF ActionName = 'GetAUserFeedback' THEN
    SELECT f.* FROM FeedbackRows f WHERE f.Feedback_Id = User_Id;

  ELSEIF ActionName IN ('GetFeedbackactivecount', 'GetTeacherFeedbackactivecount') THEN
    SELECT COUNT(*) AS activecount FROM Feedback f
    WHERE f.IsActive = 1 AND f.IsTeacher = (ActionName = 'GetTeacherFeedbackactivecount');

  ELSEIF ActionName = 'GetCourseReviewsapprovedandrejected' THEN
    -- Reviews already decided; Course_Id 0/NULL takes every course.
    SELECT r.CourseReview_Id, r.Course_Id, c.Title, r.ReviewDescription, r.RatingStar, r.ApprovalStatus, r.CreatedDate,
      r.ApprovedDate, r.User_Id AS RPUserId, u.Email AS RPEmail, u.FirstName AS RPFirstName, u.LastName AS RPLastName,
      u.ProfilePhoto AS RPProfilePhoto,
      ROW_NUMBER() OVER (ORDER BY r.ApprovedDate DESC, r.CourseReview_Id DESC) AS RowNumber, COUNT(*) OVER () AS RecordCount
    FROM CourseReviews r JOIN Courses c ON c.Course_Id = r.Course_Id JOIN Users u ON u.User_Id = r.User_Id
    WHERE r.ApprovalStatus IN (1, 2) AND (COALESCE(Course_Id, 0) <= 0 OR r.Course_Id = Course_Id)
    ORDER BY RowNumber LIMIT vOffset, vSize;

  ELSEIF ActionName IN ('GetAllRegisterdUsers', 'GetAParticularUserDetails') THEN
    SELECT u.User_Id, CONCAT_WS(' ', u.FirstName, u.LastName) AS Username, u.Email, u.CreatedDate AS AccountCreatedDate,
      (SELECT COUNT(*) FROM Learnings l WHERE l.User_Id = u.User_Id) AS enrolledcount,
      (SELECT COUNT(*) FROM Learnings l WHERE l.User_Id = u.User_Id AND l.CompletedStatus = 1) AS CourseCompleted,
      (SELECT COUNT(*) FROM Courses c WHERE c.User_Id = u.User_Id) AS course_created,
      (SELECT COUNT(*) FROM Courses c WHERE c.User_Id = u.User_Id AND c.ApprovalStatus = 0) AS course_pending,
      (SELECT COUNT(*) FROM Courses c WHERE c.User_Id = u.User_Id AND c.ApprovalStatus = 2) AS course_rejected,
      (SELECT COUNT(*) FROM Courses c WHERE c.User_Id = u.User_Id AND c.ApprovalStatus = 1) AS course_approved,
      ROW_NUMBER() OVER (ORDER BY u.User_Id DESC) AS RowNumber, COUNT(*) OVER () AS RecordCount
    FROM Users u WHERE ActionName = 'GetAllRegisterdUsers' OR u.User_Id = User_Id
    ORDER BY RowNumber LIMIT vOffset, vSize;

  ELSEIF ActionName IN ('GetUserCourseDetails', 'UsersEnrollCourseList') THEN
    -- The enrolments of one user, or of everyone for the export.
    SELECT cc.Course_Id, cc.Title, cc.categoryname AS CategoryName, CONCAT_WS(' ', cc.FirstName, cc.LastName) AS Teachername,
      cc.TicketPrice, l.User_Id, CONCAT_WS(' ', u.FirstName, u.LastName) AS Username, u.Email, l.EnrolledDate,
      l.StartedStatus, l.CompletedStatus,
      ROW_NUMBER() OVER (ORDER BY l.EnrolledDate DESC, l.Learning_Id DESC) AS RowNumber, COUNT(*) OVER () AS RecordCount
    FROM Learnings l JOIN CourseCards cc ON cc.Course_Id = l.Course_Id JOIN Users u ON u.User_Id = l.User_Id
    WHERE ActionName = 'UsersEnrollCourseList' OR l.User_Id = User_Id
    ORDER BY RowNumber LIMIT vOffset, vSize;
  END IF;
END//
DELIMITER ;
