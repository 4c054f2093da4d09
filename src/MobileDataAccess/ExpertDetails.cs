/*
 * Reads the expert list as one flat row per expert, each carrying its region's id and name.
 */
using System.Collections.Generic;

// The experts who assess claims, by region: the region and expert a claim names.
namespace MobileDataAccess.ExpertDetails
{
    public class TExpertRegion
    {
        public long RegionID { get; set; }
        public string RegionName { get; set; }
        public long ExpertRegionDetailsID { get; set; }
        public string ExpertName { get; set; }
        public string Phone { get; set; }
    }

    public static class ExpertDetailsDataAccess
    {
        public static List<TExpertRegion> GetExpertListCriteria(ref string msg)
        {
            // An inner join on RegionID, so a region without experts gives no row; sorted by
            // region, then expert name.
            return MobileDbmlDataAccess.Query<TExpertRegion>("SELECT * FROM TBL_EXPERTREGIONDETAILS JOIN TBL_EXPERTREGION USING (RegionID) ORDER BY RegionName, ExpertName", ref msg);
        }
    }
}
