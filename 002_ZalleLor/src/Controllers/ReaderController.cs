/*
 * Declares part of a partial MVC controller: a constant page size of six, its user, reader and
 * content repositories, and per-instance fields for an access model and page message text and
 * type.
 */
using System;
using System.Web.Mvc;
using ZalleLor.Utilities;
using ZalleLor.Models;
using ZalleLor.DAL;
using ZalleLor.Repository;

namespace ZalleLor.Controllers
{
    public partial class ReaderController : Controller
    {
        public const Int32 PageSize = 6;

        private IUsersRepository usersRepository;
        private IReaderRepository ReaderRepository;
        private IContentRepository ContentRepository;
        private StringCryptography stringCryptography;
        private AccessModel accessAccount = null;
        private string pagemessage = string.Empty;
        private string pagemessagetype = string.Empty;

        public ReaderController()
        {
            // Each repository gets its own new SQLDBContext, so the three do not share one
            // context.
            this.usersRepository = new UsersRepository(new SQLDBContext());
            this.ReaderRepository = new ReaderRepository(new SQLDBContext());
            this.ContentRepository = new ContentRepository(new SQLDBContext());
        }
    }
}
