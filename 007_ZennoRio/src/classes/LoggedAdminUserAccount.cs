/*
 * Pairs an admin's integer id with an email string as plain get/set properties, so an unset id
 * reads 0 and an unset email reads null.
 */
namespace ZennoRio.classes
{
    public class LoggedAdminUserAccount
    {
        private int _AdminUser_Id;

        public int AdminUser_Id
        {
            get { return _AdminUser_Id; }
            set { _AdminUser_Id = value; }
        }
        private string _AdminEmail;

        public string AdminEmail
        {
            get { return _AdminEmail; }
            set { _AdminEmail = value; }
        }
    }
}
