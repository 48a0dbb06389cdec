/*
 * Contract for saving a product and listing a category's products page by page.
 */
using System.Data;
using System.Web;
using B2BPLFE.Classes;

namespace B2BDLFE.Interfaces
{
    public interface IDLProduct
    {
        int PostOrSave(PLProduct product);
        DataSet GetProductListByCategoryID(int recId, int pageindex, int pagesize);
    }
}
