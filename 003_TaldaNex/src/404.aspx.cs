using System;using System.Text.RegularExpressions;
namespace TaldaNex
{public class _404:System.Web.UI.Page{protected void Page_Load(object sender,EventArgs e) {} } }
