-- Tables of the Welbefen e-learning site, in MariaDB's dialect. Names and columns follow the
-- parameters the data layer (006) sends and the columns the pages (003) read back.
-- ApprovalStatus is 0 pending, 1 approved, 2 rejected wherever it stands.
SET NAMES utf8mb4;

CREATE TABLE Users (
  User_Id INT AUTO_INCREMENT PRIMARY KEY,
  Email VARCHAR(150) NOT NULL,
  Password VARCHAR(200) NULL,
  FirstName VARCHAR(100) NULL,
  LastName VARCHAR(100) NULL,
  ProfilePhoto VARCHAR(255) NULL,
  Headline VARCHAR(255) NULL,
  Description TEXT NULL,
  Country VARCHAR(100) NULL,
  Language VARCHAR(50) NULL,
  City VARCHAR(100) NULL,
  FaceBookAccount VARCHAR(255) NULL,
  TwitterAccount VARCHAR(255) NULL,
  LinkedInAccount VARCHAR(255) NULL,
  FacebookId VARCHAR(50) NULL,
  FacebookImagepath VARCHAR(500) NULL,
  TeacherCredentials TEXT NULL,
  PaypalEmail VARCHAR(150) NULL,
  PaypalDate DATETIME NULL,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ModifiedDate DATETIME NULL,
  UNIQUE KEY UX_Users_Email (Email)
);

CREATE TABLE AdminUsers (
  AdminUser_Id INT AUTO_INCREMENT PRIMARY KEY,
  Email VARCHAR(150) NOT NULL,
  Password VARCHAR(200) NOT NULL,
  FirstName VARCHAR(100) NULL,
  LastName VARCHAR(100) NULL,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ModifiedDate DATETIME NULL,
  UNIQUE KEY UX_AdminUsers_Email (Email)
);

-- Forgot-password links: a token is good until ExpiryDate.
CREATE TABLE PasswordTokens (
  Token_Id INT AUTO_INCREMENT PRIMARY KEY,
  User_Id INT NOT NULL,
  TokenData VARCHAR(200) NOT NULL,
  ExpiryDate DATETIME NOT NULL,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY IX_PasswordTokens_TokenData (TokenData)
);

-- User_Id follows FollowerId (the profile being followed).
CREATE TABLE Followers (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  User_Id INT NOT NULL,
  FollowerId INT NOT NULL,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UNIQUE KEY UX_Followers (User_Id, FollowerId)
);

CREATE TABLE Categories (
  Category_Id INT AUTO_INCREMENT PRIMARY KEY,
  CategoryName VARCHAR(100) NOT NULL,
  ActiveStatus TINYINT(1) NOT NULL DEFAULT 1
);
INSERT INTO Categories (Category_Id, CategoryName) VALUES (1, 'Música'), (2, 'Fotografía'), (3, 'Cocina'), (4, 'Negocios');

-- A course starts as a proposal (ApprovalStatus 0). The promo image is stored on disk as
-- PromoImageRandom_Id + PromoImageType; the promo video is a row of Videos (VideoGroup 'PROMO').
CREATE TABLE Courses (
  Course_Id INT AUTO_INCREMENT PRIMARY KEY,
  User_Id INT NOT NULL,
  Title VARCHAR(255) NOT NULL,
  CourseDescription TEXT NULL,
  Category_Id INT NULL,
  TicketPrice DECIMAL(10,2) NOT NULL DEFAULT 0.00,
  Language VARCHAR(50) NULL,
  ApprovalStatus INT NOT NULL DEFAULT 0,
  PromoImageRandom_Id VARCHAR(100) NULL,
  PromoImageType VARCHAR(20) NULL,
  PromoVideoLink VARCHAR(500) NULL,
  ViewCount INT NOT NULL DEFAULT 0,
  WelcomeEmailStatus TINYINT(1) NOT NULL DEFAULT 0,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ModifiedDate DATETIME NULL,
  ApprovedDate DATETIME NULL,
  KEY IX_Courses_User (User_Id),
  KEY IX_Courses_Category (Category_Id)
);

