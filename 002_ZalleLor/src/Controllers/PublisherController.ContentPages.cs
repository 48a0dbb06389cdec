using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.Mvc;
using ZalleLor.Models;

namespace ZalleLor.Controllers
{
    public partial class PublisherController : Controller
    {
        /// <summary>
        /// Splits the editor's HTML into pages after each page break (a div with page-break-after), which stays at the
        /// end of its page so that the pages joined again give the editor's HTML; empty pages are dropped.
        /// </summary>
        private List<string> LoadContentPages(ContentModel model)
        {
            string html = model.PageDesc ?? string.Empty;
            string[] pages = Regex.Split(html, @"(?<=<div[^>]*page-break-after[^>]*>.*?</div>)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return pages.Where(p => !string.IsNullOrWhiteSpace(Regex.Replace(p, @"<div[^>]*page-break-after[^>]*>.*?</div>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline))).ToList();
        }
    }
}
