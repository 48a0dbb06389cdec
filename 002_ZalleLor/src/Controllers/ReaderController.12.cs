using System.Web;
using System.Web.Mvc;
using ZalleLor.Models;

namespace ZalleLor.Controllers
{
    public partial class ReaderController : Controller
    {
    }
}