-- Promo video/image and lessons of a course. Random_Id is the video service's media id (or the
-- stored file name of an image), hashed_Id its hashed id; VideoLink a YouTube link instead.
CREATE TABLE Videos (
  Video_Id INT AUTO_INCREMENT PRIMARY KEY,
  Course_Id INT NOT NULL,
  Title VARCHAR(255) NULL,
  Random_Id VARCHAR(100) NULL,
  FileName VARCHAR(255) NULL,
  VideoGroup VARCHAR(10) NOT NULL DEFAULT 'LESSON',
  FileType VARCHAR(10) NOT NULL DEFAULT 'video',
  VideoType VARCHAR(20) NULL,
  Duration VARCHAR(20) NULL,
  hashed_Id VARCHAR(100) NULL,
  thumbnail VARCHAR(500) NULL,
  VideoLink VARCHAR(500) NULL,
  ApprovalStatus INT NOT NULL DEFAULT 0,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ModifiedDate DATETIME NULL,
  KEY IX_Videos_Course (Course_Id)
);

-- Files attached to a course, stored on disk as RandomId + extension of FileName.
CREATE TABLE Attachments (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Course_Id INT NOT NULL,
  Title VARCHAR(255) NULL,
  RandomId VARCHAR(100) NULL,
  FileName VARCHAR(255) NULL,
  FilePath VARCHAR(500) NULL,
  ApprovalStatus INT NOT NULL DEFAULT 0,
  FileCount INT NOT NULL DEFAULT 0,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ModifiedDate DATETIME NULL,
  KEY IX_Attachments_Course (Course_Id)
);

CREATE TABLE AttachmentDownloads (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  File_Id INT NOT NULL,
  User_Id INT NULL,
  DownloadDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY IX_AttachmentDownloads_File (File_Id)
);

-- Seconds of a lesson a user has watched.
CREATE TABLE VideoProgress (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Video_Id INT NOT NULL,
  User_Id INT NOT NULL,
  DurationCompleted DECIMAL(12,2) NOT NULL DEFAULT 0.00,
  ModifiedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UNIQUE KEY UX_VideoProgress (Video_Id, User_Id)
);

CREATE TABLE Notes (
  Note_Id INT AUTO_INCREMENT PRIMARY KEY,
  Lesson_Id INT NOT NULL,
  User_Id INT NOT NULL,
  Note TEXT NULL,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ModifiedDate DATETIME NULL,
  KEY IX_Notes (Lesson_Id, User_Id)
);

CREATE TABLE Wishlist (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  User_Id INT NOT NULL,
  Course_Id INT NOT NULL,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UNIQUE KEY UX_Wishlist (User_Id, Course_Id)
);

-- Enrolments.
CREATE TABLE Learnings (
  Learning_Id INT AUTO_INCREMENT PRIMARY KEY,
  User_Id INT NOT NULL,
  Course_Id INT NOT NULL,
  StartedStatus TINYINT(1) NOT NULL DEFAULT 0,
  CompletedStatus TINYINT(1) NOT NULL DEFAULT 0,
  EnrolledDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  StartedDate DATETIME NULL,
  CompletedDate DATETIME NULL,
  UNIQUE KEY UX_Learnings (User_Id, Course_Id),
  KEY IX_Learnings_Course (Course_Id)
);

-- Orders sent to the payment gateway; CourseIds is the comma-separated cart, OrderItems one row each.
CREATE TABLE Orders (
  Order_Id INT AUTO_INCREMENT PRIMARY KEY,
  RandomOrderId VARCHAR(20) NOT NULL,
  UserId INT NOT NULL,
  PaymentType VARCHAR(50) NULL,
  PaymentDate DATETIME NULL,
  CourseIds VARCHAR(1000) NULL,
  ResponseCode INT NULL,
  TransactionId VARCHAR(100) NULL,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY IX_Orders_Ref (RandomOrderId)
);

CREATE TABLE OrderItems (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Order_Id INT NOT NULL,
  Course_Id INT NOT NULL,
  Price DECIMAL(10,2) NOT NULL DEFAULT 0.00,
  KEY IX_OrderItems_Order (Order_Id)
);

-- Texts of the gateway's transaction response codes.
CREATE TABLE PaymentResponseCodes (
  ResponseCode INT PRIMARY KEY,
  Description VARCHAR(255) NOT NULL
);

-- One row per course bought by a user; the teacher's share is PaidAmount - CommissionAmount.
CREATE TABLE PaymentHistory (
  PaymentHistoryId INT AUTO_INCREMENT PRIMARY KEY,
  Order_Id INT NULL,
  CourseId INT NOT NULL,
  UserId INT NOT NULL,
  PaidAmount DECIMAL(10,2) NOT NULL DEFAULT 0.00,
  CommissionAmount DECIMAL(10,2) NOT NULL DEFAULT 0.00,
  Paymentmode VARCHAR(50) NULL,
  PaymentDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY IX_PaymentHistory_Course (CourseId),
  KEY IX_PaymentHistory_User (UserId)
);

