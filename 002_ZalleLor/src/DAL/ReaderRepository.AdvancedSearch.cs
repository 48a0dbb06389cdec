/*
 * Runs a reader's advanced class search by loading classes, categories, users and contents into
 * memory, each narrowed by whichever of the four string arguments is non-empty, and then joining
 * them in memory. Two flags pick which result sets get built: a class-type or publisher filter
 * builds class-only rows, while a category or quiz filter builds one content-backed row per class.
 * When both kinds of filter are given, content rows are kept only for classes that also passed the
 * class-only query. When every argument is empty, neither set is built and an empty list is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using ZalleLor.Models;
using ZalleLor.Repository;


namespace ZalleLor.DAL
{
    public partial class ReaderRepository : IReaderRepository
    {
        #region "Reader Advanced Search"

        //Advanced Search Classes
        public IEnumerable<ReaderContentModel> AdvancedSearchClasses(string clstype, string Catid, string pubId, string IsQzt)
        {
            //get the class id
            bool GotPublisher = false;
            // GotPublisher is set by a clstype or pubId argument and GotContents by Catid or
            // IsQzt; together they decide which of the two queries below run.
            bool GotContents = false;

            List<Classes> clslist = new List<Classes>();

            if (!string.IsNullOrEmpty(clstype))
            {
                // Any clstype other than Public or Private leaves clslist empty yet still sets
                // GotPublisher, so neither query can return a row.
                if (clstype == "Public")
                {                   
                    clslist = sqldbcontext.Classes.Where(c => c.ClassType == true).ToList();
                }
                else if (clstype == "Private")
                {
                    // The inner join with Users keeps only private classes whose PublisherUserId
                    // matches a user row; public classes get no such check.
                    clslist = (from c in sqldbcontext.Classes
                               join user in sqldbcontext.Users on c.PublisherUserId equals user.UserId
                               where c.ClassType == false
                               select c).ToList();
                }

                GotPublisher = true;
            }
            else
            {
                clslist = sqldbcontext.Classes.Select(c => c).ToList(); // list of all the classes
            }


            //get the category id

            List<Categories> catgry = new List<Categories>();

            if (!string.IsNullOrEmpty(Catid))
            {
                // Convert.ToInt32 throws FormatException when Catid is not numeric text, so
                // callers pass a number such as "4"; pubId below follows the same rule.
                var CatgId = Convert.ToInt32(Catid);
                catgry = sqldbcontext.Categories.Where(q => q.CategoryId == CatgId).ToList();

                GotContents = true;
            }
            else
            {
                catgry = sqldbcontext.Categories.Select(q => q).ToList();
            }


            //Get Publisher
            List<Users> PublisherNames = new List<Users>();

            if (!string.IsNullOrEmpty(pubId))
            {
                var publisherId = Convert.ToInt32(pubId);
                PublisherNames = sqldbcontext.Users.Where(q => q.UserId == publisherId).ToList();
                GotPublisher = true;
            }
            else
            {
                PublisherNames = sqldbcontext.Users.Select(q => q).ToList();
            }

          


            //Get IsQzt
            List<Contents> Contdata = new List<Contents>();

            if (!string.IsNullOrEmpty(IsQzt))
            {

                // An IsQzt other than Yes or No leaves Contdata empty while still setting
                // GotContents, so no content rows can match.
                if (IsQzt == "Yes")
                {
                    Contdata = sqldbcontext.Contents.Where(q => q.QuizId != null).ToList();
                }
                else if (IsQzt == "No")
                {
                    Contdata = sqldbcontext.Contents.Where(q => q.QuizId == null).ToList();
                }

                GotContents = true;
            }
            else
            {
                Contdata = sqldbcontext.Contents.Select(q => q).ToList();
            }




            List<ReaderContentModel> ClassContentData = new List<ReaderContentModel>();
            List<ReaderContentModel> ClsNames = new List<ReaderContentModel>();
            List<ReaderContentModel> withOrWithoutFilters = new List<ReaderContentModel>();

            if (GotContents)
            {
                // Each row needs a class with status 1, its publisher, a class-content link, a
                // category link whose category is in catgry, and a content in Contdata. A class
                // with no such content drops out entirely.
                var readerCntData = from a in clslist
                                    join pb in PublisherNames on a.PublisherUserId equals pb.UserId
                                    join b in sqldbcontext.ClassContents on a.ClassId equals b.ClassId
                                    join c in sqldbcontext.ContentCategories on b.ContentId equals c.ContentId
                                    join q in catgry on c.CategoryId equals q.CategoryId
                                    join Conts in Contdata on c.ContentId equals Conts.ContentId
                                    where a.ClassStatus == 1
                                    select new ReaderContentModel
                                    {
                                        ClassId = a.ClassId,
                                        ClassName = a.ClassName,
                                        ClassDesc = a.ClassDescription,
                                        ClassType = a.ClassType,
                                        PublishedDate = a.PublishedDate,
                                        ContentId = b.ContentId ?? 0,
                                        ContentTitle = Conts.ContentTitle,
                                        PublisherUserId = a.PublisherUserId,
                                        CreatedDate = a.CreatedDate,
                                        AuthorName = pb.FirstName + " " + pb.LastName
                                    };

                ClassContentData = readerCntData.ToList();



                // get distinct class names without duplicates

                var RsClsNames = (from u in ClassContentData
                                  group u by u.ClassId
                                   into grp
                                  select grp.OrderBy(u => u.ClassId).First()).ToList();

                // Keeps one row per ClassId. Rows in a group share the key, so the OrderBy keeps
                // join order and the first joined row supplies ContentId and ContentTitle. A
                // class with contents 3 and 5 gives two rows and keeps one.
                ClassContentData = RsClsNames;
                // With only a category or quiz filter, this deduplicated list is the result unless
                // the publisher branch below replaces it.
                withOrWithoutFilters = ClassContentData;


            }
            if (GotPublisher)
            {
                // Builds one row per class and matching publisher, leaving ContentId and
                // ContentTitle unassigned.
                var readerClsData = from a in clslist
                                    join pb in PublisherNames on a.PublisherUserId equals pb.UserId
                                    where a.ClassStatus == 1
                                    select new ReaderContentModel
                                    {
                                        ClassId = a.ClassId,
                                        ClassName = a.ClassName,
                                        ClassDesc = a.ClassDescription,
                                        ClassType = a.ClassType,
                                        PublishedDate = a.PublishedDate,
                                        PublisherUserId = a.PublisherUserId,
                                        CreatedDate = a.CreatedDate,
                                        AuthorName = pb.FirstName + " " + pb.LastName
                                    };

                ClsNames = readerClsData.ToList();
                // Assigned after the content branch, so when both flags are set this replaces the
                // content rows until the intersection below runs.
                withOrWithoutFilters = ClsNames;
            }

            //filter search

            if (ClsNames.Count() > 0) // contains classes with/without filters
            {
                // Runs only when both kinds of filter produced input and keeps content rows whose
                // ClassId also appears in ClsNames. Example: content rows for classes 2 and 7
                // checked against class rows for 7 and 9 leave only the class 7 row.
                if (!string.IsNullOrEmpty(IsQzt) || !string.IsNullOrEmpty(Catid))
                {
                    
                    if (ClassContentData.Count > 0)
                    {
                        var Finallist = new List<ReaderContentModel>();
                        

                        foreach (var Cc in ClassContentData)
                        {
                            // A content row is added once per class row with the same ClassId, so
                            // a ClassId repeated in ClsNames repeats that row.
                            foreach (var Cn in ClsNames)
                            {
                                if (Cc.ClassId == Cn.ClassId)
                                {
                                    Finallist.Add(Cc);
                                }
                            }
                        }

                        withOrWithoutFilters = Finallist;
                    }
                    else
                    {
                        // No content rows means the content filters excluded every class, so the
                        // combined search returns nothing rather than the class-only rows.
                        withOrWithoutFilters = new List<ReaderContentModel>();
                       
                    }
                   
                }
            }





            // ToList hands back a new list holding whichever result was assigned last.
            var cls = withOrWithoutFilters.ToList();

            return cls;
            


        }


        #endregion 



    }
}
