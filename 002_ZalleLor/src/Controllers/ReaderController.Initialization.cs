using System.Web;
using System.Web.Mvc;
using ZalleLor.Models;

namespace ZalleLor.Controllers
{
    public partial class ReaderController : Controller
    {
        /// <summary>
        /// Gives the dashboard's search form objects and lists their empty values.
        /// </summary>
        private void _ObjectInitialize(ref ReaderModel model)
        {
            if (model.form == null) model.form = new Users();
            if (model.catForm == null) model.catForm = new Categories();
            if (model.ReaderClasses == null) model.ReaderClasses = new System.Collections.Generic.List<Classes>();
            if (model.ReaderPublisher == null) model.ReaderPublisher = new System.Collections.Generic.List<Users>();
            if (model.ReaderContents == null) model.ReaderContents = new System.Collections.Generic.List<ReaderContentModel>();
        }

        /// <summary>
        /// Loads the reader's classes, publishers and contents (of the class id when one is given) for the dashboard.
        /// </summary>
        private void LoadDefaultData(ReaderModel model, string id)
        {
            int classId = 0;
            int.TryParse(id, out classId);
            string publisherName = string.Empty;
            string className = string.Empty;
            ReaderRepository.GetAllClass(accessAccount.CurrentUserId, ref model.ReaderClasses, ref model.ReaderPublisher, ref model.ReaderContents, ref publisherName, ref className, classId);
            _ObjectInitialize(ref model);
        }
    }
}
