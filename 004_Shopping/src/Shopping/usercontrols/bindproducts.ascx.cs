/*
 * Declares a user control whose Page_Load does nothing.
 */
using System;

namespace Shopping.usercontrols
{
    public class bindproducts : System.Web.UI.UserControl
    {
        #region Event Controls

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
