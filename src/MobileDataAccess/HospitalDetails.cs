/*
 * Reads every hospital row, one per hospital, for the apps to list by region.
 */
using System.Collections.Generic;

// The hospitals the insured may go to, by region.
namespace MobileDataAccess.HospitalDetails
{
    public class THospitalRegion
    {
        public long HospitalID { get; set; }
        public string RegionName { get; set; }
        public string HospitalName { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
    }

    public static class HospitalDetailsDataAccess
    {
        public static List<THospitalRegion> GetHospitalListCriteria(ref string msg)
        {
            // Sorted by region name, then hospital name; msg is handed to Query as it came.
            return MobileDbmlDataAccess.Query<THospitalRegion>("SELECT * FROM TBL_HOSPITAL ORDER BY RegionName, HospitalName", ref msg);
        }
    }
}
