using System;
using System.Collections.Generic;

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
}
