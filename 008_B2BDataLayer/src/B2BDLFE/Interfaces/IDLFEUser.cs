using System.Data;
using System.Web;
using B2BPLFE.Classes;

namespace B2BDLFE.Interfaces
{
    public interface IDLFEUser
    {
        DataTable UserRoles();

        /// <summary>
        /// Results come back as int codes, so their meaning is set by the implementation.
        /// </summary>
        int CheckEmailAvailability(PLFEUser _userPLObj);    //Check User Name Availability     
        int RegisterAccount(PLFEUser _userPLObj);           //Register Account
        /// <summary>
        /// Looks up verification by the emailed code alone.
        /// </summary>
        DataSet UpdateMailVerification(string _EmailVerificationCode);  //to update mail verification status 
        DataSet VerifyLogin(PLFEUser _userPLObj);           //Verify cutomer account

        int MemberCheckLogin(PLFEUser _userPLObj);          // check user account (with user name and password whether user name and password correct or not or user activation status) 
    }
}
