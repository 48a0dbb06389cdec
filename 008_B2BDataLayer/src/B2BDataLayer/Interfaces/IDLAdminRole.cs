/*
 * Admin contract for inserting, updating, deleting and selecting roles, one by id or all.
 */
using B2BPropLayer.Classes;
using System.Data;

namespace B2BDataLayer.Interfaces
{
    public interface IDLAdminRole
    {
        int InsertRole(PLAdminRole role);
        int UpdateRole(PLAdminRole role);
        int DeleteRole(int Role_Id);
        DataSet SelectRole(int Role_Id);
        DataSet SelectRole();
    }
}
