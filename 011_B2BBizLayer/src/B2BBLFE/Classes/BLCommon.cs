/*
 * Serves lookup data for the front end by delegating each request to DLCommon. The lookups cover
 * business and contact types, countries with their states and cities, parent and child categories,
 * and dropdown lists for materials, units, currencies, payment terms and production capacity.
 * Every method follows one pattern: create a fresh DLCommon, store it in the shared field, return
 * its result, and clear the field in finally. Any exception is swallowed and replaced by an empty
 * value of the method's return type, so callers never see a throw from here. A failed query
 * therefore looks the same as one that found no rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using B2BDLFE.Classes;

namespace B2BBLFE.Classes
{
    public class BLCommon
    {
        /// <summary>
        /// Holds the data-layer object only while one call runs; every method assigns a new
        /// instance at the start and resets it to null in finally, so between calls it is always
        /// null.
        /// </summary>
        DLCommon dlCommon = null;
        public BLCommon()
        { }

        public DataTable GetBusinessTypes()
        {
            try
            {
                // A new DLCommon per call means nothing from an earlier lookup is reused by this
                // one.
                dlCommon = new DLCommon();
                return dlCommon.GetBusinessTypes();
            }
            catch (Exception)
            {
                // Any failure becomes a DataTable with no columns and no rows, so code that binds
                // to named columns must check that they exist.
                return new DataTable();
            }
            finally
            {
                // Runs on both the success and the failure path, after the value to return has
                // already been computed.
                dlCommon = null;
            }
        }

        public DataTable GetContactTypes()
        {
            try
            {
                dlCommon = new DLCommon();
                return dlCommon.GetContactTypes();
            }
            catch (Exception)
            {
                return new DataTable();
            }
            finally
            {
                dlCommon = null;
            }
        }

        public DataTable GetCountries()
        {
            try
            {
                dlCommon = new DLCommon();
                return dlCommon.GetCountries();
            }
            catch (Exception)
            {
                return new DataTable();
            }
            finally
            {
                dlCommon = null;
            }
        }

        /// <summary>
        /// Takes a country id and returns its states; if the data layer throws, the result is an
        /// empty DataTable.
        /// </summary>
        public DataTable GetStates(int countryid)
        {
            try
            {
                dlCommon = new DLCommon();
                return dlCommon.GetStates(countryid);
            }
            catch (Exception)
            {
                return new DataTable();
            }
            finally
            {
                dlCommon = null;
            }
        }

        /// <summary>
        /// Uses the state id from a GetStates row to return that state's cities, with the same
        /// empty-table fallback.
        /// </summary>
        public DataTable GetCities(int stateid)
        {
            try
            {
                dlCommon = new DLCommon();
                return dlCommon.GetCities(stateid);
            }
            catch (Exception)
            {
                return new DataTable();
            }
            finally
            {
                dlCommon = null;
            }
        }

        /// <summary>
        /// Returns a DataSet rather than a table; on failure the set holds no tables at all, so
        /// reading Tables[0] from the fallback throws.
        /// </summary>
        public DataSet GetParentCategory()
        {
            try
            {
                dlCommon = new DLCommon();
                return dlCommon.GetParentCategory();
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dlCommon = null;
            }
        }

        /// <summary>
        /// Child categories are selected by the parent category id passed in; failure gives the
        /// same table-less DataSet as GetParentCategory.
        /// </summary>
        public DataSet GetChildCategory(int masterCategoryId)
        {
            try
            {
                dlCommon = new DLCommon();
                return dlCommon.GetChildCategory(masterCategoryId);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dlCommon = null;
            }
        }

        /// <summary>
        /// Returns ListItem objects ready for binding to a list control; the fallback is an empty
        /// list.
        /// </summary>
        public List<ListItem> GetMaterialList()
        {
            try
            {
                dlCommon = new DLCommon();
                return dlCommon.GetMaterialList();
            }
            catch (Exception)
            {
                return new List<ListItem>();
            }
            finally
            {
                dlCommon = null;
            }
        }

        public List<ListItem> GetMinOrderUnitType()
        {
            try
            {
                dlCommon = new DLCommon();
                return dlCommon.GetMinOrderUnitType();
            }
            catch (Exception)
            {
                return new List<ListItem>();
            }
            finally
            {
                dlCommon = null;
            }
        }

        /// <summary>
        /// Looks up the text for one unit type id; an exception yields string.Empty.
        /// </summary>
        public string FindMinOrderUnitType(int findunittypeId)
        {
            try
            {
                dlCommon = new DLCommon();
                return dlCommon.FindMinOrderUnitType(findunittypeId);
            }
            catch (Exception)
            {
                return string.Empty;
            }
            finally
            {
                dlCommon = null;
            }
        }

        /// <summary>
        /// Same single-value lookup for a currency id, again returning string.Empty when the data
        /// layer throws.
        /// </summary>
        public string FindFOBCurrency(int findcurrencyId)
        {
            try
            {
                dlCommon = new DLCommon();
                return dlCommon.FindFOBCurrency(findcurrencyId);
            }
            catch (Exception)
            {
                return string.Empty;
            }
            finally
            {
                dlCommon = null;
            }
        }

        /// <summary>
        /// Single-value lookup for an FOB price unit type id, with string.Empty on failure.
        /// </summary>
        public string FindFOBPriceUnitType(int findunittypeId)
        {
            try
            {
                dlCommon = new DLCommon();
                return dlCommon.FindFOBPriceUnitType(findunittypeId);
            }
            catch (Exception)
            {
                return string.Empty;
            }
            finally
            {
                dlCommon = null;
            }
        }

        /// <summary>
        /// Declared as Object: on failure it returns an empty List&lt;ListItem&gt;, while on
        /// success it returns whatever DLCommon.GetFOBPriceCurrency yields, so callers cannot rely
        /// on one concrete type without checking.
        /// </summary>
        public Object GetFOBPriceCurrency()
        {
            try
            {
                dlCommon = new DLCommon();
                return dlCommon.GetFOBPriceCurrency();
            }
            catch (Exception)
            {
                return new List<ListItem>();
            }
            finally
            {
                dlCommon = null;
            }
        }

        /// <summary>
        /// Same Object-typed pattern as GetFOBPriceCurrency, with an empty List&lt;ListItem&gt; as
        /// the failure value.
        /// </summary>
        public Object GetFOBPriceUnitType()
        {
            try
            {
                dlCommon = new DLCommon();
                return dlCommon.GetFOBPriceUnitType();
            }
            catch (Exception)
            {
                return new List<ListItem>();
            }
            finally
            {
                dlCommon = null;
            }
        }

        /// <summary>
        /// Object-typed like the FOB lookups; any exception gives an empty List&lt;ListItem&gt;.
        /// </summary>
        public Object GetPaymentTerms()
        {
            try
            {
                dlCommon = new DLCommon();
                return dlCommon.GetPaymentTerms();
            }
            catch (Exception)
            {
                return new List<ListItem>();
            }
            finally
            {
                dlCommon = null;
            }
        }

        /// <summary>
        /// Object-typed lookup with the same empty List&lt;ListItem&gt; fallback.
        /// </summary>
        public Object GetProductionCapacityUnitType()
        {
            try
            {
                dlCommon = new DLCommon();
                return dlCommon.GetProductionCapacityUnitType();
            }
            catch (Exception)
            {
                return new List<ListItem>();
            }
            finally
            {
                dlCommon = null;
            }
        }

        /// <summary>
        /// Last of the Object-typed lookups; a thrown error likewise returns an empty
        /// List&lt;ListItem&gt;.
        /// </summary>
        public Object GetProductCapacityTimePeriod()
        {
            try
            {
                dlCommon = new DLCommon();
                return dlCommon.GetProductCapacityTimePeriod();
            }
            catch (Exception)
            {
                return new List<ListItem>();
            }
            finally
            {
                dlCommon = null;
            }
        }
    }
}
