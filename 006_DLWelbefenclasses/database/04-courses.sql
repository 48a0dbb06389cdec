-- Welbefen_ManageCourses: categories, course proposals and their approval, enrolments (learnings)
-- and the wishlist. Course lists carry the course, its category and its teacher (User_Id,
-- FirstName, LastName, Email, ProfilePhoto) for the cards the pages draw.
SET NAMES utf8mb4;

DELIMITER //
CREATE PROCEDURE Welbefen_ManageCourses(
  IN ActionName VARCHAR(50),
  IN ActiveStatus INT,
  IN Title VARCHAR(255),
  IN CourseDescription TEXT,
  IN Category_Id INT,
  IN TicketPrice DECIMAL(10,2),
  IN User_Id INT,
  IN Language VARCHAR(50),
  IN Course_Id INT,
  IN Course_IdsList TEXT,
  IN ApprovalStatus INT)
BEGIN
  IF ActionName = 'GetCategory' THEN
    -- ActiveStatus is the Category enum: 0 all, 1 active, 2 inactive.
    SELECT cat.Category_Id, cat.CategoryName, cat.ActiveStatus FROM Categories cat
    WHERE COALESCE(ActiveStatus, 0) = 0 OR (ActiveStatus = 1 AND cat.ActiveStatus = 1)
      OR (ActiveStatus = 2 AND cat.ActiveStatus = 0)
    ORDER BY cat.Category_Id;

  ELSEIF ActionName = 'SubmitCourseProposal' THEN
    INSERT INTO Courses (User_Id, Title, CourseDescription, Category_Id, TicketPrice, Language, ApprovalStatus)
    VALUES (User_Id, Title, CourseDescription, Category_Id, COALESCE(TicketPrice, 0), Language, 0);

  ELSEIF ActionName = 'GetCourse' THEN
    SELECT c.Course_Id, c.Title, c.Category_Id, cat.CategoryName, c.CourseDescription, c.TicketPrice,
      c.Language, c.ApprovalStatus, c.User_Id, t.FirstName, t.LastName, t.Email, t.TeacherCredentials
    FROM Courses c
    LEFT JOIN Categories cat ON cat.Category_Id = c.Category_Id
    LEFT JOIN Users t ON t.User_Id = c.User_Id
    WHERE c.Course_Id = Course_Id;

  ELSEIF ActionName = 'UpdateCourseProposal' THEN
    -- The course keeps its teacher: an administrator's edit sends the administrator's id.
    UPDATE Courses c SET c.Title = COALESCE(Title, c.Title),
      c.CourseDescription = COALESCE(CourseDescription, c.CourseDescription),
      c.Category_Id = COALESCE(NULLIF(Category_Id, 0), c.Category_Id),
      c.TicketPrice = COALESCE(TicketPrice, c.TicketPrice), c.Language = COALESCE(Language, c.Language),
      c.ApprovalStatus = COALESCE(ApprovalStatus, c.ApprovalStatus), c.ModifiedDate = NOW()
    WHERE c.Course_Id = Course_Id;

  ELSEIF ActionName = 'UpdateApprovalStatus' THEN
    UPDATE Courses c SET c.ApprovalStatus = ApprovalStatus,
      c.ApprovedDate = CASE WHEN ApprovalStatus = 1 THEN NOW() ELSE c.ApprovedDate END
    WHERE c.Course_Id = Course_Id;

  ELSEIF ActionName = 'DeleteCourse' THEN
    DELETE FROM Videos WHERE Videos.Course_Id = Course_Id;
    DELETE FROM Attachments WHERE Attachments.Course_Id = Course_Id;
    DELETE FROM Wishlist WHERE Wishlist.Course_Id = Course_Id;
    DELETE FROM Courses WHERE Courses.Course_Id = Course_Id;

  ELSEIF ActionName = 'GetMyTeachings' THEN
    SELECT c.Course_Id, c.Title, c.Category_Id, cat.CategoryName, c.TicketPrice, c.Language,
      c.ApprovalStatus, c.PromoImageRandom_Id, c.PromoImageType, c.CreatedDate,
      c.User_Id, t.FirstName, t.LastName, t.Email, t.ProfilePhoto
    FROM Courses c
    LEFT JOIN Categories cat ON cat.Category_Id = c.Category_Id
    JOIN Users t ON t.User_Id = c.User_Id
    WHERE c.User_Id = User_Id ORDER BY c.Course_Id DESC;

  ELSEIF ActionName = 'GetMyLearnings' THEN
    SELECT c.Course_Id, c.Title, c.Category_Id, cat.CategoryName, c.TicketPrice, c.Language,
      c.PromoImageRandom_Id, c.PromoImageType, l.StartedStatus, l.CompletedStatus, l.EnrolledDate,
      c.User_Id, t.FirstName, t.LastName, t.Email, t.ProfilePhoto
    FROM Learnings l
    JOIN Courses c ON c.Course_Id = l.Course_Id
    LEFT JOIN Categories cat ON cat.Category_Id = c.Category_Id
    JOIN Users t ON t.User_Id = c.User_Id
    WHERE l.User_Id = User_Id ORDER BY l.EnrolledDate DESC, l.Learning_Id DESC;

  ELSEIF ActionName = 'InsertLearnings' THEN
    INSERT IGNORE INTO Learnings (User_Id, Course_Id) VALUES (User_Id, Course_Id);

  ELSEIF ActionName = 'InsertCheckoutLearnings' THEN
    -- Enrols the user in each course of the comma-separated list, then lists those enrolments.
    INSERT IGNORE INTO Learnings (User_Id, Course_Id)
    SELECT User_Id, c.Course_Id FROM Courses c
    WHERE FIND_IN_SET(c.Course_Id, REPLACE(Course_IdsList, ' ', '')) > 0;
    SELECT l.Learning_Id, l.User_Id, l.Course_Id, c.Title FROM Learnings l
    JOIN Courses c ON c.Course_Id = l.Course_Id
    WHERE l.User_Id = User_Id AND FIND_IN_SET(l.Course_Id, REPLACE(Course_IdsList, ' ', '')) > 0;

  ELSEIF ActionName = 'CourseStartedStatus' THEN
    UPDATE Learnings l SET l.StartedStatus = 1, l.StartedDate = COALESCE(l.StartedDate, NOW())
    WHERE l.User_Id = User_Id AND l.Course_Id = Course_Id;

  ELSEIF ActionName = 'CourseCompletedStatus' THEN
    UPDATE Learnings l SET l.CompletedStatus = 1, l.CompletedDate = COALESCE(l.CompletedDate, NOW())
    WHERE l.User_Id = User_Id AND l.Course_Id = Course_Id;

  ELSEIF ActionName = 'GetVideosLessons' THEN
    SELECT v.Video_Id, v.Course_Id, v.Title, v.VideoGroup, v.FileType, v.Random_Id, v.hashed_Id, v.VideoLink
    FROM Videos v WHERE v.Course_Id = Course_Id ORDER BY v.Video_Id;

  ELSEIF ActionName = 'InsertWishlist' THEN
    INSERT IGNORE INTO Wishlist (User_Id, Course_Id) VALUES (User_Id, Course_Id);

  ELSEIF ActionName = 'RemoveWishlist' THEN
    DELETE FROM Wishlist WHERE Wishlist.User_Id = User_Id AND Wishlist.Course_Id = Course_Id;

  ELSEIF ActionName = 'Wishlist' THEN
    SELECT w.Id, w.User_Id, w.Course_Id FROM Wishlist w WHERE w.User_Id = User_Id AND w.Course_Id = Course_Id;

  ELSEIF ActionName = 'GetMyWishlist' THEN
    SELECT c.Course_Id, c.Title, c.Category_Id, cat.CategoryName, c.TicketPrice, c.Language,
      c.PromoImageRandom_Id, c.PromoImageType,
      c.User_Id, t.FirstName, t.LastName, t.Email, t.ProfilePhoto
    FROM Wishlist w
    JOIN Courses c ON c.Course_Id = w.Course_Id
    LEFT JOIN Categories cat ON cat.Category_Id = c.Category_Id
    JOIN Users t ON t.User_Id = c.User_Id
    WHERE w.User_Id = User_Id ORDER BY w.CreatedDate DESC, w.Id DESC;
  END IF;
END//
DELIMITER ;
