/*
 * Fills the profile sidebar of the payments settings page for the logged-in user: profile links,
 * location, photo and social network links. Page_Load first checks the session user and sends
 * anonymous visitors to the login page. On the first request it then stores the user id in
 * hdnuserid and calls BindProfileInfo, which reads one profile row from viewprofile. Profile URLs
 * are built from slugged names through RebuildUrl.
 */
using BLWelbefen.classes;
using ZennoRio.classes;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;

namespace TaldaNex.settings
{
    public partial class payment : System.Web.UI.Page
    {
        userprofile objuserprofile = new userprofile();
        BLUsers objblusers = new BLUsers();
        protected void Page_Load(object sender, EventArgs e)
        {
            this.Page.Title = "Pagos - Welbefen";

            if (IsPageValidRequest())
            {
                if (!IsPostBack)
                {
                    hdnuserid.Value = LoggedAccount.User_Id.ToString();
                    BindProfileInfo();
                }
            }
        }

        public void BindProfileInfo()
        {
            // Each name is slugged separately and the two are joined by a hyphen, e.g. "Ana María"
            // and "López" with id 42 give /perfil/ana-maría-lópez/42.
            aViewProfile.HRef = "/perfil/" + RebuildUrl(LoggedAccount.FirstName, 100) + "-" + RebuildUrl(LoggedAccount.LastName, 100) + "/" + LoggedAccount.User_Id;
            imglocate.HRef = "/perfil/" + RebuildUrl(LoggedAccount.FirstName, 100) + "-" + RebuildUrl(LoggedAccount.LastName, 100) + "/" + LoggedAccount.User_Id;
            DataSet dsprofiledet = objblusers.viewprofile(LoggedAccount.User_Id);
            // With no profile row only the default photo is set, and the location and social links
            // keep their markup state.
            if (dsprofiledet.Tables[0].Rows.Count > 0)
            {
                // Location shows City-Country when both exist, just the country when the city is
                // empty, and nothing when only the city is set.
                if (dsprofiledet.Tables[0].Rows[0]["City"].ToString() != "" && dsprofiledet.Tables[0].Rows[0]["Country"].ToString() != "")
                {
                    lbllocation.Text = dsprofiledet.Tables[0].Rows[0]["City"].ToString() + "-" + dsprofiledet.Tables[0].Rows[0]["Country"].ToString();
                }
                else
                {
                    if (dsprofiledet.Tables[0].Rows[0]["City"].ToString() == "")
                    {
                        if (dsprofiledet.Tables[0].Rows[0]["Country"].ToString() != "")
                        {
                            lbllocation.Text = dsprofiledet.Tables[0].Rows[0]["Country"].ToString();
                        }
                    }
                }
                // The photo is used when a file name is stored and the user's profileimages folder
                // exists; the file itself is not checked, and in every other case the default
                // image is shown.
                if (dsprofiledet.Tables[0].Rows[0]["ProfilePhoto"].ToString() != "")
                {
                    if (System.IO.Directory.Exists(Server.MapPath("/Upload/" + LoggedAccount.Email + "/profileimages")))
                    {
                        imguser.ImageUrl = "~/Upload/" + LoggedAccount.Email + "/profileimages/" + dsprofiledet.Tables[0].Rows[0]["ProfilePhoto"].ToString();
                    }
                    else
                    {
                        imguser.ImageUrl = "/img/profileimage.jpg";
                    }
                }
                else
                {
                    imguser.ImageUrl = "/img/profileimage.jpg";
                }
                if (dsprofiledet.Tables[0].Rows[0]["FaceBookAccount"].ToString() != "")
                {
                    // Stored account values get a scheme prefix (https here, http for LinkedIn);
                    // an empty value leaves the link without an href and sets the cursor to auto.
                    facebook.HRef = "https://" + dsprofiledet.Tables[0].Rows[0]["FaceBookAccount"].ToString();
                }
                else
                {
                    facebook.Style["cursor"] = "auto";
                }
                if (dsprofiledet.Tables[0].Rows[0]["TwitterAccount"].ToString() != "")
                {
                    Twitter.HRef = "https://" + dsprofiledet.Tables[0].Rows[0]["TwitterAccount"].ToString();
                }
                else
                {
                    Twitter.Style["cursor"] = "auto";
                }

                if (dsprofiledet.Tables[0].Rows[0]["LinkedInAccount"].ToString() != "")
                {
                    linkedin.HRef = "http://" + dsprofiledet.Tables[0].Rows[0]["LinkedInAccount"].ToString();
                }
                else
                {
                    linkedin.Style["cursor"] = "auto";
                }

            }
            else
            {
                // A relative path resolved against the page URL, unlike the root-based default
                // used above.
                imguser.ImageUrl = "../img/profileimage.jpg";
            }
        }

        /// <summary>
        /// To check the page is valid request or not
        /// </summary>
        private bool IsPageValidRequest()
        {
            // LoggedAccount never returns null, so an empty session just fails this check and is
            // redirected to /login, which ends the request.
            if (LoggedAccount.User_Id > 0)
            {
                return true;
            }
            {
                Response.Redirect("/login", true);
                return false;
            }
        }

        /// <summary>
        /// To get and set session values
        /// </summary>
        private LoggedUserAccount LoggedAccount
        {
            get
            {
                // Falls back to a new object that is not put into the session, so callers can read
                // its fields without null checks.
                if (Session["LoggedUserAccount"] != null)
                {
                    return (LoggedUserAccount)Session["LoggedUserAccount"];
                }
                return new LoggedUserAccount();
            }
            set
            {
                Session["LoggedUserAccount"] = value;
            }
        }

        public string RebuildUrl(string title, int maxLength)
        {
            // Lowercase word runs are joined by hyphens, stopping at the first word that would
            // pass maxLength; e.g. "Ana María" with maxLength 100 gives "ana-maría".
            var match = System.Text.RegularExpressions.Regex.Match(title.ToLower(), @"[\w]+");
            var result = new StringBuilder("");
            for (var stop = false; match.Success && !stop; match = match.NextMatch())
            {
                if (result.Length + match.Value.Length <= maxLength)
                {
                    result.Append(match.Value + "-");
                }
                else
                {
                    stop = true;
                    // A single word longer than maxLength is cut rather than dropped, so a name
                    // with at least one word character never yields an empty slug.
                    if (result.Length == 0) result.Append(match.Value.Substring(0, maxLength));
                }
            }
            if (result.Length > 0 && result[result.Length - 1] == '-')
                result.Remove(result.Length - 1, 1);
            return result.ToString();
        }
    }
}
