/*
 * Three filter values with explicit numbers; All is the default zero.
 */
namespace ZennoRio.Enumerator
{
    public enum Category
    {
        All = 0,
        Active = 1,
        InActive = 2
    }
}
