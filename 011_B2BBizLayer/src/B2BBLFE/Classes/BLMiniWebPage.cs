/*
 * Fetches mini-website page content and contact details through DLMiniWebPage. Three GetPage
 * overloads forward to the matching data-layer call by argument shape: page name alone, page name
 * with an action name, or page name with a product id. Every method makes a new data-layer object
 * per call, clears it in finally and turns any exception into an empty DataSet.
 */
using System;
using System.Data;
using System.Web;
using B2BDLFE.Classes;

namespace B2BBLFE.Classes
{
    public class BLMiniWebPage
    {
        DLMiniWebPage dlMiniWebPage = null;

        public BLMiniWebPage()
        { }

        public DataSet GetPage(string pagename)
        {
            try
            {
                dlMiniWebPage = new DLMiniWebPage();
                return dlMiniWebPage.GetPage(pagename);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dlMiniWebPage = null;
            }
        }

        /// <summary>
        /// Overload resolution picks this one when the second argument is a string; an int second
        /// argument selects the product overload below.
        /// </summary>
        public DataSet GetPage(string pagename, string actionname)
        {
            try
            {
                dlMiniWebPage = new DLMiniWebPage();
                return dlMiniWebPage.GetPage(pagename, actionname);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dlMiniWebPage = null;
            }
        }

        /// <summary>
        /// Forwards the page name and product id unchanged; failure yields a DataSet with no
        /// tables.
        /// </summary>
        public DataSet GetPage(string pagename, int product_Id)
        {
            try
            {
                dlMiniWebPage = new DLMiniWebPage();
                return dlMiniWebPage.GetPage(pagename, product_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dlMiniWebPage = null;
            }
        }

        /// <summary>
        /// Looks up by the mini-website name string; an exception yields a DataSet with no tables.
        /// </summary>
        public DataSet GetContactDetail(string miniwebname)
        {
            try
            {
                dlMiniWebPage = new DLMiniWebPage();
                return dlMiniWebPage.GetContactDetail(miniwebname);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dlMiniWebPage = null;
            }
        }
    }
}
