/*
 * Runs product, category, item and custom-attribute operations through one stored procedure,
 * CheckWork_ManageProducts, with @ActionName choosing the operation on each call. Each method
 * opens the shared dbManager, sizes the parameter list with CreateParameters, fills the indexes,
 * executes, reads any output parameters and disposes the manager in a finally block. Three
 * SelectProduct overloads send the same SELECT_PRODUCTS action and differ only in whether they add
 * paging values and a user id. Exceptions are swallowed: readers return an empty DataSet and
 * writers return 0, and out arguments keep the defaults set before the try.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using B2BDataLayer.Interfaces;
using B2BPropLayer.Classes;
using DBMaster;

namespace B2BDataLayer.Classes
{
    public class DLAdminProduct : IDLAdminProduct
    {
        /// <summary>
        /// One manager per instance, reused by every method; each call opens it first and disposes
        /// it in its finally block.
        /// </summary>
        IDBManager dbManager = null;
        public DLAdminProduct()
        {
            dbManager = new DBManager(DataProvider.SqlServer);
            // Reads the DBConnection entry, not the entry the company and user classes read; a
            // missing entry makes ConfigurationManager return null and the constructor throw.
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["DBConnection"].ConnectionString.ToString();
        }


        #region IDLProduct Members
        //This method is used to insert Product
        public int InsertProduct(PLAdminProduct product, out int product_Id)
        {
            // Set before the try so that a failed insert reports product id 0 to the caller.
            product_Id = 0;
            try
            {
                dbManager.Open();
                // This count must equal the number of AddParameters calls, here indexes 0 to 19.
                // Adding a field means raising the count and keeping the output at the index that
                // is read below.
                dbManager.CreateParameters(20);
                dbManager.AddParameters(0, "@ActionName", "INSERT_PRODUCT");
                dbManager.AddParameters(1, "@ProductName", product.ProductName);
                dbManager.AddParameters(2, "@ShortDescription", product.ShortDescription);
                dbManager.AddParameters(3, "@Keyword", product.Keyword);
                dbManager.AddParameters(4, "@PrimaryPhoto", product.PrimaryPhoto);
                dbManager.AddParameters(5, "@SEO_Title", product.SEO_Title);
                dbManager.AddParameters(6, "@SEO_MetaKeyword", product.SEO_MetaKeyword);
                dbManager.AddParameters(7, "@SEO_MetaDescription", product.SEO_MetaDescription);
                dbManager.AddParameters(8, "@SEO_MarqueeText", product.SEO_MarqueeText);
                dbManager.AddParameters(9, "@Position", product.Position);
                dbManager.AddParameters(10, "@Date_Created", product.Date_Created);
                dbManager.AddParameters(11, "@IsActive", product.IsActive);
                dbManager.AddParameters(12, "@LongDescription", product.LongDescription);
                dbManager.AddParameters(13, "@ProductCode", product.ProductCode);
                dbManager.AddParameters(14, "@ProductMRPAmount", product.ProductMRPAmount);
                dbManager.AddParameters(15, "@ProductDiscountAmount", product.ProductDiscountAmount);
                dbManager.AddParameters(16, "@ProductDiscountPercentage", product.ProductDiscountPercentage);
                dbManager.AddParameters(17, "@Category_Id", product.Category_Id);
                // The 0 passed here is never sent, because the next line makes this an output; the
                // procedure writes the new product id into it.
                dbManager.AddParameters(18, "@Product_Id", 0);
                dbManager.Parameters[18].Direction = ParameterDirection.Output;
                dbManager.AddParameters(19, "@User_Id", product.User_Id);
                int result = dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageProducts");
                // TryParse copies the output into product_Id. A value that is not a whole number,
                // such as an empty string, leaves product_Id at 0 without throwing, and the insert
                // result is still returned.
                int.TryParse(dbManager.Parameters[18].Value.ToString(), out product_Id);
                return result;
            }
            catch (Exception ex)
            {
                // On any exception the method returns 0 with product_Id still 0, so a caller
                // cannot tell this from a call that reports 0.
                return (0);
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        //This method is used to update Product
        public int UpdateProduct(PLAdminProduct product)
        {
            // Takes the same 20 values as the insert, with two differences: @Date_Modified
            // replaces @Date_Created, and @Product_Id is an input that picks the row. The indexes
            // are in a different order from the insert, and only the names tie each value to the
            // procedure.
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(20);
                dbManager.AddParameters(0, "@ActionName", "UPDATE_PRODUCT");
                dbManager.AddParameters(1, "@ProductName", product.ProductName);
                dbManager.AddParameters(2, "@ShortDescription", product.ShortDescription);
                dbManager.AddParameters(3, "@Keyword", product.Keyword);
                dbManager.AddParameters(4, "@PrimaryPhoto", product.PrimaryPhoto);
                dbManager.AddParameters(5, "@SEO_Title", product.SEO_Title);
                dbManager.AddParameters(6, "@SEO_MetaKeyword", product.SEO_MetaKeyword);
                dbManager.AddParameters(7, "@SEO_MetaDescription", product.SEO_MetaDescription);
                dbManager.AddParameters(8, "@SEO_MarqueeText", product.SEO_MarqueeText);
                dbManager.AddParameters(9, "@Position", product.Position);
                dbManager.AddParameters(10, "@Date_Modified", product.Date_Modified);
                dbManager.AddParameters(11, "@IsActive", product.IsActive);
                dbManager.AddParameters(12, "@Product_Id", product.Product_Id);
                dbManager.AddParameters(13, "@LongDescription", product.LongDescription);
                dbManager.AddParameters(14, "@ProductCode", product.ProductCode);
                dbManager.AddParameters(15, "@ProductMRPAmount", product.ProductMRPAmount);
                dbManager.AddParameters(16, "@ProductDiscountAmount", product.ProductDiscountAmount);
                dbManager.AddParameters(17, "@ProductDiscountPercentage", product.ProductDiscountPercentage);
                dbManager.AddParameters(18, "@Category_Id", product.Category_Id);
                dbManager.AddParameters(19, "@User_Id", product.User_Id);
                // The value from ExecuteNonQuery is returned as it is, with no outputs to read;
                // the catch also returns 0, so 0 is the only failure signal a caller sees.
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageProducts");
            }
            catch (Exception ex)
            {
                return (0);
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        //This method is used to delete Product
        public int DeleteProduct(int Product_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "DELETE_PRODUCT");
                dbManager.AddParameters(1, "@Product_Id", Product_Id);
                // Only the action and the id are sent; what DELETE_PRODUCT removes is decided
                // inside the procedure.
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageProducts");
            }
            catch (Exception ex)
            {
                return (0);
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        //This method is used to get a specific Product
        public DataSet SelectProduct(int Product_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "SELECT_PRODUCT");
                dbManager.AddParameters(1, "@Product_Id", Product_Id);
                // An exception yields a DataSet with no tables, which differs from a query that
                // runs and returns a table with no rows.
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageProducts");
            }
            catch (Exception ex)
            {
                return (new DataSet());
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        //This method is used to get All Product
        public DataSet SelectProduct(int pageIndex, int pageSize, out int rowCount)
        {
            // Set first so the out argument has a value on every path; the same 0 is then added
            // below as the placeholder for the output count.
            rowCount = 0;
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", "SELECT_PRODUCTS");
                dbManager.AddParameters(1, "@pageIndex", pageIndex);
                dbManager.AddParameters(2, "@pageSize", pageSize);
                // Index 3 becomes an output, so the 0 placeholder is not sent, and the procedure
                // writes back the count read below.
                dbManager.AddParameters(3, "@rowCount", rowCount);
                dbManager.Parameters[3].Direction = ParameterDirection.Output;
                DataSet productSet = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageProducts");
                // Read only after ExecuteDataSet has returned and the result has been filled; a
                // non-numeric value leaves rowCount at 0, as does an exception.
                int.TryParse(dbManager.Parameters[3].Value.ToString(), out rowCount);
                return productSet;
            }
            catch (Exception ex)
            {
                return (new DataSet());
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        //This method is used to get All Product
        public DataSet SelectProduct(int pageIndex, int pageSize, out int rowCount, int user_Id)
        {
            rowCount = 0;
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(5);
                dbManager.AddParameters(0, "@ActionName", "SELECT_PRODUCTS");
                dbManager.AddParameters(1, "@PageIndex", pageIndex);
                dbManager.AddParameters(2, "@PageSize", pageSize);
                // This overload names its paging inputs @PageIndex and @PageSize and its output
                // @RecordCount, unlike the overload above; each name must match one the procedure
                // declares.
                dbManager.AddParameters(3, "@RecordCount", rowCount);
                // @User_Id is added after the output, so Parameters[3] still refers to the count
                // when it is marked Output and read back.
                dbManager.AddParameters(4, "@User_Id", user_Id);
                dbManager.Parameters[3].Direction = ParameterDirection.Output;
                DataSet productSet = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageProducts");
                int.TryParse(dbManager.Parameters[3].Value.ToString(), out rowCount);
                return productSet;
            }
            catch (Exception ex)
            {
                return (new DataSet());
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        //This method is used to get All Product
        public DataSet SelectProduct()
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(1);
                // Sends the same action as the paged overloads but no paging or user values, and
                // no count comes back.
                dbManager.AddParameters(0, "@ActionName", "SELECT_PRODUCTS");
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageProducts");
            }
            catch (Exception ex)
            {
                return (new DataSet());
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        //This method is used to get Category

        public DataSet SelectCategory(int Parent_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                // Parent_Id picks the action: a positive value such as 5 sends
                // SELECT_CHILDCATEGORY, while 0 or any negative value sends SELECT_PARENTCATEGORY.
                if (Parent_Id > 0)
                    dbManager.AddParameters(0, "@ActionName", "SELECT_CHILDCATEGORY");
                else
                    dbManager.AddParameters(0, "@ActionName", "SELECT_PARENTCATEGORY");
                // Index 0 is filled in either branch, and @Parent_Id is sent in both cases,
                // including the 0 that selects parent categories.
                dbManager.AddParameters(1, "@Parent_Id", Parent_Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageProducts");
            }
            catch (Exception ex)
            {
                return (new DataSet());
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        // This method is used to Delete Product Photo
        public int DeleteProductPhoto(int product_Id, out string primaryPhoto)
        {
            primaryPhoto = string.Empty;
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "DeleteProductPhoto");
                dbManager.AddParameters(1, "@Product_Id", product_Id);
                // primaryPhoto is still empty and only holds the slot for the output; Size 100
                // caps the returned photo value at 100 characters.
                dbManager.AddParameters(2, "@PrimaryPhoto", primaryPhoto);
                dbManager.Parameters[2].Direction = ParameterDirection.Output;
                dbManager.Parameters[2].Size = 100;
                int result = dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageProducts");
                // Copied only after the call succeeds; on an exception primaryPhoto stays empty
                // and the method returns 0.
                primaryPhoto = dbManager.Parameters[2].Value.ToString();
                return result;
            }
            catch (Exception ex)
            {
                return (0);
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        // This method is used to get Product Long Description
        public DataSet GetProductLongDescription(int product_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetProductLongDescription");
                dbManager.AddParameters(1, "@Product_Id", product_Id);
                // Returns the procedure's result for GetProductLongDescription; an exception gives
                // a DataSet with no tables.
                DataSet ds = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageProducts");
                return ds;
            }
            catch (Exception ex)
            {
                return (new DataSet());
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        // This method is used to Save Product Long Description Changes
        public int SaveProductLongDescriptionChanges(int product_Id, string strLongDesc)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", "SaveLongDescription");
                dbManager.AddParameters(1, "@Product_Id", product_Id);
                dbManager.AddParameters(2, "@LongDescription", strLongDesc);
                // The description is sent as given, with no trimming or length check in this
                // method; an exception returns 0.
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageProducts");
            }
            catch (Exception ex)
            {
                return (0);
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        // This method is used to Get Product Items
        public DataSet GetProductItems(int product_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetProductItems");
                dbManager.AddParameters(1, "@Product_Id", product_Id);
                // The result is whatever sets the procedure returns for the GetProductItems
                // action; an exception gives an empty DataSet.
                DataSet ds = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageProducts");
                return ds;
            }
            catch (Exception ex)
            {
                return (new DataSet());
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        // This method is used to Get Items
        public DataSet GetItems(int product_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetItems");
                dbManager.AddParameters(1, "@product_Id", product_Id);
                // GetItems also takes a product id but sends a different action from
                // GetProductItems, so the procedure returns a different result for each.
                DataSet ds = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageProducts");
                return ds;
            }
            catch (Exception ex)
            {
                return (new DataSet());
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        // This method is used to Save Items
        public int SaveItems(int item_Id, int category_Id, string itemName)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", "SaveItems");
                dbManager.AddParameters(1, "@Item_Id", item_Id);
                dbManager.AddParameters(2, "@Category_Id", category_Id);
                dbManager.AddParameters(3, "@ItemName", itemName);
                // item_Id, category_Id and itemName are all inputs; only the value from
                // ExecuteNonQuery comes back, and no new id is read.
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageProducts");
            }
            catch (Exception ex)
            {
                return (0);
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        // This method is used to Save ProductItems
        public int SaveProductItems(int product_Id, int item_Id, int listItem_Id, int productItem_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(5);
                dbManager.AddParameters(0, "@ActionName", "SaveProductItems");
                dbManager.AddParameters(1, "@product_Id", product_Id);
                dbManager.AddParameters(2, "@item_Id", item_Id);
                dbManager.AddParameters(3, "@ItemList_Id", listItem_Id);
                // All four ids are inputs with no output; listItem_Id goes to the parameter named
                // @ItemList_Id, so the argument name and the procedure's name differ.
                dbManager.AddParameters(4, "@ProductItem_Id", productItem_Id);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageProducts");
            }
            catch (Exception ex)
            {
                return (0);
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        // This method is used to Get Product Custom Items
        public DataSet GetProductCustomItems(int product_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "GetProductCustomItems");
                dbManager.AddParameters(1, "@Product_Id", product_Id);
                DataSet ds = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageProducts");
                return ds;
            }
            catch (Exception ex)
            {
                return (new DataSet());
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        // This method is used to save Product Custom Items
        public int SaveProductCustomItems(int attribute_Id, string attributeName, string attributeValue, int product_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(5);
                dbManager.AddParameters(0, "@ActionName", "SaveProductCustomItems");
                // The indexes follow attributeName, attributeValue, attribute_Id, product_Id, not
                // the argument order; the procedure matches the values by their names.
                dbManager.AddParameters(1, "@attributeName", attributeName);
                dbManager.AddParameters(2, "@attributeValue", attributeValue);
                dbManager.AddParameters(3, "@attribute_Id", attribute_Id);
                dbManager.AddParameters(4, "@product_Id", product_Id);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageProducts");
            }
            catch (Exception ex)
            {
                return (0);
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        // This method is used to delete a Product Custom Item
        public int DelelteProductCustomItem(int attribute_Id, int product_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                // The attribute id and the product id are both sent with the action; an exception
                // returns 0.
                dbManager.AddParameters(0, "@ActionName", "DelelteProductCustomItem");
                dbManager.AddParameters(1, "@Attribute_Id", attribute_Id);
                dbManager.AddParameters(2, "@Product_Id", product_Id);
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageProducts");
            }
            catch (Exception ex)
            {
                return (0);
            }
            finally
            {
                dbManager.Dispose();
            }
        }
        #endregion
    }
}
