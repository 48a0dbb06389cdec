/*
 * Two video kinds, implicitly numbered: PROMO is 0, LESSON is 1.
 */
namespace ZennoRio.Enumerator
{
    public enum VideoGroup
    {
        PROMO,
        LESSON
    }
}
