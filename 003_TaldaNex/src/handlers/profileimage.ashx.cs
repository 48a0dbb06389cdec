/*
 * Accepts a profile picture upload from a logged-in user and stores it as the only file in that
 * user's own folder under /Upload, with the folder named by the account email. ProcessRequest
 * reads the account from session through the LoggedAccount property, checks the target folder with
 * IsInsideFolder and checks the extension against a fixed list. It then saves the file, records
 * its name through BLUsers and writes the updated account back to session. Failures are reported
 * as plain-text messages starting with "Error:", and a successful upload writes no body.
 */
using System;
using System.Web;
using BLWelbefen.classes;
using ZennoRio.classes;

namespace TaldaNex.handlers
{
    public class profileimage : IHttpHandler, System.Web.SessionState.IRequiresSessionState
    {
        #region Class Variables

        /// <summary>
        /// These fields hold state for one request; IsReusable returns false, so ASP.NET does not
        /// reuse an instance for later requests.
        /// </summary>
        userprofile objuserprofile = new userprofile();
        BLUsers objblusers = new BLUsers();


        #endregion

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            // An Expires value of -1 marks the response as already expired, so browsers do not
            // serve it from cache.
            context.Response.Expires = -1;

            try
            {

                // Only the first posted file is handled, and only when the session account has a
                // positive user id.
                if (context.Request.Files.Count > 0 && LoggedAccount.User_Id > 0)
                {
                    string EmailId = LoggedAccount.Email;
                    int UserId = LoggedAccount.User_Id;
                    HttpPostedFile file = context.Request.Files[0];
                    int FileSize = file.ContentLength;
                    string FileName = System.IO.Path.GetFileName(file.FileName);
                    string FileExtension = System.IO.Path.GetExtension(System.IO.Path.GetExtension(FileName));

                    string transferpath = "/Upload/" + EmailId + "/profileimages";
                    string uploadRoot = System.IO.Path.GetFullPath(HttpContext.Current.Server.MapPath("/Upload"));
                    string transferDirectory = System.IO.Path.GetFullPath(HttpContext.Current.Server.MapPath(transferpath));

                    // Folders that resolve outside /Upload, such as one built from an email
                    // containing "..", are rejected before anything is written.
                    if (!IsInsideFolder(uploadRoot, transferDirectory))
                    {
                        context.Response.Write("Error: Invalid upload location.");
                        return;
                    }

                    if (FileName != "")
                    {
                        string[] allowedExtensions = { ".jpg", ".jpeg", ".jpe", ".jfif", ".png", ".gif", ".bmp" };
                        if (Array.IndexOf(allowedExtensions, FileExtension.ToLowerInvariant()) < 0)
                        {
                            context.Response.Write("Error: Invalid file type.");
                            return;
                        }

                        if (System.IO.Directory.Exists(transferDirectory))
                        {
                            System.IO.DirectoryInfo Transfer_directory = new System.IO.DirectoryInfo(transferDirectory);
                            // Existing files are deleted first so the folder keeps just the new
                            // image.
                            foreach (System.IO.FileInfo file2 in Transfer_directory.GetFiles())
                                file2.Delete();

                            string fileLocation = System.IO.Path.Combine(transferDirectory, FileName);
                            file.SaveAs(fileLocation);
                        }
                        else
                        {
                            System.IO.Directory.CreateDirectory(transferDirectory);
                            string fileLocation = System.IO.Path.Combine(transferDirectory, FileName);
                            file.SaveAs(fileLocation);
                        }

                        // Only the bare file name is stored; the folder is rebuilt from the email.
                        objuserprofile.profilepicname = FileName;
                        objuserprofile.PUserId = UserId;
                        objblusers.updateProfilePicture(objuserprofile);

                        ZennoRio.classes.LoggedUserAccount loggedUser = LoggedAccount;
                        loggedUser.ProfileImage = objuserprofile.profilepicname;
                        // Assigning the property stores the account in session, so later requests
                        // see the new image name.
                        LoggedAccount = loggedUser;

                    }
                }
            }
            catch (Exception exc)
            {
                context.Response.Write("Error: " + exc.Message);
            }
        }

        private static bool IsInsideFolder(string baseFolder, string path)
        {
            string root = baseFolder.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            return path.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private ZennoRio.classes.LoggedUserAccount LoggedAccount
        {
            get
            {
                // With no session entry, a new empty account is returned instead of null.
                if (HttpContext.Current.Session["LoggedUserAccount"] != null)
                {
                    return (ZennoRio.classes.LoggedUserAccount)HttpContext.Current.Session["LoggedUserAccount"];
                }
                else
                    return new ZennoRio.classes.LoggedUserAccount();
            }
            set
            {
                HttpContext.Current.Session["LoggedUserAccount"] = value;
            }
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
