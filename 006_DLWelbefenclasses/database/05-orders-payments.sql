-- Welbefen_ManageCourseOrders (orders from the payment gateway's answer, refunds entered by the
-- administrator) and Welbefen_ManagePayment (revenue and refund reports, payment settings).
-- An order whose gateway response code is 1 (approved) records one payment per course, with the
-- administrator's commission (Commpercourse, a percentage of the price) taken from PaymentSettings.
SET NAMES utf8mb4;

INSERT INTO PaymentResponseCodes (ResponseCode, Description) VALUES (1, 'Transacción aprobada');

DELIMITER //
CREATE PROCEDURE Welbefen_ManageCourseOrders(
  IN ActionName VARCHAR(50),
  IN CourseId INT,
  IN RefundAmount DECIMAL(10,2),
  IN ModeOfPayment VARCHAR(50),
  IN RefundComment TEXT,
  IN RefundDate DATETIME,
  IN UserId INT,
  IN RefundPayRefNo VARCHAR(100),
  IN PaymentType VARCHAR(50),
  IN RandomOrderId VARCHAR(20),
  IN CourseIds VARCHAR(1000),
  IN ResponseCode VARCHAR(20),
  IN TransactionId VARCHAR(100),
  IN PaymentDate DATETIME)
BEGIN
  DECLARE vOrderId INT;
  DECLARE vPaymentId INT;
  IF ActionName = 'CreateOrder' THEN
    INSERT INTO Orders (RandomOrderId, UserId, PaymentType, PaymentDate, CourseIds, ResponseCode, TransactionId)
    VALUES (RandomOrderId, UserId, PaymentType, PaymentDate, CourseIds, ResponseCode, TransactionId);
    SET vOrderId = LAST_INSERT_ID();
    IF ResponseCode = '1' THEN
      INSERT INTO PaymentHistory (Order_Id, CourseId, UserId, PaidAmount, CommissionAmount, Paymentmode, PaymentDate)
      SELECT vOrderId, c.Course_Id, UserId, c.TicketPrice,
        ROUND(c.TicketPrice * COALESCE((SELECT ps.Commpercourse FROM PaymentSettings ps ORDER BY ps.Id LIMIT 1), 0) / 100, 2),
        PaymentType, COALESCE(PaymentDate, NOW())
      FROM Courses c WHERE FIND_IN_SET(c.Course_Id, REPLACE(CourseIds, ' ', '')) > 0;
    END IF;
    INSERT INTO OrderItems (Order_Id, Course_Id, Price)
    SELECT vOrderId, c.Course_Id, c.TicketPrice FROM Courses c
    WHERE FIND_IN_SET(c.Course_Id, REPLACE(CourseIds, ' ', '')) > 0;

  ELSEIF ActionName = 'GetResponseDescription' THEN
    SELECT COALESCE((SELECT r.Description FROM PaymentResponseCodes r WHERE r.ResponseCode = ResponseCode),
      CONCAT('Transacción no aprobada (código ', COALESCE(ResponseCode, ''), ')')) AS Description;

  ELSEIF ActionName = 'GetSubscribedUsers' THEN
    -- The users who paid for the course.
    SELECT DISTINCT u.User_Id, CONCAT_WS(' ', u.FirstName, u.LastName) AS Name
    FROM PaymentHistory p JOIN Users u ON u.User_Id = p.UserId
    WHERE p.CourseId = CourseId ORDER BY Name;

  ELSEIF ActionName = 'GetPaidAmount' THEN
    SELECT p.PaidAmount FROM PaymentHistory p
    WHERE p.CourseId = CourseId AND p.UserId = UserId ORDER BY p.PaymentHistoryId DESC LIMIT 1;

  ELSEIF ActionName = 'SaveRefundDetials' THEN
    -- The refund belongs to the user's latest payment for the course; saving again replaces it.
    SET vPaymentId = (SELECT p.PaymentHistoryId FROM PaymentHistory p
      WHERE p.CourseId = CourseId AND p.UserId = UserId ORDER BY p.PaymentHistoryId DESC LIMIT 1);
    INSERT INTO Refunds (PaymentHistoryId, RefundAmount, ModeOfPayment, RefundPayRefNo, RefundComment, RefundDate)
    SELECT vPaymentId, COALESCE(RefundAmount, 0), ModeOfPayment, RefundPayRefNo, RefundComment, RefundDate
    FROM DUAL WHERE vPaymentId IS NOT NULL
    ON DUPLICATE KEY UPDATE RefundAmount = VALUES(RefundAmount), ModeOfPayment = VALUES(ModeOfPayment),
      RefundPayRefNo = VALUES(RefundPayRefNo), RefundComment = VALUES(RefundComment), RefundDate = VALUES(RefundDate);
  END IF;
END//

CREATE PROCEDURE Welbefen_ManagePayment(
  IN ActionName VARCHAR(50),
  IN Course_Id INT,
  IN User_Id INT,
  IN Paypal_email VARCHAR(150),
  IN Commpercourse DECIMAL(10,2),
  IN PageIndex INT,
  IN PageSize INT,
  IN PaymentHistoryId INT)
