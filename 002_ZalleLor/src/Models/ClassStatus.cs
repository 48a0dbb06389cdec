/*
 * Names three states a class can be in; with no explicit values they number 0, 1 and 2.
 */
namespace ZalleLor.Models
{
    public enum ClassStatus
    {
        Draft,
        Published,
        YetToPublish
    }
}
