/*
 * Admin contract for creating, updating and deleting categories, each returning an int, and for
 * selecting one category by id or all categories.
 */
using B2BDLFE.Interfaces;
using B2BPropLayer.Classes;
using System.Data;

namespace B2BDataLayer.Interfaces
{
    public interface IDLAdminCategory
    {
        int InsertCategory(PLAdminCategory category);
        int UpdateCategory(PLAdminCategory category);
        int DeleteCategory(int Category_Id);

        DataSet SelectCategory(int Category_Id);
        DataSet SelectCategory();
        
    }
}
