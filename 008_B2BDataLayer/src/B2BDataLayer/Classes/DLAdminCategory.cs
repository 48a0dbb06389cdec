/*
 * Manages categories through one stored procedure, CheckWork_ManageCategories, choosing the
 * operation with @ActionName: insert, update, delete, single and full selects, a paged list,
 * parent or child lookups, and clearing a banner or icon file name. The constructor builds a SQL
 * Server DBManager from the DBConnection connection string, and each method opens that shared
 * instance, fills its parameter slots, executes and disposes it in finally. Methods with out
 * parameters assign a default first, so the catch path still sets them. Any exception turns into 0
 * or an empty DataSet.
 */
using System;
using B2BDataLayer.Interfaces;
using System.Data;
using DBMaster;
using System.Configuration;
using B2BPropLayer.Classes;

namespace B2BDataLayer.Classes
{
    public class DLAdminCategory : IDLAdminCategory
    {
        IDBManager dbManager = null;

        public DLAdminCategory()
        {
            dbManager = new DBManager(DataProvider.SqlServer);
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["DBConnection"].ConnectionString.ToString();
        }


        /// <summary>
        /// Sends every category field except Category_Id; returns the ExecuteNonQuery count, or 0
        /// on any exception.
        /// </summary>
        public int InsertCategory(PLAdminCategory category)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(12);
                dbManager.AddParameters(0, "@ActionName", "INSERT_CATEGORY");
                dbManager.AddParameters(1, "@CategoryName", category.CategoryName);
                dbManager.AddParameters(2, "@Description", category.Description);
                dbManager.AddParameters(3, "@Banner", category.Banner);
                dbManager.AddParameters(4, "@SEO_Title", category.SEO_Title);
                dbManager.AddParameters(5, "@SEO_MetaKeyword", category.SEO_MetaKeyword);
                dbManager.AddParameters(6, "@SEO_MetaDescription", category.SEO_MetaDescription);
                dbManager.AddParameters(7, "@SEO_MarqueeText", category.SEO_MarqueeText);
                dbManager.AddParameters(8, "@Position", category.Position);
                dbManager.AddParameters(9, "@IsActive", category.IsActive);
                dbManager.AddParameters(10, "@Parent_Id", category.Parent_Id);
                dbManager.AddParameters(11, "@Icon", category.Icon);
                return dbManager.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "CheckWork_ManageCategories");
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// Sends the insert fields plus Category_Id to pick the row; Category_Id takes slot 11 and
        /// Icon moves to slot 12, which is why there are 13 slots.
        /// </summary>
        public int UpdateCategory(PLAdminCategory category)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(13);
                dbManager.AddParameters(0, "@ActionName", "UPDATE_CATEGORY");
                dbManager.AddParameters(1, "@CategoryName", category.CategoryName);
                dbManager.AddParameters(2, "@Description", category.Description);
                dbManager.AddParameters(3, "@Banner", category.Banner);
                dbManager.AddParameters(4, "@SEO_Title", category.SEO_Title);
                dbManager.AddParameters(5, "@SEO_MetaKeyword", category.SEO_MetaKeyword);
                dbManager.AddParameters(6, "@SEO_MetaDescription", category.SEO_MetaDescription);
                dbManager.AddParameters(7, "@SEO_MarqueeText", category.SEO_MarqueeText);
                dbManager.AddParameters(8, "@Position", category.Position);
                dbManager.AddParameters(9, "@IsActive", category.IsActive);
                dbManager.AddParameters(10, "@Parent_Id", category.Parent_Id);
                dbManager.AddParameters(11, "@Category_Id", category.Category_Id);
                dbManager.AddParameters(12, "@Icon", category.Icon);
                int eligible_returnval = dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageCategories");
                return eligible_returnval;
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        public int DeleteCategory(int Category_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "DELETE_CATEGORY");
                dbManager.AddParameters(1, "@Category_Id", Category_Id);
                return dbManager.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "CheckWork_ManageCategories");
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }

        /// <summary>
        /// With an id, SELECT_CATEGORY returns that category's result sets; the parameterless
        /// overload below sends SELECT_CATEGORIES with no id.
        /// </summary>
        public DataSet SelectCategory(int Category_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "SELECT_CATEGORY");
                dbManager.AddParameters(1, "@Category_Id", Category_Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageCategories");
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

        public DataSet SelectCategory()
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(1);
                dbManager.AddParameters(0, "@ActionName", "SELECT_CATEGORIES");
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageCategories");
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

        public DataSet GetCategoryList(int pageIndex, int pageSize, out int rowCount)
        {
            // Assigned before the try so the out parameter has a value even when the catch returns
            // early; it also seeds @RecordCount with 0.
            rowCount = 0;
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", "LIST_CATEGORIES");
                dbManager.AddParameters(1, "@PageIndex", pageIndex);
                dbManager.AddParameters(2, "@PageSize", pageSize);
                dbManager.AddParameters(3, "@RecordCount", rowCount);
                dbManager.Parameters[3].Direction = ParameterDirection.Output;
                DataSet returnValue = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageCategories");
                // int.TryParse sets rowCount to 0 when the output text is not an integer, such as
                // the empty text of DBNull; text of "42" gives rowCount 42.
                int.TryParse(dbManager.Parameters[3].Value.ToString(), out  rowCount);
                return returnValue;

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

        public DataSet SelectCategoryByParent(int Parent_Id)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                if (Parent_Id > 0)
                    dbManager.AddParameters(0, "@ActionName", "SELECT_CHILDCATEGORY");
                else
                    dbManager.AddParameters(0, "@ActionName", "SELECT_PARENTCATEGORY");
                dbManager.AddParameters(1, "@Parent_Id", Parent_Id);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "CheckWork_ManageCategories");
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
        /// Clears a category's banner or icon, chosen by actionName, returns the ExecuteNonQuery
        /// count, and hands back through fileName the name that the procedure writes to its output
        /// parameter.
        /// </summary>
        public int DeleteCategoryPhoto(int category_Id, out string fileName, string actionName)
        {
            fileName = string.Empty;
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);

                // The match is exact and case-sensitive: "Banner" and "Icon" pick the two
                // branches, and any other text, including "banner", adds none of the three
                // parameters.
                if (actionName == "Banner")
                {
                    dbManager.AddParameters(0, "@ActionName", "DELETE_BANNER");
                    dbManager.AddParameters(1, "@Category_Id", category_Id);
                    dbManager.AddParameters(2, "@Banner", fileName);
                    dbManager.Parameters[2].Direction = ParameterDirection.Output;
                    // Size 50 lets the output string come back and limits the file name read back
                    // to 50 characters.
                    dbManager.Parameters[2].Size = 50;
                }
                if (actionName == "Icon")
                {
                    dbManager.AddParameters(0, "@ActionName", "DELETE_ICON");
                    dbManager.AddParameters(1, "@Category_Id", category_Id);
                    dbManager.AddParameters(2, "@Icon", fileName);
                    dbManager.Parameters[2].Direction = ParameterDirection.Output;
                    dbManager.Parameters[2].Size = 50;
                }
                int returnValue = dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "CheckWork_ManageCategories");
                // Read after execution, when the output value is filled in; DBNull gives an empty
                // fileName.
                fileName = dbManager.Parameters[2].Value.ToString();
                return returnValue;
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dbManager.Dispose();
            }
        }




    }
}
