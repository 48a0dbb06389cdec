/*
 * Wraps DLtopcourseslist for course listings (home page, top lists, search, category sorting and
 * paged views), plus one parameterless query and a search-word log. Each method assigns a new
 * data-layer object to the shared field, forwards its arguments, and sets the field back to null
 * in finally. Any failure yields a new empty DataSet for listings and 0 for SaveSearchWord, so
 * callers never get null from this class.
 */
using System;
using ZennoRio.classes;
using DLWelbefen.classes;
using System.Data;

namespace BLWelbefen.classes
{
    public class BLtopcourseslist
    {
        /// <summary>
        /// Null between calls; each method sets it immediately before use.
        /// </summary>
        DLtopcourseslist topCoursesListDLObj = null;

        public BLtopcourseslist()
        { 

        }

        /// <summary>
        /// variablecount is forwarded without checks, so its effect on the result is defined by the
        /// data layer.
        /// </summary>
        public DataSet GetHomePageLoad(int variablecount)
        {
            try
            {
                topCoursesListDLObj = new DLtopcourseslist();
                return topCoursesListDLObj.GetHomePageLoad(variablecount);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                topCoursesListDLObj = null;
            }
        }

        public DataSet top6courseslist(int variablecount)
        {
            try
            {
                topCoursesListDLObj = new DLtopcourseslist();
                return topCoursesListDLObj.top6courseslist(variablecount);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                topCoursesListDLObj = null;
            }
        }


       /// <summary>
       /// Page index and size pass through unchanged; whether PageIndex starts at 0 or 1 is settled
       /// in the data layer.
       /// </summary>
       public DataSet top12courseslist(string action_name,int PageIndex,int PageSize)
        {
            try
            {
                topCoursesListDLObj = new DLtopcourseslist();
                return topCoursesListDLObj.top12courseslist(action_name, PageIndex, PageSize);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                topCoursesListDLObj = null;
            }
        }



       /// <summary>
       /// ActionName and SearchWord go through as given, including null or empty values, with
       /// paging as in top12courseslist.
       /// </summary>
       public DataSet searchlist(string ActionName, string SearchWord, int PageIndex, int PageSize)
        {
            try
            {
                topCoursesListDLObj = new DLtopcourseslist();
                return topCoursesListDLObj.searchlist(ActionName, SearchWord, PageIndex, PageSize);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                topCoursesListDLObj = null;
            }
        }


       /// <summary>
       /// Uses the same paging arguments as searchlist, with a category name in place of a search
       /// word.
       /// </summary>
       public DataSet SortingList(string ActionName, string categoryName, int PageIndex, int PageSize)
        {
            try
            {
                topCoursesListDLObj = new DLtopcourseslist();
                return topCoursesListDLObj.SortingList(ActionName, categoryName, PageIndex, PageSize);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                topCoursesListDLObj = null;
            }
        }



        /// <summary>
        /// Paging here uses explicit row bounds instead of an index and size; the bounds are
        /// forwarded without checking that row_Start does not come after row_End.
        /// </summary>
        public DataSet CourseListViewByPages(string action_Name, int row_Start, int row_End)
        {
            try
            {
                topCoursesListDLObj = new DLtopcourseslist();
                return topCoursesListDLObj.CourseListViewByPages(action_Name, row_Start, row_End);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                topCoursesListDLObj = null;
            }
    
        }


       /// <summary>
       /// The bare catch gives the same result as the catch (Exception) blocks elsewhere: any
       /// failure yields an empty DataSet.
       /// </summary>
       public DataSet Top3CourseList(string ActionName, int UserId)
        {
            try
            {
                topCoursesListDLObj = new DLtopcourseslist();
                return topCoursesListDLObj.Top3CourseList(ActionName, UserId);
            }
            catch
            {
                return new DataSet();
            }
            finally
            {
                topCoursesListDLObj = null;
            }
        }


       /// <summary>
       /// Takes no arguments, so what it selects is fixed in the data layer; empty DataSet on
       /// failure.
       /// </summary>
       public DataSet topWelcomeEmailStatusCourse()
       {
           try
           {
               topCoursesListDLObj = new DLtopcourseslist();
               return topCoursesListDLObj.topWelcomeEmailStatusCourse();
           }
           catch (Exception)
           {
               return new DataSet();
           }
           finally
           {
               topCoursesListDLObj = null;
           }
       }

       /// <summary>
       /// Records a search word along with the caller's IP address and user name; 0 on failure, so
       /// a failed save does not interrupt the search that called it.
       /// </summary>
       public int SaveSearchWord(string word, string ipaddress, string username)
       {
           try
           {
               topCoursesListDLObj = new DLtopcourseslist();
               return topCoursesListDLObj.SaveSearchWord(word,ipaddress, username);
           }
           catch (Exception)
           {
               return 0;
           }
           finally
           {
               topCoursesListDLObj = null;
           }
       }
    }
}
