/*
 * Renders the detail page for the course given by the courseid query value. Page_Load requires
 * courseid to be present and redirects to /404 when it is missing. On the first request, load_data
 * fetches a three-table DataSet from BLCourse. Table 0 feeds LoadCourseDetails (title, author
 * links, price or enrollment state, description, promo media), table 1 feeds LoadCategoriesData,
 * and table 2 feeds LoadVideosData, which binds the lesson repeater formatted by
 * rptVideosList_ItemDataBound. The logged-in account and the cart come from session state, and
 * hidden fields carry the course id, owner id, title and a yes/no access flag to the page.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Data;
using System.Web;using System.Web.UI;using System.Web.UI.WebControls;using System.Web.UI.HtmlControls;using BLWelbefen.classes;using ZennoRio.classes;using System.Configuration;using System.Net;using System.Collections;using System.Diagnostics;using System.IO;using System.Text.RegularExpressions;using System.Drawing;using System.Text;
namespace TaldaNex.courses {
        public class coursedetails : System.Web.UI.Page {
        protected HtmlGenericControl div_course_title;
        protected HtmlAnchor a_createdby;
        protected HtmlGenericControl star_rating;
        protected HtmlGenericControl div_wistia_player;
        protected HtmlGenericControl divhidden_videohashId;
        protected HtmlGenericControl div_youtubevideo;
        protected HtmlGenericControl iframe_youtubelink;
        protected HtmlGenericControl div_default;
        protected HtmlImage img_default;
        protected HtmlGenericControl div_price;
        protected HtmlButton btn_cart;
        protected HtmlGenericControl spn_course_price;
        protected HtmlGenericControl div_freeprice;
        protected HtmlButton btn_free;
        protected HtmlGenericControl spncourse_enrolled;
        protected HtmlGenericControl div_categorylogo;
        protected HtmlGenericControl spn_categoryname;
        protected HtmlGenericControl div_videocount;
        protected HtmlGenericControl spn_videoscount;
        protected HtmlGenericControl spn_studentcount;
        protected HtmlGenericControl div_course_description;
        protected HtmlAnchor a_profileurl;
        protected HtmlImage img_profile;
        protected HtmlGenericControl spn_createdby;
        protected HtmlGenericControl spn_headtitle;
        protected Repeater rptVideosList;
        protected TaldaNex.usercontrols.WUCCourseComments CourseComments1;
        protected HiddenField hdncourse_Id;
        protected HiddenField hdncourse_userId;
        protected HiddenField hdn_coursetitle_url;
        protected HiddenField hdn_Coursetitleforemail;
        protected HiddenField hdn_permission;
        protected HiddenField hdn_defaultvideoId;

        /// <summary>
        /// Created in load_data and reused by LoadCourseDetails for the enrollment lookup, so
        /// LoadCourseDetails depends on load_data having assigned it first.
        /// </summary>
        private BLCourse CourseBLObj=null;

        #region " Properites "
        /// <summary>
        /// When the session holds no account, every read returns a new LoggedUserAccount, and that
        /// object is never saved back to session.
        /// </summary>
        private ZennoRio.classes.LoggedUserAccount LoggedAccount {
            get { return (Session["LoggedUserAccount"]!=null)?(LoggedUserAccount)Session["LoggedUserAccount"]:new LoggedUserAccount(); }
            set { Session["LoggedUserAccount"]=value;}
        }
        private string RootPath { get { return BLWelbefen.classes.CommonConfig.RootPath; } }
        #endregion

        #region " Page load "
        /// <summary>
        /// Data loads only on the initial request. Any exception from load_data, including a
        /// non-numeric courseid that Convert.ToInt32 rejects, is written to the trace, and the page
        /// still renders with whatever controls were filled before the failure.
        /// </summary>
        protected void Page_Load(object sender,EventArgs e) {
            if(IsPageRequestValid()) {
                if(!IsPostBack) {
                    try {
                       
                        load_data();
                    } catch(Exception ex) {
                        System.Diagnostics.Trace.TraceError(ex.ToString());
                        
                    }
                }
            }
        }
        #endregion

        #region " videos list repeater item bound "
        /// <summary>
        /// Formats each lesson row and skips header, footer and separator items. The duration shows
        /// VideoDuration only when the row has a non-empty hashed_Id, otherwise 00:00. Titles of 28
        /// or more characters are cut to 25 characters plus three dots, so a 40-character title
        /// becomes 28 characters long.
        /// </summary>
        protected void rptVideosList_ItemDataBound(object sender,RepeaterItemEventArgs e) {
            if(e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem) {
                DataRowView dr=e.Item.DataItem as DataRowView;
                Label lbl_videotitle=e.Item.FindControl("lbl_videotitle") as Label;
                Label lbl_videoduration=e.Item.FindControl("lbl_videoduration") as Label;
                string vlid=string.Empty;
                string email=dr.Row["Email"].ToString();
                string coursetitle=dr.Row["course_title"].ToString();
                string randonid=dr.Row["hashed_Id"].ToString();
                string videolink=dr.Row["VideoLink"].ToString();
                if(!string.IsNullOrEmpty(randonid))
                    vlid=dr.Row["VideoDuration"].ToString();
                else
                    vlid="00:00";
                string videotitle=string.Empty;
                if(dr.Row["Title"].ToString().Length<28)
                    videotitle=dr.Row["Title"].ToString();
                else
                    videotitle=dr.Row["Title"].ToString().Substring(0,25)+"...";

                // The labels are found by id in the item template, so a template without them
                // leaves that row's text unset instead of failing.
                if(lbl_videotitle!=null)
                    lbl_videotitle.Text=  videotitle;
                if(lbl_videoduration!=null)
                    lbl_videoduration.Text=vlid;
            }
        }
        #endregion

        #region " load data "
        /// <summary>
        /// Only a positive course id loads anything; a missing, zero or negative id leaves every
        /// control at its markup default.
        /// </summary>
        private void load_data() {
            int CourseID=0;
            if (!string.IsNullOrEmpty(Request.QueryString["courseid"]))
                CourseID=Convert.ToInt32(Request.QueryString["courseid"]);
            if (CourseID > 0)
            {
                CourseBLObj = new BLCourse();
                DataSet ds=CourseBLObj.CourseDetails(CourseID);
                // The result is used only when it has exactly three tables, in the order course
                // details, category, videos; any other shape skips all three loaders.
                if(ds.Tables.Count==3) {
                    hdncourse_Id.Value=CourseID.ToString();
                    if(ds.Tables[0].Rows.Count>0)
                        LoadCourseDetails(ds,CourseID);
                    if(ds.Tables[1].Rows.Count>0)
                        LoadCategoriesData(ds);
                    if(ds.Tables[2].Rows.Count>0)
                        LoadVideosData(ds);
                    else {
                        // With no video rows the counter shows 0 and keeps only the single-line
                        // class.
                        spn_videoscount.InnerHtml="0";
                        div_videocount.Attributes.Add("class","Rinfocurso");
                    }
                }
                // These rating attributes are set whenever the id is positive, even when the
                // DataSet shape was rejected, and pass the course id and the current account's
                // User_Id to the markup.
                star_rating.Attributes.Add("title", "0");
                star_rating.Attributes.Add("status", "new");
                star_rating.Attributes.Add("course_id", CourseID.ToString());
                star_rating.Attributes.Add("user_id", LoggedAccount.User_Id.ToString());
            }
        }
        #endregion

        #region " load course details "
        /// <summary>
        /// Course, author and price fields come from row 0 only; row 1, when present, is read only
        /// for promo media further down.
        /// </summary>
        private void LoadCourseDetails(DataSet ds_coursedetails, int course_Id)
        {
            string coursetitle=Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["Title"]);
            string firstname=Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["FirstName"]);
            string lastname=Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["LastName"]);
            int userid=Convert.ToInt32(ds_coursedetails.Tables[0].Rows[0]["User_Id"]);
            string useremail=Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["Email"]);

            //load Course Title
            div_course_title.InnerHtml=HttpUtility.HtmlEncode(coursetitle);
            // The URL field gets the slug from RebuildUrl limited to 300 characters, while the
            // email field keeps the raw title.
            hdn_coursetitle_url.Value=RebuildUrl(coursetitle,300);
            hdn_Coursetitleforemail.Value=coursetitle;

            //Assign User Profile page Url
            a_createdby.InnerHtml=HttpUtility.HtmlEncode(Regex.Replace(firstname,@"\s","")+"  "+Regex.Replace(lastname,@"\s",""));
            // Whitespace is stripped from both names for the author text and the profile links.
            // For example, first name "A B" and last name "C" with id 7 give /perfil/AB-C/7.
            a_createdby.HRef="/perfil/"+Regex.Replace(firstname,@"\s","")+"-"+Regex.Replace(lastname,@"\s","")+"/"+userid;
            a_profileurl.HRef="/perfil/"+Regex.Replace(firstname,@"\s","")+"-"+Regex.Replace(lastname,@"\s","")+"/"+userid;

            //load Tickets
            string tktprice=Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["TicketPrice"]);
            // A visitor whose User_Id is 0 sees either the free button or the price, and
            // hdn_permission is always set to no.
            if(LoggedAccount.User_Id==0)
            {
                List<string> items = new List<string>();

                // CartData holds course ids as strings. A course already in the cart keeps the
                // price panel visible but relabels the cart button and skips price formatting, so
                // spn_course_price keeps its markup text.
                if (Session["CartData"] != null) {

                    items = (List<string>)Session["CartData"];

                    if (items.Contains(course_Id.ToString()))
                    {
                        btn_cart.InnerHtml = "En carrito de compras";
                        div_price.Visible = true;
                        div_freeprice.Visible = false;
                    }
                    else if (tktprice == "0.00")
                    {
                        div_price.Visible = false;
                        div_freeprice.Visible = true;
                    }
                    else
                    {
                        // TicketPrice is compared as text: exactly 0.00 means free, and any other
                        // value drops a .00 suffix. For example, 25.00 shows 25, 25.50 stays
                        // 25.50, and a value without a dot is shown unchanged.
                        string[] strarray = tktprice.Split('.');
                        if (strarray.Count() > 1)
                        {
                            if (strarray[1] == "00")
                                tktprice = strarray[0];
                            else
                                tktprice = strarray[0] + "." + strarray[1];
                        }
                        spn_course_price.InnerHtml = tktprice;
                        div_price.Visible = true;
                        div_freeprice.Visible = false;
                    }

                } else if (tktprice == "0.00")
                {
                    div_price.Visible = false;
                    div_freeprice.Visible = true;
                }
                else {
                    string[] strarray = tktprice.Split('.');
                    if (strarray.Count() > 1)
                    {
                        if (strarray[1] == "00")
                            tktprice = strarray[0];
                        else
                            tktprice = strarray[0] + "." + strarray[1];
                    }
                    spn_course_price.InnerHtml = tktprice;
                    div_price.Visible = true;
                    div_freeprice.Visible = false;
                }
                hdn_permission.Value="no";
            }
            else if(userid==LoggedAccount.User_Id)
            {
                // The course owner gets access, and neither the price panel nor the free panel is
                // shown.
                div_price.Visible=false;
                div_freeprice.Visible=false;
                hdn_permission.Value="yes";
            }
            else 
            if(!(userid==LoggedAccount.User_Id)){
                DataSet dsLearnings=CourseBLObj.LearningsData(course_Id,LoggedAccount.User_Id);
                if(dsLearnings.Tables[0].Rows.Count>0)
                {
                    div_price.Visible=false;
                    div_freeprice.Visible=false;
                    spncourse_enrolled.Attributes.Add("style","display:block");
                    hdn_permission.Value="yes";
                }
                else
                {
                    List<string> items = new List<string>();

                    if (Session["CartData"] != null)
                    {

                        items = (List<string>)Session["CartData"];

                        if (items.Contains(course_Id.ToString()))
                        {
                            btn_cart.InnerHtml = "En carrito de compras";
                            div_price.Visible = true;
                            div_freeprice.Visible = false;
                        }
                        else if (tktprice == "0.00")
                        {
                            div_price.Visible = false;
                            div_freeprice.Visible = true;
                        }
                        else
                        {
                            string[] strarray = tktprice.Split('.');
                            if (strarray.Count() > 1)
                            {
                                if (strarray[1] == "00")
                                    tktprice = strarray[0];
                                else
                                    tktprice = strarray[0] + "." + strarray[1];
                            }
                            spn_course_price.InnerHtml = tktprice;
                            div_price.Visible = true;
                            div_freeprice.Visible = false;
                        }

                    }
                    else if (tktprice == "0.00")
                    {
                        div_price.Visible = false;
                        div_freeprice.Visible = true;
                    }
                    else
                    {
                        string[] strarray = tktprice.Split('.');
                        if (strarray.Count() > 1)
                        {
                            if (strarray[1] == "00")
                                tktprice = strarray[0];
                            else
                                tktprice = strarray[0] + "." + strarray[1];
                        }
                        spn_course_price.InnerHtml = tktprice;
                        div_price.Visible = true;
                        div_freeprice.Visible = false;
                    }
                    spncourse_enrolled.Attributes.Add("style","display:none");
                    hdn_permission.Value="no";
                }
            }
           
            //Load Course Description
            div_course_description.InnerHtml=Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["CourseDescription"]);
            // The author name here keeps its spaces, unlike the whitespace-stripped link text
            // above.
            spn_createdby.InnerHtml=HttpUtility.HtmlEncode(firstname+"  "+lastname);
            spn_headtitle.InnerHtml=HttpUtility.HtmlEncode(Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["Headline"]));
            
            //load promovideo or image data
            string promovideolink=Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["PromoVideoLink"]);
            // Promo media precedence is a non-empty PromoVideoLink first, then a promo video hash,
            // then a promo image. When none applies, the three media panels keep their markup
            // visibility.
            string promofiletype=string.Empty;
            int rwIndex=0;
            string wistiahashId=string.Empty;
            string promoimagename=string.Empty;
            string promoimagepath=string.Empty;
            // Two rows mean both an image and a video exist. When row 0 is the image, its
            // Random_Id builds the image path and row 1 is then checked for the video hash. With
            // one row, any FileType other than image is treated as a video hash.
            if(ds_coursedetails.Tables[0].Rows.Count==2) {
                promofiletype=Convert.ToString(ds_coursedetails.Tables[0].Rows[rwIndex]["FileType"]);
                if(promofiletype=="image") {
                    promoimagename=Convert.ToString(ds_coursedetails.Tables[0].Rows[rwIndex]["Random_Id"]);
                    promoimagepath=RootPath+"/"+useremail+"/courses/promoimages/"+promoimagename;
                    rwIndex=1;
                    promofiletype=Convert.ToString(ds_coursedetails.Tables[0].Rows[rwIndex]["FileType"]);
                }
                if(promofiletype=="video") {
                    wistiahashId=Convert.ToString(ds_coursedetails.Tables[0].Rows[rwIndex]["PromoVideoRandom_Id"]);
                }
            } else if(ds_coursedetails.Tables[0].Rows.Count==1)
            {
                promofiletype=Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["FileType"]);
                if(promofiletype=="image") {
                    promoimagename=Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["Random_Id"]);
                    promoimagepath=RootPath+"/"+useremail+"/courses/promoimages/"+promoimagename;
                } else {
                    wistiahashId=Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["PromoVideoRandom_Id"]);
                }
            }
            //check promo video
            if(!string.IsNullOrEmpty(promovideolink)) {
                iframe_youtubelink.Attributes.Add("src",promovideolink);
                div_wistia_player.Visible=false;
                div_youtubevideo.Visible=true;
                div_default.Visible=false;
            } else if(!string.IsNullOrEmpty(wistiahashId)) {
                divhidden_videohashId.InnerHtml=wistiahashId;
                div_youtubevideo.Visible=false;
                div_wistia_player.Visible=true;
                div_default.Visible=false;
            } else if(!string.IsNullOrEmpty(promoimagepath)) {
                // The image path is mapped to disk, and /img/courseimage.jpg is shown when no file
                // exists there.
                if(System.IO.File.Exists(Server.MapPath(promoimagepath)))
                    img_default.Attributes.Add("src",promoimagepath);
                else
                    img_default.Attributes.Add("src","/img/courseimage.jpg");

                div_default.Visible=true;
                div_youtubevideo.Visible=false;
                div_wistia_player.Visible=false;
            }
            //check profile image
            string profile_image_path=string.Empty;
            // The stored photo name is used only when it is non-empty and the owner's
            // profileimages folder exists under RootPath; otherwise /img/profileimage.jpg is
            // shown.
            if(!string.IsNullOrEmpty(ds_coursedetails.Tables[0].Rows[0]["ProfilePhoto"].ToString())) {
                string profilepic=Convert.ToString(ds_coursedetails.Tables[0].Rows[0]["ProfilePhoto"]);
                if(System.IO.Directory.Exists(Server.MapPath(RootPath+"/"+useremail+"/profileimages"))) {
                    profile_image_path=RootPath+"/"+useremail+"/profileimages/"+profilepic;
                    img_profile.Src=profile_image_path;
                }
                else
                    img_profile.Src= "/img/profileimage.jpg";

            }else
                img_profile.Src= "/img/profileimage.jpg";


            // Exposes the owner id to the page and sets the browser title to the course title
            // followed by the site suffix.
            hdncourse_userId.Value=userid.ToString();
            this.Page.Title=coursetitle+" - Welbefen";
        }
        #endregion 

        #region " load categories "
        /// <summary>
        /// Only the first category row is used, and its name, as placed in the span, selects the
        /// icon class.
        /// </summary>
        private void LoadCategoriesData(DataSet ds_coursedetails) {
            spn_categoryname.InnerHtml=Convert.ToString(ds_coursedetails.Tables[1].Rows[0]["CategoryName"]);
            string cateicon=GetCategoryLogo(spn_categoryname.InnerHtml);
            div_categorylogo.Attributes.Add("class",cateicon);
        }
        #endregion

        #region " load videos "
        /// <summary>
        /// More than nine videos adds Rtwoparrafo to the counter's class: 10 videos give
        /// "Rinfocurso Rtwoparrafo", while 9 keep just Rinfocurso. The first video row supplies
        /// both the default video id and the enrolled-student count.
        /// </summary>
        private void LoadVideosData(DataSet ds_coursedetails) {
            int videoscount=ds_coursedetails.Tables[2].Rows.Count;
            spn_videoscount.InnerHtml=Convert.ToString(videoscount);
            if(!(videoscount>9))
                div_videocount.Attributes.Add("class","Rinfocurso");
            else
                div_videocount.Attributes.Add("class","Rinfocurso Rtwoparrafo");
            hdn_defaultvideoId.Value=ds_coursedetails.Tables[2].Rows[0]["Video_Id"].ToString();

            spn_studentcount.InnerHtml=ds_coursedetails.Tables[2].Rows[0]["StudentEnrolled"].ToString();
            // Binding the DefaultView raises rptVideosList_ItemDataBound once per row.
            rptVideosList.DataSource=ds_coursedetails.Tables[2].DefaultView;
            rptVideosList.DataBind();
        }
        #endregion

        #region " get video duration from ffmpeg "
        /// <summary>
        /// Runs ffmpeg with -i on the file, with quotes removed so the path stays one argument, and
        /// parses the Duration value written to standard error. That value splits on colons and the
        /// dot into hours, minutes, seconds and fraction, and only minutes and seconds are
        /// returned. For example, 00:03:05.40 gives 3:5 and 00:00:07.10 gives 00:7. Any other shape
        /// returns an empty string.
        /// </summary>
        private string video_duration(string filepath) {
            string ffmpegExe=Server.MapPath("/exe/ffmpeg.exe");
            Process objprocess=null;
            StreamReader objstreamreader=null;
            string vidLength="";
            string vidLength1=String.Empty;
            string argsri=string.Format("-i \"{0}\"",(filepath??string.Empty).Replace("\"",string.Empty));
            ProcessStartInfo objProcessStartInfo=null;
            System.Text.RegularExpressions.Regex re=null;Match m=null;
            objProcessStartInfo=new ProcessStartInfo(ffmpegExe,argsri);
            objProcessStartInfo.CreateNoWindow=true;
            objProcessStartInfo.RedirectStandardError=true;
            objProcessStartInfo.WindowStyle=ProcessWindowStyle.Hidden;
            objProcessStartInfo.UseShellExecute=false;
            objprocess=Process.Start(objProcessStartInfo);
            objstreamreader=objprocess.StandardError;
            // Standard error is read to the end before WaitForExit, so the child process cannot
            // stall on a full pipe while this thread waits for it.
            vidLength=objstreamreader.ReadToEnd();
            objprocess.WaitForExit();
            objprocess.Close();
            objprocess.Dispose();
            objstreamreader.Close();
            objstreamreader.Dispose();
            re=new System.Text.RegularExpressions.Regex("[D|d]uration:.((\\d|:|\\.)*)");
            m=re.Match(vidLength);
            if(m.Success) {
                string Result=m.Groups[1].Value;
                string[] a1=Result.Split(':','.');
                if(a1.Length==4) {
                    TimeSpan ts=new TimeSpan(0,Convert.ToInt16(a1[0]),Convert.ToInt16(a1[1]),Convert.ToInt16(a1[2]),Convert.ToInt16(a1[3]));
                    if(ts.Minutes==0)
                        vidLength1=ts.Minutes+"0:"+ts.Seconds;
                    else
                        vidLength1=ts.Minutes+":"+ts.Seconds;
                }
            }
            return vidLength1;
        }
        #endregion

        #region " rebuild url and get category logo "
        /// <summary>
        /// Builds a slug by joining the lowercased title's word-character runs with hyphens until
        /// the next run would pass maxLength. A first run longer than maxLength is cut to that
        /// length, and a trailing hyphen is removed. For example, "Curso de Cocina!" gives
        /// curso-de-cocina, and a punctuation-only title gives an empty string.
        /// </summary>
        public string RebuildUrl(string title,int maxLength) {
            Match product=System.Text.RegularExpressions.Regex.Match(title.ToLower(),@"[\w]+");
            System.Text.StringBuilder builder=new System.Text.StringBuilder("");
            bool needBreak=false;
            while(product.Success&&!needBreak) {
                if((builder.Length+product.Value.Length>maxLength)) {
                    needBreak=true;
                    if(builder.Length==0)
                        builder.Append(product.Value.Substring(0,maxLength));
                } else
                    builder.Append(product.Value+"-");
                product=product.NextMatch();
            }
            if(builder.Length>0&&builder[builder.Length-1]=='-')
                builder.Remove(builder.Length-1,1);
            return builder.ToString();
        }

        /// <summary>
        /// Matches the category name exactly, including accents, and unknown names fall back to the
        /// same class as Negocios.
        /// </summary>
        public string GetCategoryLogo(string categoryname) {
            switch(categoryname) {
                case "Música": return "Raudifono";
                case "Fotografía": return "Rcamara";
                case "Cocina": return "Rolla";
                case "Negocios": return "Rmaleta";
            }
            return "Rmaleta";
        }
        #endregion

        #region " check page request "
        /// <summary>
        /// Checks only that courseid is present, not that it is numeric. Response.Redirect with
        /// endResponse true ends the request, so the false return is not normally reached.
        /// </summary>
        private bool IsPageRequestValid() {
            if(Request.QueryString["courseid"]!=null)
                return true;
            else {
                Response.Redirect("/404",true);
                return false;
            }
        }
        #endregion

        #region " check use logged  "
        /// <summary>
        /// Redirects to /login unless the session account has a positive User_Id.
        /// </summary>
        private bool IsPageRequestValidlogin()
        {
            if (LoggedAccount.User_Id>0)
                return true;
            else
            {
                Response.Redirect("/login", true);
                return false;
            }
        }
        #endregion
    } 
}
