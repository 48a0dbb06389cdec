/*
 * UserTypes fixes its values at 1 and 2, while AccessType numbers from 0.
 */
namespace ZalleLor.Utilities
{
    public enum UserTypes
    {
        SuperAdministrator = 1, StandardUser = 2
    }
    public enum AccessType { Normal, Assigned, Role }
}
