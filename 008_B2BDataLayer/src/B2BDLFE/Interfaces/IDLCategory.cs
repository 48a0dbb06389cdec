/*
 * Contract for fetching menu categories as a DataSet.
 */
using System.Data;
using System.Web;

namespace B2BDLFE.Interfaces
{
    public interface IDLCategory
    {
        DataSet GetCategories();
    }
}
