/*
 * Admin product maintenance contract: insert returns the new product id through an out parameter,
 * and categories are listed by parent id.
 */
using System.Data;
using B2BPropLayer.Classes;


namespace B2BDataLayer.Interfaces
{
    public interface IDLAdminProduct
    {
        int InsertProduct(PLAdminProduct product, out int product_Id);
        int UpdateProduct(PLAdminProduct product);
        int DeleteProduct(int Product_Id);
        DataSet SelectProduct(int Product_Id);
        DataSet SelectProduct();
        DataSet SelectCategory(int Parent_Id);
    }
}
