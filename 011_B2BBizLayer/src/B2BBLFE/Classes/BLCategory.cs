using System;
using B2BDLFE.Classes;
using System.Data;

namespace B2BBLFE.Classes
{
    /// <summary>
    /// Category lookup for the public site. Any exception yields a DataSet with no tables, so check
    /// Tables.Count first.
    /// </summary>
    public class BLCategory
    {
        //Declaration of DataLayer
        private DLCategory dlCategory = null;
        public BLCategory() { }
        /// <summary>
        /// This Methods is used to get the Category Details
        /// </summary>
        /// <returns>Category Details</returns>
        public DataSet GetCategories()
        {
            try
            {
                dlCategory = new DLCategory();
                return dlCategory.GetCategories();
            }
            catch (Exception exp)
            {
                return new DataSet();
            }
            finally
            {
                dlCategory = null;
            }
        }
    }
}
