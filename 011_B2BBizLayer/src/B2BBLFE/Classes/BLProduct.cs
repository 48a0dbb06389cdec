/*
 * Saves products and reads product, company-profile and supplier-contact data through DLProduct.
 * Only PostOrSave clears its data-layer field in finally; the read methods have no finally, so the
 * last DLProduct stays in the field after they return. Every method catches all exceptions and
 * returns 0 or an empty DataSet.
 */
using System;
using System.Data;
using B2BPLFE.Classes;
using B2BDLFE.Classes;

namespace B2BBLFE.Classes
{
    public class BLProduct
    {
        /// <summary>
        /// Reassigned at the start of every method; after a read method it still references that
        /// call's DLProduct.
        /// </summary>
        DLProduct dlProduct = null;
        public BLProduct()
        { }

        public int PostOrSave(PLProduct plProduct)
        {
            try
            {
                dlProduct = new DLProduct();
                // Returns the data layer's integer result; 0 on any exception.
                return dlProduct.PostOrSave(plProduct);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dlProduct = null;
            }
        }

        public DataSet GetProductListByCategoryID(int recId, int pageIndex, int pageSize)
        {
            try
            {
                dlProduct = new DLProduct();
                // Paging arguments pass through unchanged, and no total count is returned.
                return dlProduct.GetProductListByCategoryID(recId, pageIndex, pageSize);
            }
            catch
            {
                // The bare catch handles every exception, returning a DataSet with no tables.
                return new DataSet();
            }
        }

        public DataSet GetProductDetailsWithCompanyProfile(int productId)
        {
            try
            {
                dlProduct = new DLProduct();
                return dlProduct.GetProductDetailsWithCompanyProfile(productId);
            }
            catch
            {
                return new DataSet();
            }
        }

        public DataSet GetCompanyProfileWithProductDetails(int profileId)
        {
            try
            {
                dlProduct = new DLProduct();
                return dlProduct.GetCompanyProfileWithProductDetails(profileId);
            }
            catch
            {
                return new DataSet();
            }
        }

        public DataSet GetSupplierContactDetail(int pid)
        {
            try
            {
                dlProduct = new DLProduct();
                return dlProduct.GetSupplierContactDetail(pid);
            }
            catch
            {
                return new DataSet();
            }
        }
    }
}
