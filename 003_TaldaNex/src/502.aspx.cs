/*
 * Serves a page whose Page_Load does nothing, so only its markup renders.
 */
using System;
using System.Web;

namespace TaldaNex
{
    public class _502 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
