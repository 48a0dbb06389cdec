/*
 * Lookups for countries, for states by country id, and for cities by state id.
 */
using System.Data;

namespace B2BDataLayer.Interfaces
{
    public interface IDLCommon
    {
        DataTable GetCountries();
        DataTable GetStates(int countryid);
        DataTable GetCities(int stateid);
    }
}