BEGIN
  DECLARE vOffset INT DEFAULT 0;
  DECLARE vLimit INT DEFAULT 2147483647;
  IF COALESCE(PageSize, 0) > 0 THEN
    SET vLimit = PageSize;
    SET vOffset = (GREATEST(COALESCE(PageIndex, 1), 1) - 1) * PageSize;
  END IF;

  IF ActionName IN ('PaymentHistory', 'PaymentHistoryByCourse', 'PaymentHistoryByTeacher') THEN
    -- The payments in the report: all, one course's (@Course_Id) or one teacher's (@User_Id).
    DROP TEMPORARY TABLE IF EXISTS tmpPayments;
    CREATE TEMPORARY TABLE tmpPayments AS
    SELECT ROW_NUMBER() OVER (ORDER BY p.PaymentDate, p.PaymentHistoryId) AS RowNumber,
      p.PaymentHistoryId, c.Course_Id, c.Title AS coursename, t.User_Id AS Teacher_Id,
      CONCAT_WS(' ', t.FirstName, t.LastName) AS teachername, b.User_Id,
      CONCAT_WS(' ', b.FirstName, b.LastName) AS PaidBy, p.PaidAmount AS Paidamount,
      p.CommissionAmount AS commissionamount, p.Paymentmode, p.PaymentDate AS PaidOn
    FROM PaymentHistory p
    JOIN Courses c ON c.Course_Id = p.CourseId
    JOIN Users t ON t.User_Id = c.User_Id
    LEFT JOIN Users b ON b.User_Id = p.UserId
    WHERE (ActionName <> 'PaymentHistoryByCourse' OR p.CourseId = Course_Id)
      AND (ActionName <> 'PaymentHistoryByTeacher' OR c.User_Id = User_Id);
    IF ActionName = 'PaymentHistory' THEN
      -- Tables: 0 paid courses, 1 their teachers, 2 the history, 3 the totals.
      SELECT DISTINCT h.Course_Id, h.coursename AS CourseName FROM tmpPayments h ORDER BY h.coursename;
      SELECT DISTINCT h.Teacher_Id, h.teachername AS TeacherName FROM tmpPayments h ORDER BY h.teachername;
    END IF;
    SELECT h.* FROM tmpPayments h ORDER BY h.RowNumber;
    SELECT COALESCE(SUM(h.Paidamount), 0) AS totalamount, COALESCE(SUM(h.commissionamount), 0) AS totalcomm
    FROM tmpPayments h;
    DROP TEMPORARY TABLE tmpPayments;

  ELSEIF ActionName IN ('RefundHistory', 'RefundHistoryByCourse', 'RefundHistoryByTeacher', 'RefundHistoryByCoursePaged') THEN
    -- Refunds: all, one course's (@Course_Id, also paged with @PageIndex from 1 and @PageSize),
    -- or one teacher's courses' (@User_Id). Each row carries the total as RecordCount.
    SELECT ROW_NUMBER() OVER (ORDER BY r.RefundDate, r.Refund_Id) AS RowNumber, COUNT(*) OVER () AS RecordCount,
      p.PaymentHistoryId, c.Course_Id, c.Title AS coursename, CONCAT_WS(' ', t.FirstName, t.LastName) AS teachername,
      b.User_Id, CONCAT_WS(' ', b.FirstName, b.LastName) AS Name, p.PaidAmount, r.RefundAmount,
      r.ModeOfPayment, r.RefundPayRefNo, r.RefundComment, r.RefundDate
    FROM Refunds r
    JOIN PaymentHistory p ON p.PaymentHistoryId = r.PaymentHistoryId
    JOIN Courses c ON c.Course_Id = p.CourseId
    JOIN Users t ON t.User_Id = c.User_Id
    LEFT JOIN Users b ON b.User_Id = p.UserId
    WHERE (ActionName NOT IN ('RefundHistoryByCourse', 'RefundHistoryByCoursePaged') OR p.CourseId = Course_Id)
      AND (ActionName <> 'RefundHistoryByTeacher' OR c.User_Id = User_Id)
    ORDER BY r.RefundDate, r.Refund_Id
    LIMIT vOffset, vLimit;

  ELSEIF ActionName = 'GetRefundDetailsForEdit' THEN
    SELECT p.PaymentHistoryId, b.User_Id, CONCAT_WS(' ', b.FirstName, b.LastName) AS Name, p.PaidAmount,
      r.RefundAmount, r.RefundDate, r.ModeOfPayment, r.RefundPayRefNo, r.RefundComment
    FROM PaymentHistory p
    JOIN Users b ON b.User_Id = p.UserId
    LEFT JOIN Refunds r ON r.PaymentHistoryId = p.PaymentHistoryId
    WHERE p.PaymentHistoryId = PaymentHistoryId;

  ELSEIF ActionName = 'DeleteRefundHistory' THEN
    DELETE FROM Refunds WHERE Refunds.PaymentHistoryId = PaymentHistoryId;

  ELSEIF ActionName = 'InsertUpdatePaymentSettingsInfo' THEN
    INSERT INTO PaymentSettings (User_Id, Paypal_email, Commpercourse) VALUES (User_Id, Paypal_email, COALESCE(Commpercourse, 0))
    ON DUPLICATE KEY UPDATE Paypal_email = VALUES(Paypal_email), Commpercourse = VALUES(Commpercourse), ModifiedDate = NOW();
    SELECT ps.User_Id, ps.Paypal_email, ps.Commpercourse FROM PaymentSettings ps WHERE ps.User_Id = User_Id;

  ELSEIF ActionName = 'paymentsetngsInfoaccountcheck' THEN
    SELECT ps.User_Id, ps.Paypal_email, ps.Commpercourse FROM PaymentSettings ps WHERE ps.User_Id = User_Id;
  END IF;
END//
DELIMITER ;
