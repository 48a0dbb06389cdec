/*
 * Admin user maintenance contract: insert returns the new user id and update returns a random id
 * through out parameters, and listing is paged with a total row count.
 */
using B2BDLFE.Interfaces;
using B2BPropLayer.Classes;
using System.Data;

namespace B2BDataLayer.Interfaces
{
    public interface IDLAdminUser
    {
        int InsertUser(PLAdminUser member, out int userId);
        int UpdateUser(PLAdminUser member, out string randomId);
        int DeleteUser(int User_Id);

        DataSet SelectUser(int User_Id);
        DataSet SelectUser(int pageIndex, int pageSize, out int rowCount);
    }
}
