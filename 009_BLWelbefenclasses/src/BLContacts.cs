/*
 * Passes a contact record to DLContacts for saving; there is no try/catch here, so any data-layer
 * exception reaches the caller.
 */
using ZennoRio.classes;
using DLWelbefen.classes;

namespace BLWelbefen.classes
{
    public class BLContacts
    {
        DLContacts objDLcontacts;

        public int SaveContacts(PLcontacts objPLcontacts)
        {
            objDLcontacts = new DLContacts();
            return objDLcontacts.SaveContacts(objPLcontacts);
        }
    }
}
