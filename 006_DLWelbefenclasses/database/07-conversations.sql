-- Welbefen_Conversations: messages between two users. A conversation holds the replies of both;
-- MessageType 0 is the inbox, 1 the archive. The lists are seen from @Fetchable_User_Id and name
-- the other user of each conversation.
SET NAMES utf8mb4;

DELIMITER //
CREATE PROCEDURE Welbefen_Conversations(
  IN ActionName VARCHAR(50),
  IN Fetchable_User_Id INT,
  IN MessageType INT,
  IN Conversation_Id INT,
  IN User_Id_One INT,
  IN User_Id_Two INT,
  IN Reply_Message TEXT,
  IN ReadStatus INT,
  IN TopCount INT)
BEGIN
  DECLARE vConversationId INT;
  DECLARE vLimit INT DEFAULT 2147483647;
  IF ActionName IN ('SendMessage', 'MessageReply') THEN
    -- User_Id_One writes to User_Id_Two, in their conversation (started on the first message).
    SET vConversationId = (SELECT cv.Conversation_Id FROM Conversations cv
      WHERE (cv.User_Id_One = User_Id_One AND cv.User_Id_Two = User_Id_Two)
         OR (cv.User_Id_One = User_Id_Two AND cv.User_Id_Two = User_Id_One)
      ORDER BY cv.Conversation_Id LIMIT 1);
    IF vConversationId IS NULL THEN
      INSERT INTO Conversations (User_Id_One, User_Id_Two, MessageType) VALUES (User_Id_One, User_Id_Two, COALESCE(MessageType, 0));
      SET vConversationId = LAST_INSERT_ID();
    ELSE
      UPDATE Conversations cv SET cv.MessageType = COALESCE(MessageType, 0), cv.ModifiedDate = NOW()
      WHERE cv.Conversation_Id = vConversationId;
    END IF;
    INSERT INTO ConversationReplies (Conversation_Id, User_Id, Reply_Message, ReadStatus)
    VALUES (vConversationId, User_Id_One, Reply_Message, COALESCE(ReadStatus, 0));

  ELSEIF ActionName IN ('ListMessage', 'ListMessageTop') THEN
    -- Newest first; the Top list keeps the TopCount latest conversations.
    IF ActionName = 'ListMessageTop' THEN
      SET vLimit = TopCount;
    END IF;
    SELECT cv.Conversation_Id, cv.MessageType, o.User_Id, o.Email, o.FirstName, o.LastName, o.ProfilePhoto,
      lr.Reply_Message, lr.CreatedDate AS LastMessageDate,
      (SELECT COUNT(*) FROM ConversationReplies ur WHERE ur.Conversation_Id = cv.Conversation_Id
        AND ur.User_Id <> Fetchable_User_Id AND ur.ReadStatus = 0) AS UnreadCount
    FROM Conversations cv
    JOIN Users o ON o.User_Id = CASE WHEN cv.User_Id_One = Fetchable_User_Id THEN cv.User_Id_Two ELSE cv.User_Id_One END
    LEFT JOIN ConversationReplies lr ON lr.Reply_Id = (SELECT MAX(mr.Reply_Id) FROM ConversationReplies mr
      WHERE mr.Conversation_Id = cv.Conversation_Id)
    WHERE (cv.User_Id_One = Fetchable_User_Id OR cv.User_Id_Two = Fetchable_User_Id)
      AND (MessageType IS NULL OR cv.MessageType = MessageType)
    ORDER BY cv.ModifiedDate DESC, cv.Conversation_Id DESC
    LIMIT vLimit;

  ELSEIF ActionName = 'GetMessages' THEN
    SELECT r.Reply_Id, r.Conversation_Id, r.User_Id, u.Email, u.FirstName, u.LastName, u.ProfilePhoto,
      r.Reply_Message, r.ReadStatus, r.CreatedDate
    FROM ConversationReplies r JOIN Users u ON u.User_Id = r.User_Id
    WHERE r.Conversation_Id = Conversation_Id ORDER BY r.CreatedDate, r.Reply_Id;

  ELSEIF ActionName = 'DoArchive' THEN
    UPDATE Conversations cv SET cv.MessageType = MessageType WHERE cv.Conversation_Id = Conversation_Id;
  END IF;
END//
DELIMITER ;
