/*
 * Loads page data, paged listings and search suggestions through DLPage, creating a new data-layer
 * object per call and clearing it in finally. Exceptions become an empty DataSet or an empty list.
 * The paged calls also report a record count, which stays 0 when the call fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using B2BDLFE.Classes;

namespace B2BBLFE.Classes
{
    public class BLPage
    {
        DLPage dlPage = null;

        public BLPage()
        { }

        public DataSet GetPage(string pagename)
        {
            try
            {
                dlPage = new DLPage();
                return dlPage.GetPage(pagename);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dlPage = null;
            }
        }

        public DataSet GetPage(string pagename, int parentCategory_Id, int pageIndex, int pageSize, out int recordCount)
        {
            // An out parameter must be assigned before the catch path returns, and the data-layer
            // call may throw before setting it; assigning here makes the failure count 0.
            recordCount = 0;
            try
            {
                dlPage = new DLPage();
                // recordCount is forwarded as out, so on success it holds whatever count the data
                // layer assigns.
                return dlPage.GetPage(pagename, parentCategory_Id, pageIndex, pageSize, out recordCount);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dlPage = null;
            }
        }

        public DataSet GetProductPagingCall(string pagename, int parentCategory_Id, int pageIndex, int pageSize, out int recordCount)
        {
            // Same reason as in the paged GetPage: recordCount stays 0 when the call throws.
            recordCount = 0;
            try
            {
                dlPage = new DLPage();
                return dlPage.GetProductPagingCall(pagename, parentCategory_Id, pageIndex, pageSize, out recordCount);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dlPage = null;
            }
        }

        /// <summary>
        /// Returns suggestion strings for the typed prefix and search type; on failure an empty
        /// list.
        /// </summary>
        public List<string> GetTopSearchResult(string preText, string searchType)
        {
            try
            {
                dlPage = new DLPage();
                return dlPage.GetTopSearchResult(preText, searchType);
            }
            catch (Exception)
            {
                return new List<string>();
            }
            finally
            {
                dlPage = null;
            }
        }
    }
}
