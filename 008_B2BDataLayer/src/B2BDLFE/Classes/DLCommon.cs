/*
 * Serves a storefront's lookup data, either as rows from the "sp_common" stored procedure or as
 * fixed in-memory option lists of ListItem text/value pairs. The database methods all follow the
 * same sequence on one shared DBManager: open it, size the parameter slots, set "@callmethod" to
 * select the query plus any id argument, execute, and dispose it in the finally block. Any
 * exception is swallowed and turned into an empty DataTable or DataSet, so a failure looks the
 * same as a query with no rows. The Find methods turn a numeric id back into display text by
 * searching those in-memory lists by Value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DBMaster;

using DBMaster;
using System.Configuration;
using B2BPropLayer;
using B2BDataLayer.Interfaces;
using System.Web.UI.WebControls;


namespace B2BDLFE.Classes
{
    /// <summary>
    /// Implements IDLCommon. Every list method builds a fresh List on each call, so a caller can
    /// add to or reorder the result without affecting later calls.
    /// </summary>
    public class DLCommon : IDLCommon
    {
        /// <summary>
        /// One connection manager created by the constructor and reused by every query method
        /// below. Each of those methods calls Open on it at the start and Dispose on it in its
        /// finally block, so the methods run one after another on this instance and do not nest.
        /// </summary>
        IDBManager dbManager = null;

        public DLCommon()
        {
            // The DBManager is set up for SQL Server. Its connection string is assigned on the
            // next line, before any method can call Open.
            dbManager = new DBManager(DataProvider.SqlServer);
            // Reads the "DBConnection" entry from the configuration file. If that entry is
            // missing, the indexer returns null and reading ConnectionString throws, so the object
            // cannot be constructed without it.
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["DBConnection"].ConnectionString.ToString();
        }

        public DataTable GetCountries()
        {
            try
            {
                dbManager.Open();
                // Creates one parameter slot, which AddParameters fills at index 0. The count must
                // match the highest index used plus one.
                dbManager.CreateParameters(1);
                // The stored procedure chooses which query to run from this @callmethod string, so
                // the exact text must match what sp_common expects.
                dbManager.AddParameters(0, "@callmethod", "getcountries");
                DataSet dsResult = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_common");
                // Guards the Tables[0] access: a procedure path that returns no result set gives a
                // DataSet with zero tables.
                if (dsResult.Tables.Count > 0)
                {
                    return dsResult.Tables[0];
                }else
                    return new DataTable();
            }
            catch(Exception )
            {
                // A connection, parameter or execution failure all end here. The error is dropped
                // and callers receive an empty table, so binding code sees an empty list instead
                // of an exception.
                return new DataTable();
            }
            finally
            {
                // Runs after either return above, including the catch path, so the manager is
                // disposed after every call whether it succeeded or not.
                dbManager.Dispose();
            }
        }

        public DataTable GetStates(int countryid)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@callmethod", "getstates");
                // The id is passed through unchecked; a zero, negative or unknown id still runs
                // the query, and whatever sp_common returns for it comes back, possibly an empty
                // table.
                dbManager.AddParameters(1, "@countryid", countryid);
                DataSet dsResult = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_common");
                if (dsResult.Tables.Count > 0)
                {
                    return dsResult.Tables[0];
                }
                else
                    return new DataTable();
            }
            catch (Exception)
            {
                return new DataTable();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// Third level of the country, state and city chain. It takes a state id, typically one
        /// from a row returned by GetStates, and returns the first result table of the "getcities"
        /// branch.
        /// </summary>
        public DataTable GetCities(int stateid)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@callmethod", "getcities");
                // Index 1 matches the CreateParameters(2) call above; index 0 is always the
                // @callmethod selector in this class.
                dbManager.AddParameters(1, "@stateid", stateid);
                DataSet dsResult = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_common");
                if (dsResult.Tables.Count > 0)
                {
                    return dsResult.Tables[0];
                }
                else
                    return new DataTable();
            }
            catch (Exception)
            {
                return new DataTable();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// Parameterless lookup with the same single-slot pattern and empty-table fallback as
        /// GetCountries, using the "getbusinesstypes" selector.
        /// </summary>
        public DataTable GetBusinessTypes()
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(1);
                dbManager.AddParameters(0, "@callmethod", "getbusinesstypes");
                DataSet dsResult = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_common");
                if (dsResult.Tables.Count > 0)
                {
                    return dsResult.Tables[0];
                }
                else
                    return new DataTable();
            }
            catch (Exception)
            {
                return new DataTable();
            }
            finally
            {
                dbManager.Dispose();
            }

        }

        /// <summary>
        /// Parameterless lookup using the "getcontacttypes" selector. On no result set or on error
        /// it returns a new empty DataTable.
        /// </summary>
        public DataTable GetContactTypes()
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(1);
                dbManager.AddParameters(0, "@callmethod", "getcontacttypes");
                DataSet dsResult = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_common");
                if (dsResult.Tables.Count > 0)
                {
                    return dsResult.Tables[0];
                }
                else
                    return new DataTable();
            }
            catch (Exception)
            {
                return new DataTable();
            }
            finally
            {
                dbManager.Dispose();
            }
        }


        /// <summary>
        /// Unlike the table methods above, this returns the whole DataSet from the "ParentCategory"
        /// branch, with every result set it produced.
        /// </summary>
        public DataSet GetParentCategory()
        {

            try
            {
                dbManager.Open();
                dbManager.CreateParameters(1);
                dbManager.AddParameters(0, "@callmethod", "ParentCategory");
                DataSet dsResult = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_common");
                // There is no table-count check here, so callers must check Tables.Count
                // themselves before indexing.
                return dsResult;
            }
            catch (Exception)
            {
                // On failure this returns an empty DataSet with zero tables, not null. Reading
                // Tables[0] from it without a count check would throw.
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public DataSet GetChildCategory(int masterCategoryId)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@callmethod", "ChildCategory");
                // The parameter name must match the procedure's declared parameter exactly for SQL
                // Server to bind it by name.
                dbManager.AddParameters(1, "@masterCategoryId", masterCategoryId);
                DataSet dsResult = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_common");
                return dsResult;
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }


        /// <summary>
        /// A static list with no database access: a "-1" placeholder followed by a single entry
        /// with value "1".
        /// </summary>
        public List<ListItem> GetMaterialList()
        {
            var dd = new List<ListItem>()
            {
                new ListItem("Please Select","-1"),
                new ListItem("Material 1","1"),
              
            };
            return dd;
        }

        /// <summary>
        /// Unit list whose texts pair singular and plural forms ("Bag/Bags"). Values run from "1"
        /// to "90" in alphabetical order, after a "-1" "Select Unit Type" placeholder.
        /// </summary>
        public List<ListItem> GetMinOrderUnitType()
        {
            // Ids 1–90 here line up one for one with GetFOBPriceUnitType and
            // GetProductionCapacityUnitType; only the display text differs. Changing an id in one
            // list without the others makes the same stored number show different units.
            var dd = new List<ListItem>()
            {
               new ListItem("Select Unit Type","-1"),
               new ListItem("Acre/Acres","1"),
                new ListItem("Ampere/Amperes","2"),
                new ListItem("Bag/Bags","3"),
                new ListItem("Barrel/Barrels","4"),
                new ListItem("Box/Boxes","5"),
                new ListItem("Bushel/Bushels","6"),
                new ListItem("Carat/Carats","7"),
                new ListItem("Carton/Cartons","8"),
                new ListItem("Case/Cases","9"),
                new ListItem("Centimeter/Centimeters","10"),
                new ListItem("Chain/Chains","11"),
                new ListItem("Cubic Centimeter/Cubic Centimeters","12"),
                new ListItem("Cubic Foot/Cubic Feet","13"),
                new ListItem("Cubic Inch/Cubic Inches","14"),
                new ListItem("Cubic Meter/Cubic Meters","15"),
                new ListItem("Cubic Yard/Cubic Yards","16"),
                new ListItem("Degrees Celsius","17"),
                new ListItem("Degrees Fahrenheit","18"),
                new ListItem("Dozen/Dozens","19"),
                new ListItem("Dram/Drams","20"),
                new ListItem("Fluid Ounce/Fluid Ounces","21"),
                new ListItem("Foot/Feet","22"),
                new ListItem("Forty-Foot Container","23"),
                new ListItem("Furlong/Furlongs","24"),
                new ListItem("Gallon/Gallons","25"),
                new ListItem("Gill/Gills","26"),
                new ListItem("Grain/Grains","27"),
                new ListItem("Gram/Grams","28"),
                new ListItem("Gross","29"),
                new ListItem("Hectare/Hectares","30"),
                new ListItem("Hertz","31"),
                new ListItem("Inch/Inches","32"),
                new ListItem("Kiloampere/Kiloamperes","33"),
                new ListItem("Kilogram/Kilograms","34"),
                new ListItem("Kilohertz","35"),
                new ListItem("Kilometer/Kilometers","36"),
                new ListItem("Kiloohm/Kiloohms","37"),
                new ListItem("Kilovolt/Kilovolts","38"),
                new ListItem("Kilowatt/Kilowatts","39"),
                new ListItem("Liter/Liters","40"),
                new ListItem("Long Ton/Long Tons","41"),
                new ListItem("Megahertz","42"),
                new ListItem("Meter/Meters","43"),
                new ListItem("Metric Ton/Metric Tons","44"),
                new ListItem("Mile/Miles","45"),
                new ListItem("Milliampere/Milliamperes","46"),
                new ListItem("Milligram/Milligrams","47"),
                new ListItem("Millihertz","48"),
                new ListItem("Milliliter/Milliliters","49"),
                new ListItem("Millimeter/Millimeters","50"),
                new ListItem("Milliohm/Milliohms","51"),
                new ListItem("Millivolt/Millivolts","52"),
                new ListItem("Milliwatt/Milliwatts","53"),
                new ListItem("Nautical Mile/Nautical Miles","54"),
                new ListItem("Ohm/Ohms","55"),
                new ListItem("Ounce/Ounces","56"),
                new ListItem("Pack/Packs","57"),
                new ListItem("Pair/Pairs","58"),
                new ListItem("Pallet/Pallets","59"),
                new ListItem("Parcel/Parcels","60"),
                new ListItem("Perch/Perches","61"),
                new ListItem("Piece/Pieces","62"),
                new ListItem("Pint/Pints","63"),
                new ListItem("Plant/Plants","64"),
                new ListItem("Pole/Poles","65"),
                new ListItem("Pound/Pounds","66"),
                new ListItem("Quart/Quarts","67"),
                new ListItem("Quarter/Quarters","68"),
                new ListItem("Rod/Rods","69"),
                new ListItem("Roll/Rolls","70"),
                new ListItem("Set/Sets","71"),
                new ListItem("Sheet/Sheets","72"),
                new ListItem("Short Ton/Short Tons","73"),
                new ListItem("Square Centimeter/Square Centimeters","74"),
                new ListItem("Square Foot/Square Feet","75"),
                new ListItem("Square Inch/Square Inches","76"),
                new ListItem("Square Meter/Square Meters","77"),
                new ListItem("Square Mile/Square Miles","78"),
                new ListItem("Square Yard/Square Yards","79"),
                new ListItem("Stone/Stones","80"),
                new ListItem("Strand/Strands","81"),
                new ListItem("Ton/Tons","82"),
                new ListItem("Tonne/Tonnes","83"),
                new ListItem("Tray/Trays","84"),
                new ListItem("Twenty-Foot Container","85"),
                new ListItem("Unit/Units","86"),
                new ListItem("Volt/Volts","87"),
                new ListItem("Watt/Watts","88"),
                new ListItem("Wp","89"),
                new ListItem("Yard/Yards","90")}; 

            return dd;
        }

        /// <summary>
        /// Returns object, not List&lt;ListItem&gt;, so callers must cast before using the list as
        /// ListItem entries.
        /// </summary>
        public object GetFOBPriceCurrency()
        {
            // A "-1" placeholder followed by 14 currencies. "USD " and "INR " carry a trailing
            // space in their text, which FindFOBCurrency's own copy does not have for INR.
            var dd = new List<ListItem>() 
            {
                new ListItem("Currency","-1"),
                new ListItem("USD ","1"),
                new ListItem("GBP","2"),
                new ListItem("RMB","3"),
                new ListItem("EUR","4"),
                new ListItem("AUD","5"),
                new ListItem("CAD","6"),
                new ListItem("CHF","7"),
                new ListItem("JPY","8"),
                new ListItem("HKD","9"),
                new ListItem("NZD","10"),
                new ListItem("SGD","11"),
                new ListItem("NTD","12"),
                new ListItem("INR ","13"),
                new ListItem("Other","14"),
            };
            return dd;
        }

        /// <summary>
        /// Same ids 1–90 as GetMinOrderUnitType but with singular names only ("Bag").
        /// FindMinOrderUnitType and FindFOBPriceUnitType both search this list.
        /// </summary>
        public object GetFOBPriceUnitType()
        {
            var dd = new List<ListItem>()
            {
                new ListItem("Select Unit Type","-1"),
               new ListItem("Acre","1"),
                new ListItem("Ampere","2"),
                new ListItem("Bag","3"),
                new ListItem("Barrel","4"),
                new ListItem("Box","5"),
                new ListItem("Bushel","6"),
                new ListItem("Carat","7"),
                new ListItem("Carton","8"),
                new ListItem("Case","9"),
                new ListItem("Centimeter","10"),
                new ListItem("Chain","11"),
                new ListItem("Cubic Centimeter","12"),
                new ListItem("Cubic Foot","13"),
                new ListItem("Cubic Inch","14"),
                new ListItem("Cubic Meter","15"),
                new ListItem("Cubic Yard","16"),
                new ListItem("Degrees Celsius","17"),
                new ListItem("Degrees Fahrenheit","18"),
                new ListItem("Dozen","19"),
                new ListItem("Dram","20"),
                new ListItem("Fluid Ounce","21"),
                new ListItem("Foot","22"),
                new ListItem("Forty-Foot Container","23"),
                new ListItem("Furlong","24"),
                new ListItem("Gallon","25"),
                new ListItem("Gill","26"),
                new ListItem("Grain","27"),
                new ListItem("Gram","28"),
                new ListItem("Gross","29"),
                new ListItem("Hectare","30"),
                new ListItem("Hertz","31"),
                new ListItem("Inch","32"),
                new ListItem("Kiloampere","33"),
                new ListItem("Kilogram","34"),
                new ListItem("Kilohertz","35"),
                new ListItem("Kilometer","36"),
                new ListItem("Kiloohm","37"),
                new ListItem("Kilovolt","38"),
                new ListItem("Kilowatt","39"),
                new ListItem("Liter","40"),
                new ListItem("Long Ton","41"),
                new ListItem("Megahertz","42"),
                new ListItem("Meter","43"),
                new ListItem("Metric Ton","44"),
                new ListItem("Mile","45"),
                new ListItem("Milliampere","46"),
                new ListItem("Milligram","47"),
                new ListItem("Millihertz","48"),
                new ListItem("Milliliter","49"),
                new ListItem("Millimeter","50"),
                new ListItem("Milliohm","51"),
                new ListItem("Millivolt","52"),
                new ListItem("Milliwatt","53"),
                new ListItem("Nautical Mile","54"),
                new ListItem("Ohm","55"),
                new ListItem("Ounce","56"),
                new ListItem("Pack","57"),
                new ListItem("Pair","58"),
                new ListItem("Pallet","59"),
                new ListItem("Parcel","60"),
                new ListItem("Perch","61"),
                new ListItem("Piece","62"),
                new ListItem("Pint","63"),
                new ListItem("Plant","64"),
                new ListItem("Pole","65"),
                new ListItem("Pound","66"),
                new ListItem("Quart","67"),
                new ListItem("Quarter","68"),
                new ListItem("Rod","69"),
                new ListItem("Roll","70"),
                new ListItem("Set","71"),
                new ListItem("Sheet","72"),
                new ListItem("Short Ton","73"),
                new ListItem("Square Centimeter","74"),
                new ListItem("Square Foot","75"),
                new ListItem("Square Inch","76"),
                new ListItem("Square Meter","77"),
                new ListItem("Square Mile","78"),
                new ListItem("Square Yard","79"),
                new ListItem("Stone","80"),
                new ListItem("Strand","81"),
                new ListItem("Ton","82"),
                new ListItem("Tonne","83"),
                new ListItem("Tray","84"),
                new ListItem("Twenty-Foot Container","85"),
                new ListItem("Unit","86"),
                new ListItem("Volt","87"),
                new ListItem("Watt","88"),
                new ListItem("Wp","89"),
                new ListItem("Yard","90")

            };
            return dd;

        }

        /// <summary>
        /// Turns a stored unit id back into text by searching the singular-name list from
        /// GetFOBPriceUnitType, not the "Bag/Bags" list. So FindMinOrderUnitType(3) returns "Bag".
        /// </summary>
        public string FindMinOrderUnitType(int FindUnitId)
        {            
            List<ListItem> GetUnitTypeFind = new List<ListItem>();
            // Discards the empty list made above and casts the object result. The cast holds only
            // because GetFOBPriceUnitType builds a List<ListItem>.
            GetUnitTypeFind = (List<ListItem>)GetFOBPriceUnitType();
            // Matching compares ListItem.Value with the id's string form, so -1 matches the
            // placeholder and returns "Select Unit Type". Find returns the first match, or null
            // when none is found.
            ListItem li = GetUnitTypeFind.Find(x => x.Value == FindUnitId.ToString());
            // Any id outside -1 and 1–90, for example 91 or 0, finds nothing and yields
            // string.Empty instead of throwing.
            if (li != null)
                return li.Text;
            else
                return string.Empty;
        }


        /// <summary>
        /// Unlike the other option lists, this one has no "-1" placeholder; values start at "1".
        /// Every text has a trailing space, for example "L/C ".
        /// </summary>
        public object GetPaymentTerms()
        {
            var dd = new List<ListItem>()
            {
                new ListItem("L/C ","1"),
                new ListItem("D/A ","2"),
                new ListItem("D/P ","3"),
                new ListItem("T/T ","4"),
                new ListItem("Western Union ","5"),
                new ListItem("MoneyGram ","6"),
                new ListItem("Other ","7"),
            };
            return dd;

        }


        /// <summary>
        /// Same texts and ids as GetMinOrderUnitType, returned as object. Each call builds a new
        /// list.
        /// </summary>
        public object GetProductionCapacityUnitType()
        {
            var dd = new List<ListItem>()
            {
                new ListItem("Select Unit Type","-1"),
               new ListItem("Acre/Acres","1"),
                new ListItem("Ampere/Amperes","2"),
                new ListItem("Bag/Bags","3"),
                new ListItem("Barrel/Barrels","4"),
                new ListItem("Box/Boxes","5"),
                new ListItem("Bushel/Bushels","6"),
                new ListItem("Carat/Carats","7"),
                new ListItem("Carton/Cartons","8"),
                new ListItem("Case/Cases","9"),
                new ListItem("Centimeter/Centimeters","10"),
                new ListItem("Chain/Chains","11"),
                new ListItem("Cubic Centimeter/Cubic Centimeters","12"),
                new ListItem("Cubic Foot/Cubic Feet","13"),
                new ListItem("Cubic Inch/Cubic Inches","14"),
                new ListItem("Cubic Meter/Cubic Meters","15"),
                new ListItem("Cubic Yard/Cubic Yards","16"),
                new ListItem("Degrees Celsius","17"),
                new ListItem("Degrees Fahrenheit","18"),
                new ListItem("Dozen/Dozens","19"),
                new ListItem("Dram/Drams","20"),
                new ListItem("Fluid Ounce/Fluid Ounces","21"),
                new ListItem("Foot/Feet","22"),
                new ListItem("Forty-Foot Container","23"),
                new ListItem("Furlong/Furlongs","24"),
                new ListItem("Gallon/Gallons","25"),
                new ListItem("Gill/Gills","26"),
                new ListItem("Grain/Grains","27"),
                new ListItem("Gram/Grams","28"),
                new ListItem("Gross","29"),
                new ListItem("Hectare/Hectares","30"),
                new ListItem("Hertz","31"),
                new ListItem("Inch/Inches","32"),
                new ListItem("Kiloampere/Kiloamperes","33"),
                new ListItem("Kilogram/Kilograms","34"),
                new ListItem("Kilohertz","35"),
                new ListItem("Kilometer/Kilometers","36"),
                new ListItem("Kiloohm/Kiloohms","37"),
                new ListItem("Kilovolt/Kilovolts","38"),
                new ListItem("Kilowatt/Kilowatts","39"),
                new ListItem("Liter/Liters","40"),
                new ListItem("Long Ton/Long Tons","41"),
                new ListItem("Megahertz","42"),
                new ListItem("Meter/Meters","43"),
                new ListItem("Metric Ton/Metric Tons","44"),
                new ListItem("Mile/Miles","45"),
                new ListItem("Milliampere/Milliamperes","46"),
                new ListItem("Milligram/Milligrams","47"),
                new ListItem("Millihertz","48"),
                new ListItem("Milliliter/Milliliters","49"),
                new ListItem("Millimeter/Millimeters","50"),
                new ListItem("Milliohm/Milliohms","51"),
                new ListItem("Millivolt/Millivolts","52"),
                new ListItem("Milliwatt/Milliwatts","53"),
                new ListItem("Nautical Mile/Nautical Miles","54"),
                new ListItem("Ohm/Ohms","55"),
                new ListItem("Ounce/Ounces","56"),
                new ListItem("Pack/Packs","57"),
                new ListItem("Pair/Pairs","58"),
                new ListItem("Pallet/Pallets","59"),
                new ListItem("Parcel/Parcels","60"),
                new ListItem("Perch/Perches","61"),
                new ListItem("Piece/Pieces","62"),
                new ListItem("Pint/Pints","63"),
                new ListItem("Plant/Plants","64"),
                new ListItem("Pole/Poles","65"),
                new ListItem("Pound/Pounds","66"),
                new ListItem("Quart/Quarts","67"),
                new ListItem("Quarter/Quarters","68"),
                new ListItem("Rod/Rods","69"),
                new ListItem("Roll/Rolls","70"),
                new ListItem("Set/Sets","71"),
                new ListItem("Sheet/Sheets","72"),
                new ListItem("Short Ton/Short Tons","73"),
                new ListItem("Square Centimeter/Square Centimeters","74"),
                new ListItem("Square Foot/Square Feet","75"),
                new ListItem("Square Inch/Square Inches","76"),
                new ListItem("Square Meter/Square Meters","77"),
                new ListItem("Square Mile/Square Miles","78"),
                new ListItem("Square Yard/Square Yards","79"),
                new ListItem("Stone/Stones","80"),
                new ListItem("Strand/Strands","81"),
                new ListItem("Ton/Tons","82"),
                new ListItem("Tonne/Tonnes","83"),
                new ListItem("Tray/Trays","84"),
                new ListItem("Twenty-Foot Container","85"),
                new ListItem("Unit/Units","86"),
                new ListItem("Volt/Volts","87"),
                new ListItem("Watt/Watts","88"),
                new ListItem("Wp","89"),
                new ListItem("Yard/Yards","90")
            };
            return dd;
    

        }


        /// <summary>
        /// Values are numbered in list order, not by length of period: 1 Day, 2 Quarter, 3 Week, 4
        /// Month, 5 Year. Stored numbers follow this mapping.
        /// </summary>
        public object GetProductCapacityTimePeriod()
        {
            var dd = new List<ListItem>()
            {
                new ListItem("Time","-1"),
                new ListItem("Day","1"),
                new ListItem("Quarter","2"),
                new ListItem("Week","3"),
                new ListItem("Month","4"),
                new ListItem("Year","5"),
            }; 
            return dd;
        }


        /// <summary>
        /// Resolves a currency id to its text from a locally built copy of the currency list
        /// instead of calling GetFOBPriceCurrency.
        /// </summary>
        public string FindFOBCurrency(int findcurrencyId)
        {
            // This copy matches GetFOBPriceCurrency's values, but some texts differ: 13 gives
            // "INR" without a trailing space and 14 gives "OTHER" rather than "Other". 1 still
            // gives "USD " with its space.
            List<ListItem> getCurrencyList = new List<ListItem>();
            getCurrencyList.Add(new ListItem("Currency", "-1"));
            getCurrencyList.Add(new ListItem("USD ", "1"));
            getCurrencyList.Add(new ListItem("GBP", "2"));
            getCurrencyList.Add(new ListItem("RMB", "3"));
            getCurrencyList.Add(new ListItem("EUR", "4"));
            getCurrencyList.Add(new ListItem("AUD", "5"));
            getCurrencyList.Add(new ListItem("CAD", "6"));
            getCurrencyList.Add(new ListItem("CHF", "7"));
            getCurrencyList.Add(new ListItem("JPY", "8"));
            getCurrencyList.Add(new ListItem("HKD", "9"));
            getCurrencyList.Add(new ListItem("NZD", "10"));
            getCurrencyList.Add(new ListItem("SGD", "11"));
            getCurrencyList.Add(new ListItem("NTD", "12"));
            getCurrencyList.Add(new ListItem("INR", "13"));
            getCurrencyList.Add(new ListItem("OTHER", "14"));                                   
            // Same lookup rule as the unit finders. For example, 4 becomes "4" and matches "EUR";
            // 15 matches nothing.
            ListItem li = getCurrencyList.Find(x => x.Value == findcurrencyId.ToString());
            if (li != null)
                return li.Text;
            else
                return string.Empty;
        }




        /// <summary>
        /// Performs the same search as FindMinOrderUnitType over the singular-name unit list. For
        /// example, 34 returns "Kilogram", and an unknown id returns string.Empty.
        /// </summary>
        public string FindFOBPriceUnitType(int findunittypeId)
        {
            List<ListItem> GetUnitTypeFind = new List<ListItem>();
            // The cast relies on GetFOBPriceUnitType building a List<ListItem> behind its object
            // return type.
            GetUnitTypeFind = (List<ListItem>)GetFOBPriceUnitType();
            ListItem li = GetUnitTypeFind.Find(x => x.Value == findunittypeId.ToString());
            if (li != null)
                return li.Text;
            else
                return string.Empty;
        }

        /// <summary>
        /// Reads the "websitename" app setting on every call. If the key is absent, the indexer
        /// returns null and ToString throws a NullReferenceException.
        /// </summary>
        public string GetWebSiteName()
        {
            return ConfigurationManager.AppSettings["websitename"].ToString();
        }

    }
}
