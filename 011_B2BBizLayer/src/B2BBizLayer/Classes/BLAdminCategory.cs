using System;
using System.Collections.Generic;
using B2BDataLayer.Classes;
using B2BPropLayer.Classes;
using System.Data;

namespace B2BBizLayer.Classes
{
    /// <summary>
    /// Category admin operations over DLAdminCategory. Each call gets a fresh data layer object,
    /// which finally clears, and exceptions become 0 or an empty DataSet.
    /// </summary>
    public class BLAdminCategory
    {
        //Declaration of Data Layer
        private DLAdminCategory dladminCategory = null;
        public BLAdminCategory() { }

        /// <summary>
        /// This Method is used to insert Category 
        /// </summary>
        /// <param name="category">Category Details</param>
        /// <returns>int</returns>
        public int InsertCategory(PLAdminCategory category)
        {
            try
            {
                dladminCategory = new DLAdminCategory();
                return dladminCategory.InsertCategory(category);
            }
            catch (Exception exp)
            {
                // Zero means either failure or no row affected.
                return 0;
            }
            finally
            {
                dladminCategory = null;
            }
        }


        /// <summary>
        /// This Method is used to update Category 
        /// </summary>
        /// <param name="category">Category Details</param>
        /// <returns>int</returns>
        public int UpdateCategory(PLAdminCategory category)
        {
            try
            {
                dladminCategory = new DLAdminCategory();
                return dladminCategory.UpdateCategory(category);
            }
            catch (Exception exp)
            {
                return 0;
            }
            finally
            {
                dladminCategory = null;
            }
        }

        /// <summary>
        /// This Method is used to delete Category 
        /// </summary>
        /// <param name="Category_Id">Category_Id</param>
        /// <returns>int</returns>
        public int DeleteCategory(int Category_Id)
        {
            try
            {
                dladminCategory = new DLAdminCategory();
                return dladminCategory.DeleteCategory(Category_Id);
            }
            catch (Exception exp)
            {
                return 0;
            }
            finally
            {
                // The finally block runs after the return value is computed, so clearing the field
                // leaves the result unchanged.
                dladminCategory = null;
            }
        }

        /// <summary>
        /// This Method is used to Select Admin Category by id
        /// </summary>
        /// <param name="Category_Id">Category id</param>
        /// <returns>DataSet</returns>
        public DataSet SelectCategory(int Category_Id)
        {
            try
            {
                dladminCategory = new DLAdminCategory();
                return dladminCategory.SelectCategory(Category_Id);
            }
            catch (Exception exp)
            {
                // Failure gives a DataSet with no tables, so check Tables.Count before reading
                // Tables[0].
                return new DataSet();
            }
            finally
            {
                dladminCategory = null;
            }
        }

        /// <summary>
        /// This Method is used to Select Admin Category
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet SelectCategory()
        {
            try
            {
                dladminCategory = new DLAdminCategory();
                return dladminCategory.SelectCategory();
            }
            catch (Exception exp)
            {
                return new DataSet();
            }
            finally
            {
                dladminCategory = null;
            }
        }

        /// <summary>
        /// This Method is used to Get Category List
        /// </summary>
        /// <param name="pageIndex">Page Index</param>
        /// <param name="pageSize">Page Size</param>
        /// <param name="rowCount">Row Count</param>
        /// <returns>DataSet</returns>
        public DataSet GetCategoryList(int pageIndex, int pageSize, ref int rowCount)
        {
            // A failure before the data layer sets rowCount leaves it at 0.
            rowCount = 0;
            try
            {
                dladminCategory = new DLAdminCategory();
                return dladminCategory.GetCategoryList(pageIndex, pageSize, out rowCount);
            }
            catch (Exception exp)
            {
                return new DataSet();
            }
            finally
            {
                dladminCategory = null;
            }
        }


        public DataSet SelectCategoryByParent(int Parent_Id)
        {
            try
            {
                dladminCategory = new DLAdminCategory();
                return dladminCategory.SelectCategoryByParent(Parent_Id);
            }
            catch (Exception exp)
            {
                return new DataSet();
            }
            finally
            {
                dladminCategory = null;
            }
        }

        /// <summary>
        /// Returns a count and, through categoryPhoto, a photo value from the data layer.
        /// actionName is passed through unchanged.
        /// </summary>
        public int DeleteCategoryPhoto(int category_Id, ref string categoryPhoto, string actionName)
        {
            // Preset to empty so a failure returns an empty photo value along with 0.
            categoryPhoto = string.Empty;
            try
            {
                dladminCategory = new DLAdminCategory();
                return dladminCategory.DeleteCategoryPhoto(category_Id, out categoryPhoto, actionName);
            }
            catch (Exception exp)
            {
                return 0;
            }
            finally
            {
                dladminCategory = null;
            }
        }

        /// <summary>
        /// This Method is used to Select Admin Category
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet SelectCategory(int categoryId, int pageIndex, int pageSize, ref int rowCount)
        {
            // rowCount is assigned up front because the data layer call below takes only
            // categoryId.
            rowCount = 0;
            try
            {
                dladminCategory = new DLAdminCategory();
                return dladminCategory.SelectCategory(categoryId);
            }
            catch (Exception exp)
            {
                return new DataSet();
            }
            finally
            {
                dladminCategory = null;
            }
        }
    }
}
