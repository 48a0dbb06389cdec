/*
 * Public page that fills three fixed testimonial panels from the first three rows of
 * teachertopstories on every request, postbacks included. Each row supplies feedback text cut to
 * 100 characters plus an ellipsis, the full name, "Country-City", and a profile image at root
 * path/email/profileimages/photo. The image falls back to a default picture when that file is not
 * on disk. Rows past the third are ignored, panels without a row are left as they are, and any
 * exception while filling stops the work silently.
 */
using System;
using System.Net.Sockets;
using System.Net.Security;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using ZennoRio.classes;
using BLWelbefen.classes;

namespace TaldaNex.courses
{
    public partial class teach : System.Web.UI.Page
    {
        PLUsers UserPLObj = null;
        BLUsers UserBLObj = null;
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "Conviértete en un maestro - Welbefen";
             // Runs on postbacks too, so the panels are rebuilt on every request.
             gettopstories();
        }

        public void gettopstories()
        {
            string rootpath = BLWelbefen.classes.CommonConfig.RootPath;

            UserBLObj = new BLUsers();

            // The fetch happens outside the try block, so an exception thrown by the call itself
            // is not caught below.
            var Result = UserBLObj.teachertopstories();

            try {
                if (Result.Tables[0].Rows.Count > 0)
                {
                    

                    string Email = Result.Tables[0].Rows[0]["Email"].ToString();
                    string Desc = Result.Tables[0].Rows[0]["FeedbackDescription"].ToString();
                    string Name = Result.Tables[0].Rows[0]["FirstName"].ToString() + " " +  Result.Tables[0].Rows[0]["LastName"].ToString();
                    string City = Result.Tables[0].Rows[0]["Country"].ToString() + "-" + Result.Tables[0].Rows[0]["City"].ToString();
                    string photo = Result.Tables[0].Rows[0]["ProfilePhoto"].ToString();
                    string imgpath = rootpath + "/" + Email + "/profileimages/" + photo;

                    // A 150-character text becomes its first 100 characters plus "...", and Trim
                    // then removes surrounding whitespace.
                    if (Desc.Length > 100) Desc = Desc.Substring(0, 100) + "...";
                    first_disc.InnerText = Desc.Trim();

                    first_tutor_name.InnerText = Name;
                    first_city.InnerText = City;

                    // Server.MapPath turns the virtual path into a disk path for the existence
                    // check. The virtual path itself is what the img element receives.
                    if (File.Exists(Server.MapPath(imgpath)))
                        first_tutor_img.Src = imgpath;
                    else
                        first_tutor_img.Src = "/img/profileimage.jpg";





                    // The second and third panels are filled only when those rows exist, using the
                    // same rules as the first.
                    if (Result.Tables[0].Rows.Count > 1)
                    {

                        string Email2 = Result.Tables[0].Rows[1]["Email"].ToString();
                        string Desc2 = Result.Tables[0].Rows[1]["FeedbackDescription"].ToString();
                        string Name2 = Result.Tables[0].Rows[1]["FirstName"].ToString() + " " +  Result.Tables[0].Rows[1]["LastName"].ToString();
                        string City2 = Result.Tables[0].Rows[1]["Country"].ToString() + "-" + Result.Tables[0].Rows[1]["City"].ToString();
                        string photo2 = Result.Tables[0].Rows[1]["ProfilePhoto"].ToString();
                        string imgpath2 = rootpath + "/" + Email2 + "/profileimages/" + photo2;


                        if (Desc2.Length > 100) Desc2 = Desc2.Substring(0, 100) + "...";
                        second_disc.InnerText = Desc2.Trim();

                        second_tutor_name.InnerText = Name2;
                        second_city.InnerText = City2;

                        if (File.Exists(Server.MapPath(imgpath2)))
                            second_tutor_img.Src = imgpath2;
                        else
                            second_tutor_img.Src = "/img/profileimage.jpg";
                    }

                    if (Result.Tables[0].Rows.Count > 2)
                    {
                        string Email3 = Result.Tables[0].Rows[2]["Email"].ToString();
                        string Desc3 = Result.Tables[0].Rows[2]["FeedbackDescription"].ToString();
                        string Name3 = Result.Tables[0].Rows[2]["FirstName"].ToString() + " " + Result.Tables[0].Rows[2]["LastName"].ToString();
                        string City3 = Result.Tables[0].Rows[2]["Country"].ToString() + "-" + Result.Tables[0].Rows[2]["City"].ToString();
                        string photo3 = Result.Tables[0].Rows[2]["ProfilePhoto"].ToString();
                        string imgpath3 = rootpath + "/" + Email3 + "/profileimages/" + photo3;


                        if (Desc3.Length > 100) Desc3 = Desc3.Substring(0, 100) + "...";
                        third_disc.InnerText = Desc3.Trim();

                        third_tutor_name.InnerText = Name3;
                        third_city.InnerText = City3;

                        if (File.Exists(Server.MapPath(imgpath3)))
                            third_tutor_img.Src = imgpath3;
                        else
                            third_tutor_img.Src = "/img/profileimage.jpg";
                    }
                }
            }
            catch (Exception)
            {

            }
        
        }


    }
}
