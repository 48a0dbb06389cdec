/*
 * Data access for course listings through the Welbefen_CourseViews stored procedure: home page and
 * top course lists by count, paged lists, keyword search, category sorting, top courses per user,
 * welcome email courses, and logging of search words. Several methods take the action name from
 * the caller instead of fixing it, so the caller chooses which operation the procedure runs and
 * must pass a name the procedure knows. Each method opens the instance's dbManager, fills
 * parameter slots by index after CreateParameters, executes, and disposes in finally.
 */
using System;
using DBMaster;
using System.Configuration;
using System.Data;
using DLWelbefen.interfaces;

namespace DLWelbefen.classes
{
    /// <summary>
    /// Course listing, search and sorting calls, all run against Welbefen_CourseViews. Failures return
    /// an empty DataSet, or 0 for the write, never null.
    /// </summary>
    public class DLtopcourseslist : IDLtopcourseslist
    {

        /// <summary>
        /// One manager per instance. It is opened at the start of each method and disposed in that
        /// method's finally block.
        /// </summary>
        IDBManager dbManager = null;

        public DLtopcourseslist()
        {
            dbManager = new DBManager(DataProvider.SqlServer);
            dbManager.ConnectionString = ConfigurationManager.ConnectionStrings["WelbefenDBConn"].ConnectionString.ToString();
        }


        /// <summary>
        /// Home page data, with variablecount passed through as it is. It returns an empty DataSet
        /// on failure.
        /// </summary>
        public DataSet GetHomePageLoad(int variablecount)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", "HomePageLoad");
                dbManager.AddParameters(1, "@variablecount", variablecount);
               


                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");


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

        /// <summary>
        /// Same parameters as GetHomePageLoad; only the fixed action name differs.
        /// </summary>
        public DataSet top6courseslist(int variablecount)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                
                dbManager.AddParameters(0, "@ActionName", "TopCoursesList");
                dbManager.AddParameters(1, "@variablecount", variablecount);
               


                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");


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

        /// <summary>
        /// A paged list whose action name comes from the caller. PageIndex and PageSize are sent
        /// without checks, so zero or negative values reach the procedure unchanged.
        /// </summary>
        public DataSet top12courseslist(string action_name,int PageIndex,int PageSize)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(3);
                dbManager.AddParameters(0, "@ActionName", action_name);
                dbManager.AddParameters(1, "@PageIndex", PageIndex);
                dbManager.AddParameters(2, "@PageSize", PageSize);





                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");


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

        public DataSet searchlist(string ActionName, string SearchWord, int PageIndex, int PageSize)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", ActionName);
                dbManager.AddParameters(1, "@SearchText", SearchWord);
                dbManager.AddParameters(2, "@PageIndex", PageIndex);
                dbManager.AddParameters(3, "@PageSize", PageSize);

                DataSet ds = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");

                return ds;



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

        /// <summary>
        /// Category sorting with paging. The action name, page values and category all come from
        /// the caller, and the category fills slot 3 after the paging values.
        /// </summary>
        public DataSet SortingList(string ActionName, string categoryName,int PageIndex,int PageSize)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(4);
                dbManager.AddParameters(0, "@ActionName", ActionName);
                dbManager.AddParameters(1, "@PageIndex", PageIndex);
                dbManager.AddParameters(2, "@PageSize", PageSize);
                dbManager.AddParameters(3, "@Category", categoryName);
               
                DataSet ds = dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");

                return ds;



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

        /// <summary>
        /// Returns the rows from row_Start to row_End for the given action. ds starts empty. On
        /// success the try block returns the result, and finally still disposes before control
        /// leaves. On an exception, ds is reset to empty and returned after finally.
        /// </summary>
        public DataSet CourseListViewByPages(string action_Name, int row_Start,int row_End)
        {

            DataSet ds = new DataSet();

            try
            {

                dbManager.Open();

                dbManager.CreateParameters(3);

                dbManager.AddParameters(0, "@ActionName", action_Name);

                dbManager.AddParameters(1, "@RowStart",row_Start);

                dbManager.AddParameters(2, "@RowEnd", row_End);

                ds = dbManager.ExecuteDataSet(CommandType.StoredProcedure,"Welbefen_CourseViews");            

                return ds;
            
            }
            catch(Exception ex)
            {
                ds = new DataSet();
            }
            finally
            {

                dbManager.Dispose();
            
            }

            // Reached only after an exception, when ds holds the empty DataSet set in the catch
            // block.
            return ds;
        }

        /// <summary>
        /// The caller's action name is combined with one user id. The catch takes every exception
        /// and returns an empty DataSet.
        /// </summary>
        public DataSet Top3CourseList(string ActionName,int UserId)
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(2);
                dbManager.AddParameters(0, "@ActionName", ActionName);
                dbManager.AddParameters(1, "@User_Id", UserId);
                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");

            }
            catch 
            {
                return new DataSet();
            }
            finally
            {
                dbManager.Dispose();
            }

        }


        /// <summary>
        /// Fixed action with no inputs. It returns an empty DataSet on failure.
        /// </summary>
        public DataSet topWelcomeEmailStatusCourse()
        {
            try
            {
                dbManager.Open();
                dbManager.CreateParameters(1);
                dbManager.AddParameters(0, "@ActionName", "WelcomeEmailCourses");



                return dbManager.ExecuteDataSet(CommandType.StoredProcedure, "Welbefen_CourseViews");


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


        /// <summary>
        /// Records a search word with the caller's IP address and user name. It returns the
        /// ExecuteNonQuery result, or 0 when the call throws.
        /// </summary>
        public int SaveSearchWord(string word, string ipaddress, string username)
        {
            try
            {
                dbManager.Open();

                dbManager.CreateParameters(4);

                dbManager.AddParameters(0, "@ActionName", "SaveSearchWord");

                dbManager.AddParameters(1, "@SearchText", word);

                dbManager.AddParameters(2, "@IPAddress", ipaddress);

                dbManager.AddParameters(3, "@UserName", username);

                return dbManager.ExecuteNonQuery(CommandType.StoredProcedure, "Welbefen_CourseViews");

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

    }
}
