/*
 * Contract for loading page content by name, optionally for a product.
 */
using System.Data;
using System.Web;


namespace B2BDLFE.Interfaces
{
    public interface IDLMiniWebPage
    {
        DataSet GetPage(string pagename);
        DataSet GetPage(string pagename, int productId);
    }
}
