/*
 * Reads and writes user accounts, the parent/child links between users (RefUsers, each carrying a
 * RoleId) and the per-publisher rights grants (RefUsersPermission joined to Rights) through one
 * injected Entity Framework context. Lookups project or return Users rows by email, password or
 * id. The insert methods check email uniqueness by counting existing rows before adding. Some
 * methods call SaveChanges themselves, while InsertUser(Users), UpdateUser(Users) and
 * SaveUserRights only stage changes and rely on a later call to Save on the same instance.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Compilation;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.SqlClient;
using System.Collections.Generic;
using ZalleLor.Models;
using System.Dynamic;

namespace ZalleLor.DAL
{
    public partial class UsersRepository : Repository.IUsersRepository
    {
        /// <summary>
        /// Every method shares this context, so anything staged by one method stays pending until
        /// some SaveChanges runs, either inside a later method here or through Save.
        /// </summary>
        public SQLDBContext sqldbcontext;
        public UsersRepository(SQLDBContext _sqldbcontext)
        {
            this.sqldbcontext = _sqldbcontext;
        }

        /// <summary>
        /// Projects the first user with this email; RoleId comes from a correlated subquery on the
        /// first RefUsers row where the user is the child, so it is the type's default when no link
        /// exists. ParentUserId is always 0, and the result is null when no email matches.
        /// </summary>
        public ZalleLor.Models.UserListModel GetUser(string email)
        {
            var users = (from c in sqldbcontext.Users
                         where c.Email.Equals(email)
                         select new UserListModel()
                         {
                             UserId = c.UserId,
                             CompanyLogo = c.CompanyLogo,
                             CompanyName = c.CompanyName,
                             Email = c.Email,
                             FirstName = c.FirstName,
                             LastName = c.LastName,
                             ParentUserId = 0,
                             RoleId = sqldbcontext.RefUsers.Where(r => r.ChildUserId == c.UserId).Select(r => r.RoleId).FirstOrDefault(),
                         }).FirstOrDefault();

            return users;
        }


        /// <summary>
        /// Same projection as GetUser(string), with the added condition that Password equals the
        /// stored column; null means either the email is unknown or the password differs, and
        /// callers cannot tell which.
        /// </summary>
        public UserListModel GetUserDetail(string email, string password)
        {
            var users = (from c in sqldbcontext.Users
                         where c.Email.Equals(email) && c.Password.Equals(password)
                         select new UserListModel()
                         {
                             UserId = c.UserId,
                             CompanyLogo = c.CompanyLogo,
                             CompanyName = c.CompanyName,
                             Email = c.Email,
                             FirstName = c.FirstName,
                             LastName = c.LastName,
                             ParentUserId = 0,
                             RoleId = sqldbcontext.RefUsers.Where(r => r.ChildUserId == c.UserId).Select(r => r.RoleId).FirstOrDefault(),
                         }).FirstOrDefault();

            return users;
        }

        /// <summary>
        /// SingleOrDefault throws InvalidOperationException if more than one row matches email and
        /// password, whereas GetUserDetail takes the first; the returned entity is tracked by the
        /// context.
        /// </summary>
        public ZalleLor.Models.Users GetUser(string email, string Password)
        {
            var UserModel = this.sqldbcontext.Users.Where(c => c.Email.Equals(email) && c.Password.Equals(Password)).SingleOrDefault();
            return UserModel;
        }

        /// <summary>
        /// Also SingleOrDefault, so it throws if two users share an email; the insert methods count
        /// by email before adding to keep emails unique.
        /// </summary>
        public ZalleLor.Models.Users GetUserbyEmail(string email)
        {
            var UserModel = this.sqldbcontext.Users.Where(c => c.Email.Equals(email)).SingleOrDefault();
            return UserModel;
        }

        /// <summary>
        /// DbSet.Find checks entities already tracked by the context before querying, so it can
        /// return a user added but not yet saved.
        /// </summary>
        public ZalleLor.Models.Users GetUserByID(int id)
        {
            var UserModel = this.sqldbcontext.Users.Find(id);
            return UserModel;
        }

        /// <summary>
        /// Returns a deferred query of users linked as children of publisherUserId with exactly
        /// roleId; it runs only when enumerated, so the context must still be alive then, and a
        /// user with two such links appears twice.
        /// </summary>
        public IEnumerable<ZalleLor.Models.Users> GetUser(int publisherUserId, int roleId)
        {
            var users = from c in this.sqldbcontext.Users
                        join r in this.sqldbcontext.RefUsers on c.UserId equals r.ChildUserId
                        where r.ParentUserId == publisherUserId && r.RoleId == roleId
                         select c;

            return users;
        }

        public bool SearchEmail(ZalleLor.Models.UserModel model)
        {
            int result = this.sqldbcontext.Users.Where(u => u.Email == model.User.Email).Count();
            if (result > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Links an already registered user: only when exactly one user has the email does it copy
        /// that UserId into RefUser.ChildUserId, stamp CreatedDate with local time and save; zero
        /// or duplicate matches return false with nothing added. The save also writes any other
        /// changes pending on the context.
        /// </summary>
        public bool InsertRefUser(ZalleLor.Models.UserModel model)
        {
            int result = this.sqldbcontext.Users.Where(u => u.Email == model.User.Email).Count();
            if (result == 1)
            {
                Users usersModel = this.sqldbcontext.Users.Where(a => a.Email == model.User.Email).FirstOrDefault();
                model.RefUser.ChildUserId = usersModel.UserId;
                model.RefUser.CreatedDate = System.DateTime.Now;
                this.sqldbcontext.RefUsers.Add(model.RefUser);
                this.sqldbcontext.SaveChanges();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Deferred query; it executes when the caller enumerates it.
        /// </summary>
        public IEnumerable<ZalleLor.Models.Roles> GetUserRoles(string roleGroup)
        {
            return this.sqldbcontext.Roles.Where(r => r.RoleGroup == roleGroup);
        }

        public IEnumerable<ZalleLor.Models.Users> GetUsers()
        {
            return this.sqldbcontext.Users.ToList();
        }

        /// <summary>
        /// Only stages the Add, so nothing is written until Save. The count queries saved rows
        /// only, so a user added earlier on this context but not yet saved is not seen by the
        /// check.
        /// </summary>
        public bool InsertUser(ZalleLor.Models.Users model)
        {
            var users= from user in this.sqldbcontext.Users
                       where user.Email == model.Email
                       select user;
            int result = users.Count();
            if (result == 0)
            {
                this.sqldbcontext.Users.Add(model);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The first SaveChanges writes the user so the database assigns its UserId; the row is
        /// then read back by email to fill RefUser.ChildUserId before the link is added and saved.
        /// The two saves are separate calls, so the user row is already stored if the second one
        /// throws.
        /// </summary>
        public bool InsertUser(ZalleLor.Models.UserModel model)
        {
            int result = this.sqldbcontext.Users.Where(u => u.Email == model.User.Email).Count();
            if (result == 0)
            {
                this.sqldbcontext.Users.Add(model.User);
                this.sqldbcontext.SaveChanges();

                Users usersModel = this.sqldbcontext.Users.Where(a => a.Email == model.User.Email).FirstOrDefault();
                model.RefUser.ChildUserId = usersModel.UserId;
                model.RefUser.CreatedDate = System.DateTime.Now;
                this.sqldbcontext.RefUsers.Add(model.RefUser);
                this.sqldbcontext.SaveChanges();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same uniqueness check as InsertUser(UserModel) but adds only the Users row, with no
        /// RefUsers link, and saves immediately.
        /// </summary>
        public bool RegistrationUserInsert(ZalleLor.Models.UserModel model)
        {
            int result = this.sqldbcontext.Users.Where(u => u.Email == model.User.Email).Count();
            if (result == 0)
            {
                this.sqldbcontext.Users.Add(model.User);
                this.sqldbcontext.SaveChanges();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Role 3 is handled apart: with roleId 3 the link must have exactly that role and
        /// permissions are left alone; with any other roleId the link may have any role except 3
        /// (roleId 5 matches a link whose role is 2), and the child's RefUsersPermission rows under
        /// accessAccountId are also queued for removal. SingleOrDefault throws if two links match.
        /// </summary>
        public bool DeleteUser(int selectedUserId, int accessAccountId, int roleId)
        {
            UserModel userModel = new UserModel();
            RefUsers refUser = new RefUsers();
            List<RefUsersPermission> refUsersPermission = new List<RefUsersPermission>();

            if (roleId == 3)
            {
                refUser = this.sqldbcontext.RefUsers.Where(r => r.ChildUserId == selectedUserId && r.ParentUserId == accessAccountId && r.RoleId == roleId).SingleOrDefault();
            }
            else
            {
                refUser = this.sqldbcontext.RefUsers.Where(r => r.ChildUserId == selectedUserId && r.ParentUserId == accessAccountId && r.RoleId != 3).SingleOrDefault();
                refUsersPermission = sqldbcontext.RefUsersPermission.Where(refPermission => refPermission.PublisherUserId == accessAccountId && refPermission.UserId == selectedUserId).ToList();
            }
            // These removals are only staged; they are written with the link removal at the save
            // below. If no link was found, the method returns false and the staged removals stay
            // pending until the next SaveChanges on this context.
            if (refUsersPermission != null && refUsersPermission.Count > 0)
            {
                foreach (RefUsersPermission item in refUsersPermission)
                {
                    sqldbcontext.RefUsersPermission.Remove(item);
                }
            }

            if (refUser != null)
            {
                this.sqldbcontext.RefUsers.Remove(refUser);
                this.sqldbcontext.SaveChanges();

                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies names, password and modifier onto the tracked row and marks it Modified without
        /// saving, so the caller must call Save; the result is true whether or not a user with that
        /// id was found.
        /// </summary>
        public bool UpdateUser(ZalleLor.Models.Users userModel)
        {

            var user = this.sqldbcontext.Users.Where(x => x.UserId == userModel.UserId).FirstOrDefault();
            if (user != null)
            {
                user.FirstName = userModel.FirstName;
                user.LastName = userModel.LastName;
                user.Password = userModel.Password;
                user.ModifiedDate = System.DateTime.Now;
                user.ModifiedUserId = userModel.ModifiedUserId;

                sqldbcontext.Entry(user).State = System.Data.Entity.EntityState.Modified;
            }

            return true;
        }

        /// <summary>
        /// Attaching the passed object as Modified makes EF write every column from it, including
        /// ones the caller left at default values; the change is saved at once.
        /// </summary>
        public bool UpdateUser(RefUsers refuser)
        {
            sqldbcontext.Entry(refuser).State = System.Data.Entity.EntityState.Modified;
            sqldbcontext.SaveChanges();
            return true;
        }

        /// <summary>
        /// Saves the user's edited fields first, then marks the passed RefUser as Modified with
        /// CreatedDate reset to the current time and saves again, so each update overwrites the
        /// link's creation stamp and every other column from model.RefUser.
        /// </summary>
        public bool UpdateUser(ZalleLor.Models.UserModel model)
        {
            var user = this.sqldbcontext.Users.Where(x => x.UserId == model.User.UserId).FirstOrDefault();
            if (user != null)
            {
                user.FirstName = model.User.FirstName;
                user.LastName = model.User.LastName;
                user.Password = model.User.Password;
                user.ModifiedDate = System.DateTime.Now;
                user.ModifiedUserId = model.User.ModifiedUserId;
            }
            sqldbcontext.Entry(user).State = System.Data.Entity.EntityState.Modified;
            this.sqldbcontext.SaveChanges();

            model.RefUser.CreatedDate = System.DateTime.Now;
            this.sqldbcontext.Entry(model.RefUser).State = System.Data.Entity.EntityState.Modified;
            this.sqldbcontext.SaveChanges();
            return true;
        }

        /// <summary>
        /// First link with parent pid and child cid regardless of role; null when none exists.
        /// </summary>
        public ZalleLor.Models.RefUsers GetUserRow(int pid, int cid)
        {
            var refuser = sqldbcontext.RefUsers
                .Where(refusrs => refusrs.ParentUserId == pid && refusrs.ChildUserId == cid)
                .FirstOrDefault();
            return refuser;
        }

        public IEnumerable<ZalleLor.Models.Rights> GetRights()
        {
            return this.sqldbcontext.Rights.ToList();
        }

        /// <summary>
        /// One entry per granted right of currentUserId under publisherUserId, carrying the right's
        /// module and page names; a right granted twice yields two entries.
        /// </summary>
        public List<PageRightDataModel> GetPageRights(int currentUserId, int publisherUserId)
        {
            List<PageRightDataModel> modelList = new List<PageRightDataModel>();
            modelList = sqldbcontext.RefUsersPermission
                .Join(sqldbcontext.Rights, userrights => userrights.RightId, rights => rights.RightId, (userrights, rights) => new { userrights, rights })
                .Where(p => p.userrights.UserId == currentUserId && p.userrights.PublisherUserId == publisherUserId)
                .Select(d => new PageRightDataModel()
                {
                    ModuleName = d.rights.ModuleName,
                    PageName = d.rights.PageName
                })
                .ToList();
            return modelList;
        }

        /// <summary>
        /// Each group is keyed by ModuleName, so whichever member is picked supplies that same
        /// name, and the result holds one entry per distinct module.
        /// </summary>
        public IEnumerable<PageRightDataModel> GetModules()
        {
            // Grouped in memory: the MySQL provider cannot translate this grouping for MariaDB.
            List<PageRightDataModel> list = sqldbcontext.Rights.ToList()
                .GroupBy(right => right.ModuleName)
                .Select(g => new PageRightDataModel()
                {
                    ModuleName = g.OrderByDescending(x => x.ModuleName).FirstOrDefault().ModuleName
                })
                .ToList();
            return list;
        }

        /// <summary>
        /// No PublisherUserId filter, so rights granted to the user under several publishers are
        /// all returned, once per grant.
        /// </summary>
        public IEnumerable<ZalleLor.Models.Rights> GetUserRights(int userId)
        {
            return this.sqldbcontext.Rights.Join(this.sqldbcontext.RefUsersPermission, right => right.RightId, userright => userright.RightId, (right, userright) => new { right, userright })
                .Where(h => h.userright.UserId == userId).Select(h => h.right).ToList();
        }

        /// <summary>
        /// Roles whose RoleGroup is the literal "Users"; deferred until enumerated.
        /// </summary>
        public IEnumerable<ZalleLor.Models.Roles> GetSignUpRoles()
        {
            var roles = this.sqldbcontext.Roles.Where(r => r.RoleGroup == "Users");
            return roles;
        }

        /// <summary>
        /// True means no user has this email yet, so it is free to register.
        /// </summary>
        public bool IsValidUser( string emailId, int publisherId )
        {
            var count = this.sqldbcontext.Users.Where(r => r.Email == emailId ).Count();
            return count == 0;
        }

        /// <summary>
        /// Replaces the whole grant set: stages removal of every existing permission row for this
        /// user and publisher, then stages one new row per id in rightid. Nothing is saved here; an
        /// empty list leaves the user with no rights after Save, and repeated ids create repeated
        /// rows.
        /// </summary>
        public bool SaveUserRights(int selectedUserId, int publisherUserId, List<int> rightid)
        {
            var refUsersPermission = this.sqldbcontext.RefUsersPermission.Where(x => x.UserId == selectedUserId && x.PublisherUserId == publisherUserId);
            if (refUsersPermission != null)
            {
                foreach (var userRightsRecord in refUsersPermission)
                {
                    this.sqldbcontext.RefUsersPermission.Remove(userRightsRecord);
                }

                RefUsersPermission perRecord = null;
                foreach (var record in rightid)
                {
                    perRecord = new RefUsersPermission();
                    perRecord.UserId = selectedUserId;
                    perRecord.RightId = record;
                    perRecord.PublisherUserId = publisherUserId;
                    this.sqldbcontext.RefUsersPermission.Add(perRecord);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes every change pending on the shared context, including those staged by the
        /// non-saving methods above.
        /// </summary>
        public void Save()
        {
            this.sqldbcontext.SaveChanges();
        }

        /// <summary>
        /// SingleOrDefault on the key returns null for an unknown id.
        /// </summary>
        public ZalleLor.Models.Users GetMyProfileInfo(int userId)
        {
            return this.sqldbcontext.Users.Where(model => model.UserId == userId).SingleOrDefault();
        }
        /// <summary>
        /// Attaching as Modified overwrites every column, password included, with the values in
        /// userInfo; the result is true only if at least one row was written.
        /// </summary>
        public bool MyProfileUpdate(ZalleLor.Models.Users userInfo)
        {
            this.sqldbcontext.Entry(userInfo).State = System.Data.Entity.EntityState.Modified;
            if (this.sqldbcontext.SaveChanges() > 0) return true;
            else return false;
        }

        /// <summary>
        /// Null when the id is unknown or the stored password differs from currentPassword.
        /// </summary>
        public ZalleLor.Models.Users GetAccountByPassword(int userId, string currentPassword)
        {
            return sqldbcontext.Users.Where(model => model.UserId == userId && model.Password == currentPassword)
                .SingleOrDefault();
        }

        /// <summary>
        /// The password changes only when the old password matches the stored one; otherwise
        /// nothing is modified and the result is false.
        /// </summary>
        public bool ChangePassword(ZalleLor.Models.ChangePasswordModel model)
        {
            var user = this.sqldbcontext.Users.Where(x => x.UserId == model.CurrentUserId && x.Password == model.OldPassword).SingleOrDefault();
            if (user != null)
            {
                user.Password = model.NewPassword;
                this.sqldbcontext.Entry(user).State = System.Data.Entity.EntityState.Modified;
                this.sqldbcontext.SaveChanges();

                return true;
            }
            return false;
        }

        /// <summary>
        /// Convert.ToDateTime parses with the current culture and throws FormatException on
        /// unreadable text; when either string is empty both bounds keep DateTime.MinValue.
        /// </summary>
        public IEnumerable<ZalleLor.Models.NewStudent> GetNewStudent(int logged_userId, string FromDate, string ToDate)
        {
            DateTime FromDt = new DateTime();
            DateTime ToDt = new DateTime();
            if (!string.IsNullOrEmpty(FromDate) && !string.IsNullOrEmpty(ToDate))
            {
                FromDt = System.Convert.ToDateTime(FromDate);
                ToDt = System.Convert.ToDateTime(ToDate);
            }
            // Adding a day lets the upper comparison against ToDt.Date include rows created at any
            // time on the ToDate day itself, since CreatedDate carries a time of day.
            ToDt = ToDt.AddDays(1);

            // Only role 3 children of the logged-in user are listed; the date range applies only
            // when FromDate is non-empty.
            var aa = from RefUsr in sqldbcontext.RefUsers.Where(RefUsr => RefUsr.ParentUserId == logged_userId && RefUsr.RoleId == 3)
                     join User in sqldbcontext.Users on RefUsr.ChildUserId equals User.UserId
                     orderby RefUsr.CreatedDate descending
                     where
                     (string.IsNullOrEmpty(FromDate)) ? (true) : ((RefUsr.CreatedDate >= FromDt.Date && RefUsr.CreatedDate <= ToDt.Date))
                     select new NewStudent
                     {
                         StudentName = User.FirstName + " " + User.LastName,
                         Email = User.Email
                     };

            // The full matching list is loaded and then the first ten are taken in memory, newest
            // first because of the descending order on CreatedDate.
            var result = aa.ToList().Take(10);
            return result;
        }

        /// <summary>
        /// Builds the access model from the three ids; publisher and current user details are
        /// filled only when those users exist, otherwise the fields keep their defaults, and
        /// DisplayName is set to the current user's email.
        /// </summary>
        public ZalleLor.Models.AccessModel GetRoleAccessDetails(int publisherId, int currentUserId, int roleId)
        {
            AccessModel accessModel = new AccessModel();
            accessModel.CurrentUserId = currentUserId;
            accessModel.PublisherUserId = publisherId;
            accessModel.RoleId = roleId;

            ZalleLor.Models.Users publisherUser = sqldbcontext.Users.Where(x => x.UserId == accessModel.PublisherUserId).FirstOrDefault();
            if (publisherUser != null)
            {
                accessModel.PublisherCompanyLogo = publisherUser.CompanyLogo;
                accessModel.PublisherUser_FirstName = publisherUser.FirstName;
                accessModel.PublisherUser_LastName = publisherUser.LastName;
            }

            ZalleLor.Models.Users currentUser = sqldbcontext.Users.Where(x => x.UserId == accessModel.CurrentUserId).FirstOrDefault();
            if (currentUser != null)
            {
                accessModel.DisplayName = currentUser.Email;
                accessModel.CurrentUser_FirstName = currentUser.FirstName;
                accessModel.CurrentUser_LastName = currentUser.LastName;
            }
            return accessModel;
        }
    }
}
