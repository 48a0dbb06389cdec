-- Welbefen_ManageCommunity: the classmates of a course, its forum topics, their comments and the
-- replies to a comment, in MariaDB's dialect. The lists end with the course owner's row, which the
-- pages read as the last table. Rejected comments and replies (ApprovalStatus 2) are not shown.
SET NAMES utf8mb4;

DELIMITER //
CREATE PROCEDURE Welbefen_ManageCommunity(IN ActionName VARCHAR(60), IN Course_Id INT, IN PageIndex INT,
  IN PageSize INT, IN User_Id INT, IN searchtext VARCHAR(255), IN Title VARCHAR(255), IN MessageText TEXT,
  IN DiscussionTopic_Id INT, IN comment_id INT, IN Description TEXT, IN ApprovalStatus INT)
BEGIN
  DECLARE vSize BIGINT DEFAULT 1000000000;
  DECLARE vOffset BIGINT DEFAULT 0;
  DECLARE vCourse INT DEFAULT Course_Id;
  IF PageSize > 0 THEN
    SET vSize = PageSize;
    SET vOffset = IF(PageIndex > 1, (PageIndex - 1) * PageSize, 0);
  END IF;

  IF ActionName IN ('GetEnrolledUser', 'GetEnrolledUserViaSearch') THEN
    -- The other students enrolled in the course, optionally those whose name holds searchtext.
    SELECT u.User_Id, CONCAT_WS(' ', u.FirstName, u.LastName) AS UserName, u.FirstName, u.LastName, u.Email,
      u.ProfilePhoto, u.Headline, u.Country, u.City, l.EnrolledDate,
      ROW_NUMBER() OVER (ORDER BY u.FirstName, u.LastName, u.User_Id) AS RowNumber, COUNT(*) OVER () AS RecordCount
    FROM Learnings l JOIN Users u ON u.User_Id = l.User_Id
    WHERE l.Course_Id = Course_Id AND u.User_Id <> COALESCE(User_Id, 0)
      AND (ActionName = 'GetEnrolledUser' OR COALESCE(searchtext, '') = ''
        OR CONCAT_WS(' ', u.FirstName, u.LastName) LIKE CONCAT('%', searchtext, '%'))
    ORDER BY RowNumber LIMIT vOffset, vSize;

  ELSEIF ActionName = 'SaveDiscussion' THEN
    INSERT INTO DiscussionTopics (Course_Id, User_Id, Title, Description) VALUES (Course_Id, User_Id, Title, MessageText);

  ELSEIF ActionName = 'GetDiscussionTopics' THEN
    SELECT t.DiscussionTopic_Id, t.Course_Id, t.User_Id, t.Title, t.Description, t.CreatedDate, u.FirstName, u.LastName,
      CONCAT_WS(' ', u.FirstName, u.LastName) AS UserName, u.Email, u.ProfilePhoto,
      (SELECT COUNT(*) FROM DiscussionComments dc WHERE dc.DiscussionTopic_Id = t.DiscussionTopic_Id
        AND dc.ApprovalStatus <> 2) AS comments,
      ROW_NUMBER() OVER (ORDER BY t.CreatedDate DESC, t.DiscussionTopic_Id DESC) AS RowNumber, COUNT(*) OVER () AS RecordCount
    FROM DiscussionTopics t JOIN Users u ON u.User_Id = t.User_Id
    WHERE t.Course_Id = Course_Id
    ORDER BY RowNumber LIMIT vOffset, vSize;

  ELSEIF ActionName = 'GetDiscussionDetailAndComment' THEN
    SET vCourse = (SELECT t.Course_Id FROM DiscussionTopics t WHERE t.DiscussionTopic_Id = DiscussionTopic_Id);
    SELECT t.DiscussionTopic_Id, t.Course_Id, t.User_Id, t.Title, t.Description, t.CreatedDate, u.FirstName, u.LastName,
      u.Email, u.ProfilePhoto,
      (SELECT COUNT(*) FROM DiscussionComments dc WHERE dc.DiscussionTopic_Id = t.DiscussionTopic_Id
        AND dc.ApprovalStatus <> 2) AS CommentsCount
    FROM DiscussionTopics t JOIN Users u ON u.User_Id = t.User_Id
    WHERE t.DiscussionTopic_Id = DiscussionTopic_Id;
    SELECT dc.Comment_Id, dc.DiscussionTopic_Id, dc.User_Id, dc.Description, dc.ApprovalStatus, dc.CreatedDate,
      u.FirstName, u.LastName, CONCAT_WS(' ', u.FirstName, u.LastName) AS UserName, u.Email, u.ProfilePhoto,
      (SELECT COUNT(*) FROM CommentResponses cr WHERE cr.Comment_Id = dc.Comment_Id AND cr.ApprovalStatus <> 2)
        AS ResponsesCount
    FROM DiscussionComments dc JOIN Users u ON u.User_Id = dc.User_Id
    WHERE dc.DiscussionTopic_Id = DiscussionTopic_Id AND dc.ApprovalStatus <> 2
    ORDER BY dc.CreatedDate, dc.Comment_Id;

  ELSEIF ActionName = 'GetCommentResponse' THEN
    SELECT cr.Response_Id, cr.Comment_Id, cr.User_Id, cr.Description, cr.ApprovalStatus, cr.CreatedDate, u.FirstName,
      u.LastName, CONCAT_WS(' ', u.FirstName, u.LastName) AS UserName, u.Email, u.ProfilePhoto
    FROM CommentResponses cr JOIN Users u ON u.User_Id = cr.User_Id
    WHERE cr.Comment_Id = comment_id AND cr.ApprovalStatus <> 2
    ORDER BY cr.CreatedDate, cr.Response_Id;

  ELSEIF ActionName = 'AddCommentResponse' THEN
    INSERT INTO CommentResponses (Comment_Id, User_Id, Description, ApprovalStatus)
    VALUES (comment_id, User_Id, Description, COALESCE(ApprovalStatus, 0));

  ELSEIF ActionName = 'AddComment' THEN
    INSERT INTO DiscussionComments (DiscussionTopic_Id, User_Id, Description, ApprovalStatus)
    VALUES (DiscussionTopic_Id, User_Id, Description, COALESCE(ApprovalStatus, 0));
  END IF;

  IF ActionName IN ('GetEnrolledUser', 'GetEnrolledUserViaSearch', 'GetDiscussionTopics', 'GetDiscussionDetailAndComment') THEN
    SELECT u.User_Id, u.Email, u.ProfilePhoto AS Profilephoto, CONCAT_WS(' ', u.FirstName, u.LastName) AS UserName,
      c.Course_Id, c.Title
    FROM Courses c JOIN Users u ON u.User_Id = c.User_Id WHERE c.Course_Id = vCourse;
  END IF;
END//
DELIMITER ;
