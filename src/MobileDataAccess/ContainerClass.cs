using System;
using System.Collections.Generic;
using MobileDataAccess.OfferFire;
using MobileDataAccess.OfferPA;

// What the operations take and answer: the apps' JSON shapes.
namespace MobileDataAccess.ContainerClass
{
    public class ContainerClass<T>
    {
        public List<T> My_Result { get; set; }
        public string ExceptionMsg { get; set; }
    }

    public class ContainerClassObj<T>
    {
        public T My_Result { get; set; }
        public string ExceptionMsg { get; set; }
    }

    public class Params_IsAuthenticated
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    // A user as the forgotten-password screen lists it; PASSWORD carries the new one to Update_ResetPassword.
    public class Params_Get_ForgetPasswordInfo
    {
        public long USER_ID { get; set; }
        public string USERNAME { get; set; }
        public string EMAIL { get; set; }
        public string PASSWORD { get; set; }
    }

    public class ForgetPassword_Startup_Data
    {
        public List<Params_Get_ForgetPasswordInfo> My_ForgetPassword_Users { get; set; }
    }

    public class RegisterBriretix_Startup_Data
    {
        public List<TBL_COUNTRy> My_Registration_Country { get; set; }
    }

    public class Marine_Startup_Data
    {
        public List<TBL_COVER> My_Covers { get; set; }
        public List<TBL_COUNTRy> My_Dest_Country { get; set; }
        public List<TBL_COUNTRy> My_Org_Country { get; set; }
        public List<TBL_COVERS_USERS_MINPREMIUM> My_COVERS_USERS_MINPREMIUM { get; set; }
        public List<TBL_GOODSTYPE> My_GoodsType { get; set; }
        public List<TBL_REGION> My_Regions { get; set; }
    }

    public class Params_Get_CoverRate_By_Cover_ID
    {
        public long? SOURCE_REGIONS_ID { get; set; }
        public long? DEST_REGIONS_ID { get; set; }
        public long? GOODSTYPE_ID { get; set; }
        public long? COVERS_ID { get; set; }
        public long? USER_ID { get; set; }
    }

    // The same criteria with the route turned round.
    public class Params_Get_CoverRate_By_Cover_ID_Aux : Params_Get_CoverRate_By_Cover_ID
    {
    }

    public class MarineOffer : TBL_OFFER
    {
        public TBL_INSURED My_INSURED { get; set; }
        public OFFERS_MARINE My_OFFERS_MARINE { get; set; }
    }

    public class OFFERS_MARINE : TBL_OFFERS_MARINE
    {
        public decimal? DEDUCTIBLE_RATE { get; set; }
    }

    public class Get_FireOffer_Startup_Data
    {
        public List<TBL_OFFER_WCCLASSESRATE> My_WCClASSESRATE { get; set; }
        public List<TBL_OFFER_ARCHITECTDEBRI> My_ARCHITECTDEBRIS { get; set; }
        public List<TBL_OFFER_WCCLASSESSUMINSURED> My_WCClASSESSUMINSURED { get; set; }
        public List<TBL_OFFER_ELEVATORPREM> My_ELEVATORPREM { get; set; }
        public List<TBL_OFFER_PARKINGPREM> My_PARKINGPREM { get; set; }
        public List<TBL_OFFER_INSURANCECLASS> My_INSURANCECLASSES { get; set; }
        public List<TBL_FIRE_BUILDING_TYPE> My_FIRE_BUILDING_TYPE { get; set; }
        public List<TBL_FIRECOVERS_SUB_CATEGORy> My_FIRECOVERS_SUB_CATEGORIES { get; set; }
        public List<TBL_OFFER_WORKMENMINPREM> My_WORKMENMINPREM { get; set; }
    }

    // Asks with OFFER_INSURANCECLASSES_ID; answers the class's clauses, conditions, covers and premium lines.
    public class Get_FireOffer_Data_By_ClassID
    {
        public long? OFFER_INSURANCECLASSES_ID { get; set; }
        public List<TBL_OFFER_FIRECLAUSE> My_FIRECLAUSES { get; set; }
        public List<TBL_OFFER_INSCLASSESCOND> My_INSCLASSESCOND { get; set; }
        public List<TBL_OFFER_LM7COVER> My_FireCovers { get; set; }
        public List<TBL_OFFER_LM7PREMIUMDESC> My_TLM7PremiumDesc { get; set; }
    }

    public class TLM7OfferData : TBL_OFFER_LM7OFFERDATA
    {
        public List<TLM7COVERDATA> LM7Covers { get; set; }
        public List<TLM7COVERDATA> TPLCovers { get; set; }
        public List<TLM7COVERDATA> WCCovers { get; set; }
        public List<TLM7ClausesData> Clauses { get; set; }
        public List<TLM7PremiumData> LM7Premium { get; set; }
        public List<MyFIRECOVERS_SUB_CATEGORIES_DATA> MyFIRECOVERS_SUB_CATEGORIES_DATA { get; set; }
    }

    public class TLM7COVERDATA : TBL_OFFER_LM7COVERDATA
    {
    }

    public class TLM7ClausesData : TBL_OFFER_DATACLAUSE
    {
    }

    public class TLM7PremiumData : TBL_OFFER_LM7COVERPREMIUM
    {
    }

    public class MyFIRECOVERS_SUB_CATEGORIES_DATA : TBL_FIRECOVERS_SUB_CATEGORIES_DATA
    {
    }

    public class Get_PAOffer_Startup_Data
    {
        public List<TBL_WORKERSNATIONALITy> My_Nationalities { get; set; }
        public List<TBL_PAOCCUPATION> My_Professions { get; set; }
        public List<TBL_OFFER_PACOVER> My_PACovers { get; set; }
        public List<TBL_OFFER_PACOVERAGESUMINSURED> My_PACOVERAGESUMINSURED { get; set; }
        public List<TBL_OFFER_PATARIF> My_PATARIF { get; set; }
        public List<TBL_OFFER_PACLASS> My_PACLASSES { get; set; }
    }

    public class OFFER_PAOFFERS : TBL_OFFER_PAOFFER
    {
        public List<PACovers> PACovers { get; set; }
    }

    public class PACovers : TBL_OFFER_PACOVERAGEDATA
    {
    }
}
