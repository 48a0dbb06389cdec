/*
 * Holds an admin view of a user: the user's own identity, login and status fields, plus a separate
 * Selected_ group with an id, a random id, names and a contact id.
 */
using System;

namespace B2BPropLayer.Classes
{
    public class PLAdminUser
    {

        public int User_Id { get; set; }
        public string RandomId { get; set; }
        public string Email_Id { get; set; }
        public string hashedPassword { get; set; }
        public string First_Name { get; set; }
        public string Last_Name { get; set; }
        public string MyPhoto { get; set; }
        public Boolean IsActive { get; set; }
        public Boolean IsAnonymous { get; set; }
        public int RoleId { get; set; }
        /// <summary>
        /// The Selected_ members are set independently of the fields above, and nothing in this
        /// class ties the two groups together.
        /// </summary>
        public int Selected_UserId { get; set; }
        public string Selected_RandomId { get; set; }
        public string Selected_First_Name { get; set; }
        public string Selected_Last_Name { get; set; }
        public int Selected_Contact_Id { get; set; }
    }
}
