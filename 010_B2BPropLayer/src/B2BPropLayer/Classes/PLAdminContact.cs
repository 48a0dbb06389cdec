/*
 * A contact record tied to a user by User_Id. It holds address lines, city, state and country ids,
 * a zip code, a contact type id, and phone, fax and website strings.
 */
namespace B2BPropLayer.Classes
{
    public class PLAdminContact
    {

        public int Contact_Id { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public int City_Id { get; set; }
        public int State_Id { get; set; }
        public int Country_Id { get; set; }
        public string ZipCode { get; set; }
        public int ContactType_Id { get; set; }
        public string TelephoneNo { get; set; }
        public string MobileNo { get; set; }
        public string FaxNo { get; set; }
        public string WebSite { get; set; }
        public int User_Id { get; set; }

    }
}
