-- Welbefen_ManageVideoLessons: lessons (video service media or YouTube links), the promo video and
-- promo image (rows of VideoGroup 'PROMO' kept apart by FileType), attachments and their downloads,
-- approvals, watched seconds and notes, in MariaDB's dialect. Writes end with their DML, so the
-- call reports its rows; a Video_Id / File_Id / Note_Id of 0 or NULL saves a new row.
SET NAMES utf8mb4;

DELIMITER //
CREATE PROCEDURE Welbefen_ManageVideoLessons(IN ActionName VARCHAR(60), IN PageIndex INT, IN PageSize INT,
  IN Course_Id INT, IN Video_Id INT, IN Title VARCHAR(255), IN Random_Id VARCHAR(100), IN FileName VARCHAR(255),
  IN VideoGroup VARCHAR(10), IN Duration VARCHAR(20), IN hashed_Id VARCHAR(100), IN thumbnail VARCHAR(500),
  IN VideoLink VARCHAR(500), IN FileType VARCHAR(10), IN VideoType VARCHAR(20), IN PromoImageRandom_Id VARCHAR(100),
  IN PromoImageType VARCHAR(20), IN File_Id INT, IN ApprovalIdsList VARCHAR(2000),
  IN AttachmentsApprovalIdsList VARCHAR(2000), IN ApprovalStatus INT, IN User_Id INT, IN Lesson_Id INT,
  IN Note TEXT, IN Note_Id INT)
