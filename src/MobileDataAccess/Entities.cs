using System;

// The rows of the database, one class a table (the table bears the class's name), as the original's designer named them.
namespace MobileDataAccess
{
    public class TBL_USER
    {
        public long USER_ID { get; set; }
        public string USERNAME { get; set; }
        public string PASSWORD { get; set; }
        public string FULLNAME { get; set; }
        public string EMAIL { get; set; }
    }

    public class TBL_GARAGE
    {
        public long GARAGE_ID { get; set; }
        public string USERNAME { get; set; }
        public string PASSWORD { get; set; }
        public string GARAGE_NAME { get; set; }
        public string EMAIL { get; set; }
    }

    public class TBL_COUNTRy
    {
        public long COUNTRIES_ID { get; set; }
        public string COUNTRY_NAME { get; set; }
        public long? REGIONS_ID { get; set; }
    }

    public class TBL_REGION
    {
        public long REGIONS_ID { get; set; }
        public string REGION_NAME { get; set; }
    }

    public class TBL_GOODSTYPE
    {
        public long GOODSTYPE_ID { get; set; }
        public string GOODSTYPE_NAME { get; set; }
    }

    public class TBL_COVER
    {
        public long COVERS_ID { get; set; }
        public string COVER_NAME { get; set; }
    }

    public class TBL_COVERS_USERS_MINPREMIUM
    {
        public long COVERS_USERS_MINPREMIUM_ID { get; set; }
        public long? COVERS_ID { get; set; }
        public long? USER_ID { get; set; }
        public decimal? MINPREMIUM { get; set; }
    }

    public class TBL_MPLAN
    {
        public long MPLANS_ID { get; set; }
        public string PCODE { get; set; }
        public string MPLANS_NAME { get; set; }
        public long? SOURCE_REGIONS_ID { get; set; }
        public long? DEST_REGIONS_ID { get; set; }
        public long? GOODSTYPE_ID { get; set; }
        public long? COVERS_ID { get; set; }
        public decimal? MPLANS_RATE { get; set; }
        public long? ENTRY_USER_ID { get; set; }
        public DateTime? ENTRY_DATE { get; set; }
        public long? OWNER_ID { get; set; }
        public string FTS { get; set; }
    }

    public class TBL_BROKERSCOEF
    {
        public long BROKERSCOEF_ID { get; set; }
        public long? USER_ID { get; set; }
        public long? COVERS_ID { get; set; }
        public decimal? COEF_RATE { get; set; }
    }

    public class TBL_INSURED
    {
        public long INSURED_ID { get; set; }
        public long? ENTRY_USER_ID { get; set; }
        public string INSURED_NAME { get; set; }
        public string INSURED_ADDRESS { get; set; }
        public long? COUNTRIES_ID { get; set; }
        public long? WORKERSNATIONALITY_ID { get; set; }
        public string TELEPHONE { get; set; }
        public string POBOX { get; set; }
        public string EMAIL { get; set; }
        public string GENDER { get; set; }
        public string PASSPORT { get; set; }
        public DateTime? BIRTHDATE { get; set; }
        public string TITLE { get; set; }
        public long? OWNER_ID { get; set; }
    }

    public class TBL_OFFER
    {
        public long OFFERS_ID { get; set; }
        public string OFFERS_CODE { get; set; }
        public string OFFER_DESC { get; set; }
        public long? PLANSH_ID { get; set; }
        public long? ENTRY_USER_ID { get; set; }
        public long? INSURED_ID { get; set; }
        public long? SUBJECTASSURED_ID { get; set; }
        public DateTime? OPRDATE { get; set; }
        public DateTime? STARTDATE { get; set; }
        public DateTime? EXPIRYDATE { get; set; }
        public long? CURRENCY_ID { get; set; }
        public decimal? RATE { get; set; }
        public decimal? SUMINSURED { get; set; }
        public decimal? NETPREMIUM { get; set; }
        public decimal? RECEIVEDPREMIUM { get; set; }
        public decimal? ACCESSORIES { get; set; }
        public decimal? POLICY_COST { get; set; }
        public decimal? FIXEDSTAMPS { get; set; }
        public decimal? PROPSTAMPS { get; set; }
        public decimal? MUNITAX { get; set; }
        public decimal? TOTALPREMIUM { get; set; }
        public decimal? REINSURANCE_PREMIUM { get; set; }
        public decimal? GLOBEMED_PREMNIUM { get; set; }
        public decimal? COMISSION_RATE { get; set; }
        public decimal? LOADINGBRIRETIX_RATE { get; set; }
        public int? PRINTCOUNT { get; set; }
        public DateTime? CREATIONDATE { get; set; }
        public DateTime? MODIFICATIONDATE { get; set; }
        public bool? SYNCED { get; set; }
        public long? SUBUSERS_ID { get; set; }
        public DateTime? CANCELLATIONDATE { get; set; }
        public string CANCELLATIONREASON { get; set; }
        public bool? ISCANCELLED { get; set; }
        public long? OWNER_ID { get; set; }
    }

    public class TBL_OFFERS_MARINE
    {
        public long OFFERS_MARINE_ID { get; set; }
        public long? OFFERS_ID { get; set; }
        public string VESSELNAME { get; set; }
        public string CARRIERNAME { get; set; }
        public long? ORG_COUNTRIES_ID { get; set; }
        public long? DEST_COUNTRIES_ID { get; set; }
        public long? PACKING_ID { get; set; }
        public decimal? FEESANDCHARGES { get; set; }
        public long? GOODSTYPE_ID { get; set; }
        public long? GOODS_ID { get; set; }
        public string MOREDETAILS { get; set; }
        public string SUPPLIERNAME { get; set; }
        public string MARINE_AGENT { get; set; }
        public string LCREFERENCE { get; set; }
        public long? BANK_ID { get; set; }
        public string BANK_NAME { get; set; }
        public long? COVERS_ID { get; set; }
        public long? ORG_CITIES_ID { get; set; }
        public long? DEST_CITIES_ID { get; set; }
        public long? ORG_FACILITIES_ID { get; set; }
        public long? DEST_FACILITIES_ID { get; set; }
        public string VIA { get; set; }
        public long? MCLAIMSETTLINGAGENT_ID { get; set; }
        public long? SHIPPINGCONVEYANCE_ID { get; set; }
        public int? VESSELAGE { get; set; }
        public long? ENTRY_USER_ID { get; set; }
        public long? OWNER_ID { get; set; }
        public bool? IsCLAUSE_DESC { get; set; }
        public decimal? DEDUCTIBLE_AMOUNT { get; set; }
        public decimal? DECUCTIBLE_RATE { get; set; }
    }
}
