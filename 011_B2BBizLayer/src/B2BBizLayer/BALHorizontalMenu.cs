/*
 * Reads the horizontal menu's categories through one DALHorizontalMenu created in the constructor
 * and reused by every call, returning an empty DataSet when the read throws.
 */
using System.Data;
using B2BDataLayer;

namespace B2BBizLayer
{
    public class BALHorizontalMenu
    {
        DALHorizontalMenu hzmenu = null;

        public BALHorizontalMenu()
        {
            hzmenu = new DALHorizontalMenu();
        }

        public DataSet FetchMenuCategories()
        {
            try 
            {
                return hzmenu.FetchMenuCategories();
            }
            catch
            {
                return new DataSet();
            } 
        }
    }
}