BEGIN
  DECLARE vSize BIGINT DEFAULT 1000000000;
  DECLARE vOffset BIGINT DEFAULT 0;
  DECLARE vId INT;
  DECLARE vIds VARCHAR(2000);
  IF PageSize > 0 THEN
    SET vSize = PageSize;
    SET vOffset = IF(PageIndex > 1, (PageIndex - 1) * PageSize, 0);
  END IF;

  IF ActionName = 'GetPendingVideosList' THEN
    -- Courses with media or attachments waiting for the administrator.
    SELECT q.*, ROW_NUMBER() OVER (ORDER BY q.Course_Id DESC) AS RowNumber, COUNT(*) OVER () AS RecordCount
    FROM (SELECT c.Course_Id, c.Title, u.Email, CONCAT_WS(' ', u.FirstName, u.LastName) AS teachername, c.User_Id,
        (SELECT COUNT(*) FROM Videos v WHERE v.Course_Id = c.Course_Id AND v.ApprovalStatus = 0) AS pendingvideoscount,
        (SELECT COUNT(*) FROM Attachments a WHERE a.Course_Id = c.Course_Id AND a.ApprovalStatus = 0) AS pendingattachmentcount
      FROM Courses c JOIN Users u ON u.User_Id = c.User_Id) q
    WHERE q.pendingvideoscount > 0 OR q.pendingattachmentcount > 0
    ORDER BY RowNumber LIMIT vOffset, vSize;

  ELSEIF ActionName = 'GetMyCourse' THEN
    SELECT c.*, u.Email, u.FirstName, u.LastName FROM Courses c JOIN Users u ON u.User_Id = c.User_Id
    WHERE c.Course_Id = Course_Id;
    SELECT v.* FROM Videos v WHERE v.Course_Id = Course_Id ORDER BY v.Video_Id;
    SELECT a.* FROM Attachments a WHERE a.Course_Id = Course_Id ORDER BY a.Id;

  ELSEIF ActionName = 'GetMyAttachment' THEN
    -- The attachments of a course that wait for approval.
    SELECT a.* FROM Attachments a WHERE a.Course_Id = Course_Id AND a.ApprovalStatus = 0 ORDER BY a.Id;

  ELSEIF ActionName = 'SavePromoImage' THEN
    UPDATE Courses c SET c.PromoImageRandom_Id = PromoImageRandom_Id, c.PromoImageType = PromoImageType,
      c.ModifiedDate = NOW() WHERE c.Course_Id = Course_Id;
    SELECT u.Email, c.Course_Id FROM Courses c JOIN Users u ON u.User_Id = c.User_Id WHERE c.Course_Id = Course_Id;

  ELSEIF ActionName = 'SaveVideo' THEN
    -- New media for an existing row (the call names no course).
    UPDATE Videos v SET v.Title = COALESCE(Title, v.Title), v.Random_Id = Random_Id, v.FileName = FileName,
      v.VideoGroup = COALESCE(VideoGroup, v.VideoGroup), v.Duration = Duration, v.hashed_Id = hashed_Id,
      v.thumbnail = thumbnail, v.VideoLink = VideoLink, v.ApprovalStatus = 0, v.ModifiedDate = NOW()
    WHERE v.Video_Id = Video_Id;
    SELECT v.* FROM Videos v WHERE v.Video_Id = Video_Id;

  ELSEIF ActionName IN ('SavePromoVideo', 'SaveLessonVideo', 'SaveVideoLessonAsLink', 'SaveVideoLesson') THEN
    SET vId = NULLIF(Video_Id, 0);
    IF ActionName = 'SavePromoVideo' THEN
      -- One promo video and one promo image per course: a new upload replaces the one of its kind.
      SET FileType = COALESCE(FileType, 'video');
      IF vId IS NULL THEN
        SET vId = (SELECT MAX(v.Video_Id) FROM Videos v WHERE v.Course_Id = Course_Id AND v.VideoGroup = 'PROMO'
          AND v.FileType = FileType);
      END IF;
    END IF;
    IF vId IS NULL THEN
      INSERT INTO Videos (Course_Id, Title, Random_Id, FileName, VideoGroup, FileType, VideoType, Duration, hashed_Id,
        thumbnail, VideoLink)
      VALUES (Course_Id, Title, Random_Id, FileName, IF(ActionName = 'SavePromoVideo', 'PROMO', 'LESSON'),
        COALESCE(FileType, 'video'), COALESCE(VideoType, IF(ActionName = 'SaveVideoLessonAsLink', 'link', NULL)),
        Duration, hashed_Id, thumbnail, VideoLink);
    ELSE
      UPDATE Videos v SET v.Title = COALESCE(Title, v.Title), v.Random_Id = COALESCE(Random_Id, v.Random_Id),
        v.FileName = COALESCE(FileName, v.FileName), v.FileType = COALESCE(FileType, v.FileType),
        v.VideoType = COALESCE(VideoType, v.VideoType), v.Duration = Duration, v.hashed_Id = hashed_Id,
        v.thumbnail = thumbnail, v.VideoLink = VideoLink, v.ApprovalStatus = 0, v.ModifiedDate = NOW()
      WHERE v.Video_Id = vId;
    END IF;
    IF ActionName = 'SaveVideoLesson' THEN
      SELECT v.Video_Id, v.Course_Id, u.Email FROM Videos v JOIN Courses c ON c.Course_Id = v.Course_Id
      JOIN Users u ON u.User_Id = c.User_Id WHERE v.Video_Id = COALESCE(vId, LAST_INSERT_ID());
    END IF;

  ELSEIF ActionName = 'RemovePromoVideo' THEN
    UPDATE Courses c SET c.PromoVideoLink = NULL WHERE c.Course_Id = Course_Id;
    DELETE v FROM Videos v WHERE v.Course_Id = Course_Id AND v.VideoGroup = 'PROMO' AND v.FileType = 'video';

  ELSEIF ActionName IN ('DeleteVideoLesson', 'DeleteVideoInfo') THEN
    -- DeleteVideoLesson removes a lesson, DeleteVideoInfo any media row (a promo image too).
    DELETE p FROM VideoProgress p WHERE p.Video_Id = Video_Id;
    DELETE v FROM Videos v WHERE v.Video_Id = Video_Id AND (ActionName = 'DeleteVideoInfo' OR v.VideoGroup = 'LESSON');

  ELSEIF ActionName IN ('GetVideoDetail', 'GetVideoInfo') THEN
    SELECT v.*, c.Title AS course_title FROM Videos v JOIN Courses c ON c.Course_Id = v.Course_Id
    WHERE v.Video_Id = Video_Id;

  ELSEIF ActionName = 'GetAttachments' THEN
    SELECT a.*, a.Id AS File_Id, u.Email, c.Title AS course_title FROM Attachments a
    JOIN Courses c ON c.Course_Id = a.Course_Id JOIN Users u ON u.User_Id = c.User_Id WHERE a.Id = File_Id;

  ELSEIF ActionName = 'GetAttachmentsByCourse' THEN
    SELECT a.* FROM Attachments a WHERE a.Course_Id = Course_Id ORDER BY a.Id;
    SELECT u.Email, c.Title, c.Course_Id FROM Courses c JOIN Users u ON u.User_Id = c.User_Id WHERE c.Course_Id = Course_Id;

  ELSEIF ActionName = 'RemoveAttachments' THEN
    DELETE a FROM Attachments a WHERE a.Id = File_Id;

  ELSEIF ActionName = 'SaveVideoTitle' THEN
    UPDATE Videos v SET v.Title = Title, v.ModifiedDate = NOW()
    WHERE v.Video_Id = Video_Id AND (VideoGroup IS NULL OR v.VideoGroup = VideoGroup);

  ELSEIF ActionName = 'SaveFile' THEN
    -- The file lies at /Upload/<teacher's e-mail>/courses/<course>/<RandomId><extension of FileName>.
    IF COALESCE(File_Id, 0) > 0 THEN
      UPDATE Attachments a JOIN Courses c ON c.Course_Id = a.Course_Id JOIN Users u ON u.User_Id = c.User_Id
      SET a.Title = Title, a.RandomId = Random_Id, a.FileName = FileName, a.ApprovalStatus = 0, a.ModifiedDate = NOW(),
        a.FilePath = CONCAT('/Upload/', u.Email, '/courses/', a.Course_Id, '/', Random_Id,
          IF(LOCATE('.', FileName) > 0, CONCAT('.', SUBSTRING_INDEX(FileName, '.', -1)), ''))
      WHERE a.Id = File_Id;
    ELSE
      INSERT INTO Attachments (Course_Id, Title, RandomId, FileName, FilePath)
      SELECT c.Course_Id, Title, Random_Id, FileName, CONCAT('/Upload/', u.Email, '/courses/', c.Course_Id, '/', Random_Id,
          IF(LOCATE('.', FileName) > 0, CONCAT('.', SUBSTRING_INDEX(FileName, '.', -1)), ''))
      FROM Courses c JOIN Users u ON u.User_Id = c.User_Id WHERE c.Course_Id = Course_Id;
    END IF;

  ELSEIF ActionName = 'SaveFileTitle' THEN
    UPDATE Attachments a SET a.Title = Title, a.ModifiedDate = NOW() WHERE a.Id = File_Id;

  ELSEIF ActionName = 'PendingVideos' THEN
    SELECT v.*, c.Title AS coursetitle, c.Course_Id AS courseid FROM Videos v JOIN Courses c ON c.Course_Id = v.Course_Id
    WHERE v.Course_Id = Course_Id AND v.VideoGroup = 'PROMO' AND v.ApprovalStatus = 0 ORDER BY v.FileType DESC, v.Video_Id;
    SELECT v.*, c.Title AS coursetitle, c.Course_Id AS courseid FROM Videos v JOIN Courses c ON c.Course_Id = v.Course_Id
    WHERE v.Course_Id = Course_Id AND v.VideoGroup = 'LESSON' AND v.ApprovalStatus = 0 ORDER BY v.Video_Id;

  ELSEIF ActionName = 'UpdateApprovalStatus' THEN
    SET vIds = REPLACE(ApprovalIdsList, ' ', '');
    UPDATE Videos v SET v.ApprovalStatus = ApprovalStatus, v.ModifiedDate = NOW() WHERE FIND_IN_SET(v.Video_Id, vIds);

  ELSEIF ActionName = 'UpdateAttachmentsApprovalStatus' THEN
    SET vIds = REPLACE(AttachmentsApprovalIdsList, ' ', '');
    UPDATE Attachments a SET a.ApprovalStatus = ApprovalStatus, a.ModifiedDate = NOW() WHERE FIND_IN_SET(a.Id, vIds);

  ELSEIF ActionName = 'GetVideos' THEN
    SET vIds = REPLACE(ApprovalIdsList, ' ', '');
    SELECT v.*, c.Title AS coursetitle, u.Email, u.FirstName, u.LastName FROM Videos v
    JOIN Courses c ON c.Course_Id = v.Course_Id JOIN Users u ON u.User_Id = c.User_Id
    WHERE FIND_IN_SET(v.Video_Id, vIds) AND (COALESCE(Course_Id, 0) <= 0 OR v.Course_Id = Course_Id) ORDER BY v.Video_Id;

  ELSEIF ActionName = 'GetAttachmentsApproval' THEN
    SET vIds = REPLACE(ApprovalIdsList, ' ', '');
    SELECT a.*, c.Title AS coursetitle, u.Email, u.FirstName, u.LastName FROM Attachments a
    JOIN Courses c ON c.Course_Id = a.Course_Id JOIN Users u ON u.User_Id = c.User_Id
    WHERE FIND_IN_SET(a.Id, vIds) AND (COALESCE(Course_Id, 0) <= 0 OR a.Course_Id = Course_Id) ORDER BY a.Id;

  ELSEIF ActionName = 'InsertVideoDuration' THEN
    -- Keeps the furthest point a user has watched of a lesson, in seconds.
    INSERT INTO VideoProgress (Video_Id, User_Id, DurationCompleted) VALUES (Video_Id, User_Id, CAST(Duration AS DECIMAL(12,2)))
    ON DUPLICATE KEY UPDATE DurationCompleted = GREATEST(DurationCompleted, VALUES(DurationCompleted)), ModifiedDate = NOW();

  ELSEIF ActionName = 'InsertAttachmentsDownloadHistory' THEN
    UPDATE Attachments a SET a.FileCount = a.FileCount + 1 WHERE a.Id = File_Id;
    INSERT INTO AttachmentDownloads (File_Id, User_Id) VALUES (File_Id, NULLIF(User_Id, 0));

  ELSEIF ActionName = 'SaveNotes' THEN
    IF COALESCE(Note_Id, 0) > 0 THEN
      UPDATE Notes n SET n.Note = Note, n.ModifiedDate = NOW() WHERE n.Note_Id = Note_Id;
    ELSE
      INSERT INTO Notes (Lesson_Id, User_Id, Note) VALUES (Lesson_Id, User_Id, Note);
    END IF;

  ELSEIF ActionName = 'SelectNotesForUser' THEN
    SELECT n.* FROM Notes n WHERE n.Lesson_Id = Lesson_Id AND n.User_Id = User_Id ORDER BY n.Note_Id DESC;

  ELSEIF ActionName = 'SelectNoteForUpdate' THEN
    SELECT n.* FROM Notes n WHERE n.Note_Id = Note_Id;

  ELSEIF ActionName = 'DeleteNotes' THEN
    DELETE n FROM Notes n WHERE n.Note_Id = Note_Id;
  END IF;
END//
DELIMITER ;
