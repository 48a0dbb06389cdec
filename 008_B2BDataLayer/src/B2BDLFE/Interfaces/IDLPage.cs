/*
 * Contract for loading a page's content by name as a DataSet.
 */
using System.Data;
using System.Web;

namespace B2BDLFE.Interfaces
{
    public interface IDLPage
    {       
        DataSet GetPage(string pagename);
    }
}
