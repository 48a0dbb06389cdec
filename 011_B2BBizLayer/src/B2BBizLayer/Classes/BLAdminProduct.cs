/*
 * Backs the admin product screens through DLAdminProduct: inserting, updating, deleting and
 * listing products, category lookup, photo deletion, long descriptions, product items and custom
 * attributes. Each method creates a new data-layer object, keeps it in the shared field only for
 * that call and nulls it in finally. Exceptions are swallowed and turned into 0 for writes and an
 * empty DataSet for reads. Methods returning extra values take ref parameters, reset them before
 * the call and pass them on as out arguments.
 */
using System;
using System.Data;
using B2BDataLayer.Classes;
using B2BPropLayer.Classes;

namespace B2BBizLayer.Classes
{
    public class BLAdminProduct
    {
        /// <summary>
        /// Null outside a call; every method replaces it with a fresh DLAdminProduct.
        /// </summary>
        DLAdminProduct dladminProduct = null;
        public BLAdminProduct() { }

        #region Product Setting
        /// <summary>
        /// Returns the data layer's result and carries back, in product_Id, the value it assigns to
        /// its out argument.
        /// </summary>
        public int InsertProduct(PLAdminProduct product, ref int product_Id)
        {
            // Reset to 0 first so a failed insert reports 0; because the variable is forwarded as
            // out, a successful call overwrites it.
            product_Id = 0;
            try
            {
                dladminProduct = new DLAdminProduct();
                return dladminProduct.InsertProduct(product, out product_Id);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dladminProduct = null;
            }
        }
        /// <summary>
        /// Takes the whole PLAdminProduct; 0 on any exception.
        /// </summary>
        public int UpdateProduct(PLAdminProduct product)
        {
            try
            {
                dladminProduct = new DLAdminProduct();
                return dladminProduct.UpdateProduct(product);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dladminProduct = null;
            }
        }
        /// <summary>
        /// Deletes by id and returns the data layer's int result, or 0 if it throws.
        /// </summary>
        public int DeleteProduct(int Product_Id)
        {
            try
            {
                dladminProduct = new DLAdminProduct();
                return dladminProduct.DeleteProduct(Product_Id);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dladminProduct = null;
            }
        }
        /// <summary>
        /// SelectProduct overloads differ by arguments: one id, a page with a row count, a page
        /// plus a user id, or none at all.
        /// </summary>
        public DataSet SelectProduct(int Product_Id)
        {
            try
            {
                dladminProduct = new DLAdminProduct();
                return dladminProduct.SelectProduct(Product_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dladminProduct = null;
            }
        }
        /// <summary>
        /// rowCount comes back through ref; an exception leaves it at 0 unless the data layer set
        /// it before throwing.
        /// </summary>
        public DataSet SelectProduct(int pageIndex, int pageSize, ref int rowCount)
        {
            rowCount = 0;
            try
            {
                dladminProduct = new DLAdminProduct();
                return dladminProduct.SelectProduct(pageIndex, pageSize, out rowCount);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dladminProduct = null;
            }
        }
        /// <summary>
        /// Adds user_Id as the last argument to the paged query; rowCount follows the same reset
        /// rule.
        /// </summary>
        public DataSet SelectProduct(int pageIndex, int pageSize, ref int rowCount, int user_Id)
        {
            rowCount = 0;
            try
            {
                dladminProduct = new DLAdminProduct();
                return dladminProduct.SelectProduct(pageIndex, pageSize, out rowCount, user_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dladminProduct = null;
            }
        }
        /// <summary>
        /// No filter or paging arguments are passed, so the data layer decides the whole result.
        /// </summary>
        public DataSet SelectProduct()
        {
            try
            {
                dladminProduct = new DLAdminProduct();
                return dladminProduct.SelectProduct();
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dladminProduct = null;
            }
        }
        /// <summary>
        /// Parent_Id selects the categories returned; failure gives an empty DataSet.
        /// </summary>
        public DataSet SelectCategory(int Parent_Id)
        {
            try
            {
                dladminProduct = new DLAdminProduct();
                return dladminProduct.SelectCategory(Parent_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dladminProduct = null;
            }
        }

        /// <summary>
        /// primaryPhoto is cleared first and then returned through out; on success it holds the
        /// value the data layer reports.
        /// </summary>
        public int DeleteProductPhoto(int product_Id, ref string primaryPhoto)
        {
            primaryPhoto = string.Empty;
            try
            {
                dladminProduct = new DLAdminProduct();
                return dladminProduct.DeleteProductPhoto(product_Id, out  primaryPhoto);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dladminProduct = null;
            }
        }
        #endregion

        #region Product Long Description Region
        /// <summary>
        /// Reads the long description for one product id; an empty DataSet on failure.
        /// </summary>
        public DataSet GetProductLongDescription(int product_Id)
        {
            try
            {
                dladminProduct = new DLAdminProduct();
                return dladminProduct.GetProductLongDescription(product_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dladminProduct = null;
            }
        }
        /// <summary>
        /// Passes the description text through as given; any exception yields 0.
        /// </summary>
        public int SaveProductLongDescriptionChanges(int product_Id, string strLongDesc)
        {
            try
            {
                dladminProduct = new DLAdminProduct();
                return dladminProduct.SaveProductLongDescriptionChanges(product_Id, strLongDesc);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dladminProduct = null;
            }
        }

        #endregion

        #region Product Items Region
        /// <summary>
        /// Same empty-DataSet fallback, written as a one-line catch.
        /// </summary>
        public DataSet GetProductItems(int product_Id)
        {
            try
            {
                dladminProduct = new DLAdminProduct();
                return dladminProduct.GetProductItems(product_Id);
            }
            catch (Exception)
            { return new DataSet(); }
            finally
            {
                dladminProduct = null;
            }
        }
        /// <summary>
        /// Saves an item name under a category with item_Id passed as given; 0 on failure.
        /// </summary>
        public int SaveItems(int item_Id, int category_Id, string itemName)
        {
            try
            {
                dladminProduct = new DLAdminProduct();
                return dladminProduct.SaveItems(item_Id, category_Id, itemName);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dladminProduct = null;
            }
        }
        /// <summary>
        /// Reads items for a product id; an exception gives a table-less DataSet.
        /// </summary>
        public DataSet GetItems(int product_Id)
        {
            try
            {
                dladminProduct = new DLAdminProduct();
                return dladminProduct.GetItems(product_Id);
            }
            catch (Exception)
            { return new DataSet(); }
            finally
            {
                dladminProduct = null;
            }
        }
        /// <summary>
        /// Four int ids go through in this order: product, item, list item, product item; swapping
        /// two still compiles, so argument order must be checked by hand.
        /// </summary>
        public int SaveProductItems(int product_Id, int item_Id, int listItem_Id, int productItem_Id)
        {
            try
            {
                dladminProduct = new DLAdminProduct();
                return dladminProduct.SaveProductItems(product_Id, item_Id, listItem_Id, productItem_Id);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dladminProduct = null;
            }
        }
        #endregion

        #region Product Custom Item Region
        /// <summary>
        /// Reads custom attributes for one product; failure yields an empty DataSet.
        /// </summary>
        public DataSet GetProductCustomItems(int product_Id)
        {
            try
            {
                dladminProduct = new DLAdminProduct();
                return dladminProduct.GetProductCustomItems(product_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dladminProduct = null;
            }
        }
        /// <summary>
        /// Attribute name and value are passed as strings along with the attribute and product ids;
        /// 0 on failure.
        /// </summary>
        public int SaveProductCustomItems(int attribute_Id, string attributeName, string attributeValue, int product_Id)
        {
            try
            {
                dladminProduct = new DLAdminProduct();
                return dladminProduct.SaveProductCustomItems(attribute_Id, attributeName, attributeValue, product_Id);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dladminProduct = null;
            }
        }

        /// <summary>
        /// Removes by both attribute id and product id; any exception returns 0.
        /// </summary>
        public int DelelteProductCustomItem(int attribute_Id, int product_Id)
        {
            try
            {
                dladminProduct = new DLAdminProduct();
                return dladminProduct.DelelteProductCustomItem(attribute_Id, product_Id);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dladminProduct = null;
            }
        }
        #endregion
    }
}