CREATE TABLE Refunds (
  Refund_Id INT AUTO_INCREMENT PRIMARY KEY,
  PaymentHistoryId INT NOT NULL,
  RefundAmount DECIMAL(10,2) NOT NULL DEFAULT 0.00,
  ModeOfPayment VARCHAR(50) NULL,
  RefundPayRefNo VARCHAR(100) NULL,
  RefundComment TEXT NULL,
  RefundDate DATETIME NULL,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UNIQUE KEY UX_Refunds_Payment (PaymentHistoryId)
);

-- The administrator's PayPal account and commission per course.
CREATE TABLE PaymentSettings (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  User_Id INT NOT NULL,
  Paypal_email VARCHAR(150) NULL,
  Commpercourse DECIMAL(10,2) NOT NULL DEFAULT 0.00,
  ModifiedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UNIQUE KEY UX_PaymentSettings_User (User_Id)
);

CREATE TABLE CourseReviews (
  CourseReview_Id INT AUTO_INCREMENT PRIMARY KEY,
  Course_Id INT NOT NULL,
  User_Id INT NOT NULL,
  ReviewDescription TEXT NULL,
  RatingStar INT NOT NULL DEFAULT 0,
  ApprovalStatus INT NOT NULL DEFAULT 0,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ApprovedDate DATETIME NULL,
  KEY IX_CourseReviews_Course (Course_Id)
);

-- Site feedback (testimonials) of students and teachers (IsTeacher); FeedbackType 0 negative,
-- 1 positive; IsActive puts an approved one on the home page.
CREATE TABLE Feedback (
  Feedback_Id INT AUTO_INCREMENT PRIMARY KEY,
  User_Id INT NOT NULL,
  FeedbackDescription TEXT NULL,
  FeedbackType INT NOT NULL DEFAULT 1,
  ApprovalStatus INT NOT NULL DEFAULT 0,
  IsActive TINYINT(1) NOT NULL DEFAULT 0,
  IsTeacher TINYINT(1) NOT NULL DEFAULT 0,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ModifiedDate DATETIME NULL
);

-- A conversation between two users; MessageType 0 inbox, 1 archive.
CREATE TABLE Conversations (
  Conversation_Id INT AUTO_INCREMENT PRIMARY KEY,
  User_Id_One INT NOT NULL,
  User_Id_Two INT NOT NULL,
  MessageType INT NOT NULL DEFAULT 0,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  ModifiedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY IX_Conversations_Users (User_Id_One, User_Id_Two)
);

CREATE TABLE ConversationReplies (
  Reply_Id INT AUTO_INCREMENT PRIMARY KEY,
  Conversation_Id INT NOT NULL,
  User_Id INT NOT NULL,
  Reply_Message TEXT NULL,
  ReadStatus TINYINT(1) NOT NULL DEFAULT 0,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY IX_ConversationReplies (Conversation_Id)
);

-- Community of a course: topics, their comments and the replies to a comment.
CREATE TABLE DiscussionTopics (
  DiscussionTopic_Id INT AUTO_INCREMENT PRIMARY KEY,
  Course_Id INT NOT NULL,
  User_Id INT NOT NULL,
  Title VARCHAR(255) NULL,
  Description TEXT NULL,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY IX_DiscussionTopics_Course (Course_Id)
);

CREATE TABLE DiscussionComments (
  Comment_Id INT AUTO_INCREMENT PRIMARY KEY,
  DiscussionTopic_Id INT NOT NULL,
  User_Id INT NOT NULL,
  Description TEXT NULL,
  ApprovalStatus INT NOT NULL DEFAULT 0,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY IX_DiscussionComments_Topic (DiscussionTopic_Id)
);

CREATE TABLE CommentResponses (
  Response_Id INT AUTO_INCREMENT PRIMARY KEY,
  Comment_Id INT NOT NULL,
  User_Id INT NOT NULL,
  Description TEXT NULL,
  ApprovalStatus INT NOT NULL DEFAULT 0,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY IX_CommentResponses_Comment (Comment_Id)
);

-- Words typed in the search box; SearchType 'course' or 'profile'.
CREATE TABLE SearchLog (
  Search_Id INT AUTO_INCREMENT PRIMARY KEY,
  SearchText VARCHAR(255) NOT NULL,
  SearchType VARCHAR(20) NULL,
  IPAddress VARCHAR(100) NULL,
  UserName VARCHAR(200) NULL,
  SearchDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
