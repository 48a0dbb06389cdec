/*
 * Handles admin contact management through DLAdminContact: listing a user's contacts or one
 * contact, saving, deleting, and the state and city lookups for the contact form. Each call
 * creates a new data-layer object, clears it in finally and returns an empty DataSet or 0 on
 * failure.
 */
using System;
using System.Data;
using B2BDataLayer.Classes;
using B2BPropLayer.Classes;

namespace B2BBizLayer.Classes
{
    public class BLAdminContact
    {
        /// <summary>
        /// Null outside a method call; each method sets a fresh DLAdminContact.
        /// </summary>
        DLAdminContact dlAdminContact = null;
        public BLAdminContact()
        { }
        /// <summary>
        /// Lists by user id alone; an exception yields a DataSet with no tables.
        /// </summary>
        public DataSet GetContacts(int user_Id)
        {
            try
            {
                dlAdminContact = new DLAdminContact();
                return dlAdminContact.GetContacts(user_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dlAdminContact = null;
            }
        }

        /// <summary>
        /// Overload chosen when a contact id is also supplied; both ids are passed to the data
        /// layer.
        /// </summary>
        public DataSet GetContacts(int user_Id, int contact_Id)
        {
            try
            {
                dlAdminContact = new DLAdminContact();
                return dlAdminContact.GetContacts(user_Id, contact_Id);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dlAdminContact = null;
            }
        }

        public int SaveContact(PLAdminContact pladminContact)
        {
            try
            {
                dlAdminContact = new DLAdminContact();
                return dlAdminContact.SaveContact(pladminContact);
            }
            catch (Exception ex)
            {
                // The only method here that records the exception, writing its full text through
                // Trace before returning 0; the others discard it.
                System.Diagnostics.Trace.TraceError(ex.ToString());
                return 0;
            }
            finally
            {
                dlAdminContact = null;
            }
        }

        /// <summary>
        /// Deletes by contact id alone, with no user id; 0 on any exception.
        /// </summary>
        public int DeleteContact(int contactId)
        {
            try
            {
                dlAdminContact = new DLAdminContact();
                return dlAdminContact.DeleteContact(contactId);
            }
            catch (Exception)
            {
                return 0;
            }
            finally
            {
                dlAdminContact = null;
            }
        }

        /// <summary>
        /// Returns a DataSet here, unlike the DataTable from BLCommon.GetStates, so callers read
        /// Tables[0] and must handle the table-less fallback.
        /// </summary>
        public DataSet GetStates(int countryId)
        {
            try
            {
                dlAdminContact = new DLAdminContact();
                return dlAdminContact.GetStates(countryId);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dlAdminContact = null;
            }
        }

        /// <summary>
        /// City lookup by state id, with the same DataSet fallback.
        /// </summary>
        public DataSet GetCities(int stateId)
        {
            try
            {
                dlAdminContact = new DLAdminContact();
                return dlAdminContact.GetCities(stateId);
            }
            catch (Exception)
            {
                return new DataSet();
            }
            finally
            {
                dlAdminContact = null;
            }
        }
    }
}
