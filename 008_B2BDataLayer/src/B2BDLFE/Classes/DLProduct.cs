/*
 * Saves products and reads product listings, product details and supplier contact data through the
 * sp_products stored procedure, picking the branch by a call-method parameter. Unlike the sibling
 * data classes, it reads the DBConnection connection string. Each method opens the shared
 * IDBManager, fills a fixed-size parameter set, runs the procedure and disposes the manager in
 * finally. PostOrSave maps every field of a PLProduct onto a named parameter and returns the
 * ExecuteNonQuery count, while the read methods return DataSets. Exceptions yield 0 or an empty
 * DataSet.
 */
using System;
using System.Configuration;
using System.Data;
using B2BPLFE.Classes;
using B2BDLFE.Interfaces;
using DBMaster;
using Utilities;
namespace B2BDLFE.Classes
{
    public class DLProduct : IDLProduct
    {
        #region Variables
        /// <summary>
        /// Shared by all methods and disposed at the end of each one, so every call goes through
        /// its own Open.
        /// </summary>
        IDBManager dbManager = null;
        #endregion

        #region Constructors
        public DLProduct()
        {
            dbManager = new DBManager(DataProvider.SqlServer);
            // A missing DBConnection entry makes the indexer return null and the constructor
            // throw.
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["DBConnection"].ConnectionString.ToString();
        }

        #endregion

        #region Implementation of IDLProduct

        public int PostOrSave(PLProduct product)
        {
            try
            {
                dbManager.Open();
                // 29 slots, filled at indices 0 to 28 below; adding a field means raising this
                // count and using the next free index.
                dbManager.CreateParameters(29);
                // The member's email takes slot 0 and the branch selector slot 1, the reverse of
                // the other methods; only the index position differs.
                dbManager.AddParameters(0, "@memberemail", product.EmailID);
                dbManager.AddParameters(1, "@callmethod", "postorsave");
                dbManager.AddParameters(2, "@ProductName", product.ProductName);
                dbManager.AddParameters(3, "@ProductKeyword", product.ProductKeyword);
                dbManager.AddParameters(4, "@ListDesc", product.ListDesc);
                dbManager.AddParameters(5, "@ProductPhoto", product.ProductPhoto);
                dbManager.AddParameters(6, "@CategoryId", product.CategoryId);
                dbManager.AddParameters(7, "@MaterialId", product.MaterialId);
                dbManager.AddParameters(8, "@IndustrialUseId", product.IndustrialUseId);
                dbManager.AddParameters(9, "@SealingTypeId", product.SealingTypeId);
                dbManager.AddParameters(10, "@SurfaceHandlingId", product.SurfaceHandlingId);
                dbManager.AddParameters(11, "@PlaceofOriginId", product.PlaceofOriginId);
                dbManager.AddParameters(12, "@BrandName", product.BrandName);
                dbManager.AddParameters(13, "@ModelNumber", product.ModelNumber);
                dbManager.AddParameters(14, "@ProductDesc", product.ProductDesc);
                dbManager.AddParameters(15, "@MinOrder", product.MinOrder);
                dbManager.AddParameters(16, "@MinOrderUnitTypeId", product.MinOrderUnitTypeId);
                dbManager.AddParameters(17, "@FOBPriceCurrencyId", product.FOBPriceCurrencyId);
                dbManager.AddParameters(18, "@FOBPriceStart", product.FOBPriceStart);
                dbManager.AddParameters(19, "@FOBPriceEnd", product.FOBPriceEnd);
                dbManager.AddParameters(20, "@FOBPriceUnitTypeId", product.FOBPriceUnitTypeId);
                dbManager.AddParameters(21, "@Port", product.Port);
                // The PLProduct property is PaymentTermsId, but it is sent under the name
                // @PaymentTerms, so the procedure receives the id value.
                dbManager.AddParameters(22, "@PaymentTerms", product.PaymentTermsId);
                dbManager.AddParameters(23, "@ProductionCapacity", product.ProductionCapacity);
                dbManager.AddParameters(24, "@ProductionCapacityUnitTypeId", product.ProductionCapacityUnitTypeId);
                dbManager.AddParameters(25, "@ProductionCapacityTimeId", product.ProductionCapacityTimeId);
                dbManager.AddParameters(26, "@DeliveryTime", product.DeliveryTime);
                dbManager.AddParameters(27, "@PackagingDetails", product.PackagingDetails);
                // ProductId is sent along with the other fields; the postorsave branch of the
                // procedure decides how it is used.
                dbManager.AddParameters(28, "@ProductId", product.ProductId);

                // The ExecuteNonQuery count is returned as is; an exception and a run that affects
                // no rows both yield 0.
                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "sp_products");
            }
            catch (Exception ex)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public DataSet GetProductListByCategoryID(int recId, int pageindex, int pagesize)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@CallMethod", "getproductlistbycategoryId");
                dbManager.AddParameters(1, "@recId", recId);
                // This branch takes @PageNumber and @PageSize, not the @pageIndex/@pageSize names
                // used by sp_webpages.
                dbManager.AddParameters(2, "@PageNumber", pageindex);
                dbManager.AddParameters(3, "@PageSize", pagesize);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_products");
            }
            catch (Exception ex)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public DataSet GetProductDetailsWithCompanyProfile(int productId)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@CallMethod", "getproductdetailswithcompanyprofile");
                dbManager.AddParameters(1, "@productId", productId);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_products");
            }
            catch (Exception ex)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public DataSet GetCompanyProfileWithProductDetails(int profileId)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@CallMethod", "getcompanyprofilewithproductdetails");
                // The profile id is sent under the name @User_Id, so profileId must be the value
                // the procedure expects in that parameter.
                dbManager.AddParameters(1, "@User_Id", profileId);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_products");
            }
            catch (Exception ex)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public DataSet GetSupplierContactDetail(int pid)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@CallMethod", "GetSupplierContactDetail");
                // Supplier contact data is looked up by product id, not by company.
                dbManager.AddParameters(1, "@ProductId", pid);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "sp_products");
            }
            catch (Exception ex)
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }
        }
        #endregion
    }
}
