/*
 * A plain data holder for one front-end user: account, login and personal fields followed by
 * company and contact fields. All are auto-properties with no validation or behaviour, so unset
 * members keep their type defaults: null strings, zero ids and false flags.
 */
using System;

namespace B2BPLFE.Classes
{
    public class PLFEUser
    {

        public int User_Id { get; set; }
        public string RandomId { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Stores whatever string is assigned; nothing in this class hashes, checks or compares it.
        /// </summary>
        public string hashedPassword { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MyPhoto { get; set; }
        public string Gender { get; set; }
        /// <summary>
        /// DateTime is a value type, so an unset birth date is DateTime's default value rather than
        /// null, and that default cannot be told apart from a value that was really given.
        /// </summary>
        public DateTime DateOfBirth { get; set; }
        public string Email_VerificationCode { get; set; }
        public Boolean HasEmailVerified { get; set; }
        public Boolean HasProfile { get; set; }
        public string OUTPUT_MSG { get; set; }
        public Boolean IsActive { get; set; }
        public Boolean IsAnonymous { get; set; }
        public int RoleId { get; set; }

        // The company profile and its contact, saved by SaveCompanyProfile.
        public string CompanyName { get; set; }
        public string CompanyIntroduction { get; set; }
        public int BusinessTypeId { get; set; }
        public string CompanyLogo { get; set; }
        public int ContactTypeId { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string TelephoneNo { get; set; }
        public string MobileNo { get; set; }
        public string FaxNo { get; set; }
        public string Website { get; set; }
        public string ZipCode { get; set; }
        public int CityId { get; set; }
        public int StateId { get; set; }
        public int CountryId { get; set; }
    }
}
