using System;
using System.Collections.Generic;
using MobileDataAccess.ContainerClass;

// The plans of TBL_PLANSH picked for a motor body type or for an expatriate.
namespace MobileDataAccess.PLansHDetails
{
    public static class PLansHDetailsDataAccess
    {
        // The plan's rows for the body type (MINAGEALLOWED holds the plan, as for travel).
        public static List<TPlansH> GetPlansHFromBodyType(int plan, string bodyTypeCode, ref string msg)
        {
            return MobileDbmlDataAccess.Query<TPlansH>("SELECT * FROM TBL_PLANSH WHERE MINAGEALLOWED=@plan AND BODYTYPECODE=@bodyTypeCode ORDER BY PLANSH_ID", ref msg, new { plan, bodyTypeCode });
        }

        // The expatriate plans (code XP) of the gender, for the age reached this year by one born in yearDob.
        public static List<TPlansH> GetXPLATPlansHUserCriteria(int genderId, int yearDob, ref string msg)
        {
            return MobileDbmlDataAccess.Query<TPlansH>("SELECT * FROM TBL_PLANSH WHERE POLICY_CODE='XP' AND GENDER_ID=@genderId AND @age BETWEEN FROMTRAVELAGE AND MAXAGEALLOWED ORDER BY PLANSH_ID", ref msg, new { genderId, age = DateTime.Now.Year - yearDob });
        }
    }
}
