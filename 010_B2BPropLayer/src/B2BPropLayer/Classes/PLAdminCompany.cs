/*
 * Represents one company for the admin side: its id, name, introduction, logo, business type, a
 * Companyminiwebname string and the owning user's id. Each value is kept in a private field behind
 * a property that only gets and sets it.
 */
namespace B2BPropLayer.Classes
{
    public class PLAdminCompany
    {

        private int _companyId;
        private string _companyName;
        private string _companyIntroduction;
        private string _companyLogo;
        private int _businessTypeId;
        private string _companyminiwebname;
        /// <summary>
        /// Links the company to a user by id only; no user object is held here, and 0 is the value
        /// when it is unset.
        /// </summary>
        private int _userId;

        public int CompanyId
        {
            get { return _companyId; }
            set { _companyId = value; }
        }

        public string CompanyName
        {
            get { return _companyName; }
            set { _companyName = value; }
        }

        public string CompanyIntroduction
        {
            get { return _companyIntroduction; }
            set { _companyIntroduction = value; }
        }

        public string CompanyLogo
        {
            get { return _companyLogo; }
            set { _companyLogo = value; }
        }

        public int BusinessTypeId
        {
            get { return _businessTypeId; }
            set { _businessTypeId = value; }
        }

        public string Companyminiwebname
        {
            get { return _companyminiwebname; }
            set { _companyminiwebname = value; }
        }

        public int UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

    }
}
