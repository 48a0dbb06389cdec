namespace ZalleLor.Models
{
    /// <summary>
    /// Values are the seeded QuestionTypes.QuestTypeId.
    /// </summary>
    public enum QuestionListType
    {
        MultipleChoice = 1,
        FillInTheBlank = 2,
        TrueorFalse = 3,
        Matching = 4
    }

    /// <summary>
    /// ClassSubscription.SubscriptionStatus: 1 subscribed, 2 requested (written as a literal by the reader pages).
    /// </summary>
    public enum ClassSubscriptionStatus
    {
        Accepted = 1,
        Requested = 2,
        Declined = 3
    }

    /// <summary>
    /// Compared with Classes.ClassStatus: Active is a published class.
    /// </summary>
    public enum UserStatusEnum
    {
        Active = 1
    }
}

namespace ZalleLor.Enums
{
    /// <summary>
    /// Quizzes.QuizStatus.
    /// </summary>
    public enum Status
    {
        Draft = 0,
        Published = 1,
        YettoPublish = 2
    }
}
