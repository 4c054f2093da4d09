/*
 * Holds the row classes of the database as plain get/set properties with no behaviour. Each class
 * is named for its table and each property for a column. The one non-nullable number in each
 * class, its first property, holds the row's id. The ? types mark columns that may be NULL, so a
 * missing value reads as null rather than zero or false. Rows refer to one another only through id
 * properties that share the referenced key's name, such as REGIONS_ID or COVERS_ID. Nothing here
 * enforces those links or keeps their types equal.
 */
using System;

// The rows of the database, one class a table (the table bears the class's name), as the original's designer named them.
namespace MobileDataAccess
{
    /// <summary>
    /// Answered by IsAuthenticated_JSON. IsAuthenticated_JSON_Garage answers TBL_GARAGE instead,
    /// which keeps its own USERNAME and PASSWORD columns.
    /// </summary>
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
        /// <summary>
        /// Nullable, so a country may have no region; the value shares its name with TBL_REGION's
        /// key.
        /// </summary>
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

    /// <summary>
    /// A row ties a COVERS_ID and a USER_ID to a MINPREMIUM. Any of the three may be null, and
    /// nothing here keeps the same pair from appearing twice.
    /// </summary>
    public class TBL_COVERS_USERS_MINPREMIUM
    {
        public long COVERS_USERS_MINPREMIUM_ID { get; set; }
        public long? COVERS_ID { get; set; }
        public long? USER_ID { get; set; }
        public decimal? MINPREMIUM { get; set; }
    }

    /// <summary>
    /// Each row carries an MPLANS_RATE together with the cover, goods type, and source and
    /// destination region ids it goes with. Get_CoverRate_By_Cover_ID answers one such row.
    /// </summary>
    public class TBL_MPLAN
    {
        public long MPLANS_ID { get; set; }
        public string PCODE { get; set; }
        public string MPLANS_NAME { get; set; }
        public long? SOURCE_REGIONS_ID { get; set; }
        public long? DEST_REGIONS_ID { get; set; }
        public long? GOODSTYPE_ID { get; set; }
        public long? COVERS_ID { get; set; }
        /// <summary>
        /// decimal? keeps the exact rate, and a null rate stays null through C# arithmetic: 1000 *
        /// null is null, not 0.
        /// </summary>
        public decimal? MPLANS_RATE { get; set; }
        public long? ENTRY_USER_ID { get; set; }
        public DateTime? ENTRY_DATE { get; set; }
        public long? OWNER_ID { get; set; }
        public string FTS { get; set; }
    }

    /// <summary>
    /// Keyed by a user and a cover like TBL_COVERS_USERS_MINPREMIUM, but holding a rate instead of
    /// a minimum premium.
    /// </summary>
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

    /// <summary>
    /// An offer has the same premium columns as TBL_POLICy, from RATE through TOTALPREMIUM, but
    /// with long ids and extra reinsurance, loading and commission columns.
    /// </summary>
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
        /// <summary>
        /// Each premium part is a separate nullable decimal, and none is computed from the others
        /// here. Adding them in C# gives null as soon as one is null: 100 + null + 5 is null.
        /// </summary>
        public decimal? TOTALPREMIUM { get; set; }
        public decimal? REINSURANCE_PREMIUM { get; set; }
        public decimal? GLOBEMED_PREMNIUM { get; set; }
        public decimal? COMISSION_RATE { get; set; }
        public decimal? LOADINGBRIRETIX_RATE { get; set; }
        public int? PRINTCOUNT { get; set; }
        public DateTime? CREATIONDATE { get; set; }
        public DateTime? MODIFICATIONDATE { get; set; }
        /// <summary>
        /// bool? has three states, so code testing it must compare with true or false; null is
        /// neither.
        /// </summary>
        public bool? SYNCED { get; set; }
        public long? SUBUSERS_ID { get; set; }
        public DateTime? CANCELLATIONDATE { get; set; }
        public string CANCELLATIONREASON { get; set; }
        public bool? ISCANCELLED { get; set; }
        public long? OWNER_ID { get; set; }
    }

    /// <summary>
    /// Extends a TBL_OFFER through OFFERS_ID. It holds the vessel and carrier, the origin and
    /// destination countries, cities and facilities, and the goods ids.
    /// </summary>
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

    public class TBL_PRODUCT
    {
        public long PRODUCTS_ID { get; set; }
        public string POLICY_CODE { get; set; }
        public string PRODUCT_NAME { get; set; }
    }

    /// <summary>
    /// Here MPLANS_ID, INSURED_ID, CURRENCY_ID and OWNER_ID are int?, while the matching keys
    /// elsewhere, such as TBL_MPLAN.MPLANS_ID and TBL_INSURED.INSURED_ID, are long. Comparing them
    /// needs a conversion, and a long above int.MaxValue, 2147483647, does not fit here.
    /// </summary>
    public class TBL_POLICy
    {
        public long POLICIES_ID { get; set; }
        public string POLICY_CODE { get; set; }
        /// <summary>
        /// POLICY_CODE, POLICY_NO and ENDORSEMENT appear together on TBL_RECEIPT too, which names a
        /// policy by them as well as by POLICIES_ID.
        /// </summary>
        public long? POLICY_NO { get; set; }
        public int? ENDORSEMENT { get; set; }
        public string POLICY_DESC { get; set; }
        public long? SHEET_NO { get; set; }
        public int? MPLANS_ID { get; set; }
        public string PLANSTYPE { get; set; }
        public long? ENTRY_USER_ID { get; set; }
        public int? INSURED_ID { get; set; }
        public long? SUBJECTASSURED_ID { get; set; }
        public DateTime? OPRDATE { get; set; }
        public DateTime? STARTDATE { get; set; }
        public DateTime? EXPIRYDATE { get; set; }
        public int? CURRENCY_ID { get; set; }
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
        public int? PRINTCOUNT { get; set; }
        public DateTime? CREATIONDATE { get; set; }
        public DateTime? MODIFICATIONDATE { get; set; }
        public bool? SYNCED { get; set; }
        public long? SUBUSERS_ID { get; set; }
        public DateTime? CANCELLATIONDATE { get; set; }
        public string CANCELLATIONREASON { get; set; }
        public int? OWNER_ID { get; set; }
        public bool? ISCANCELLED { get; set; }
    }

    // The insured of a travel policy; BIRTHDATE as the apps write it, dd/MM/yyyy.
    public class TBL_INSUREDTRAVEL
    {
        /// <summary>
        /// An int key, while TBL_INSUREDTRAVEL_MEMBER links back to it through a long?
        /// INSUREDTRAVEL_ID.
        /// </summary>
        public int INSUREDTRAVEL_ID { get; set; }
        public long? ENTRY_USER_ID { get; set; }
        public string INSURED_NAME { get; set; }
        public string INSURED_ADDRESS { get; set; }
        public int? COUNTRIES_ID { get; set; }
        public int? WORKERSNATIONALITY_ID { get; set; }
        public string TELEPHONE { get; set; }
        public string POBOX { get; set; }
        public string EMAIL { get; set; }
        public string GENDER { get; set; }
        public string PASSPORT { get; set; }
        /// <summary>
        /// A string, not a DateTime as on TBL_INSURED, so it sorts and compares as text. With the
        /// day first, two values are ordered by day of month before month or year.
        /// </summary>
        public string BIRTHDATE { get; set; }
        public string TITLE { get; set; }
        public long? OWNER_ID { get; set; }
        /// <summary>
        /// Holds the same premium parts as each member's MEMBER_ columns, plus
        /// INSURED_TOTALPREMIUM.
        /// </summary>
        public decimal? INSURED_NETPREMIUM { get; set; }
        public decimal? INSURED_ACCESSORIES { get; set; }
        public decimal? INSURED_POLICY_COST { get; set; }
        public decimal? INSURED_FIXEDSTAMPS { get; set; }
        public decimal? INSURED_PROPSTAMPS { get; set; }
        public decimal? INSURED_MUNITAX { get; set; }
        public decimal? INSURED_TOTALPREMIUM { get; set; }
    }

    /// <summary>
    /// A member is tied both to its insured through INSUREDTRAVEL_ID and to a policy through
    /// POLICIES_ID; its birth date is text like the insured's.
    /// </summary>
    public class TBL_INSUREDTRAVEL_MEMBER
    {
        public long INSUREDTRAVEL_MEMBERS_ID { get; set; }
        public string MEMBER_NAME { get; set; }
        public string MEMBER_BIRTHDATE { get; set; }
        public string MEMBER_GENDER { get; set; }
        public string MEMBER_PASSPORT { get; set; }
        public decimal? MEMBER_PREMIUM { get; set; }
        public long? INSUREDTRAVEL_ID { get; set; }
        public long? POLICIES_ID { get; set; }
        public decimal? MEMBER_NETPREMIUM { get; set; }
        public decimal? MEMBER_ACCESSORIES { get; set; }
        public decimal? MEMBER_POLICY_COST { get; set; }
        public decimal? MEMBER_FIXEDSTAMPS { get; set; }
        public decimal? MEMBER_PROPSTAMPS { get; set; }
        public decimal? MEMBER_MUNITAX { get; set; }
    }

    /// <summary>
    /// Points to its program by OFFER_MEDICALPROGCODE_ID and to a class of it by
    /// OFFER_MEDICALPROGCLASS_ID, and also keeps class text in classDesc. Nothing here keeps that
    /// text equal to the class row's ClassDesc.
    /// </summary>
    public class TBL_OFFER_MEDICALOFFER
    {
        public int OFFER_MEDICALOFFER_ID { get; set; }
        public string OfferCode { get; set; }
        public int? OfferSerial { get; set; }
        public string ProposerName { get; set; }
        public int? OFFER_MEDICALPROGCODE_ID { get; set; }
        public string classDesc { get; set; }
        public int? NbPersons { get; set; }
        public string Cnss { get; set; }
        /// <summary>
        /// BrokerCode and AgentCode are strings here but long? on TBL_OFFER_LM7OFFERDATA.
        /// </summary>
        public string BrokerCode { get; set; }
        public string AgentCode { get; set; }
        public DateTime? OfferDate { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public long? ENTRY_USER_ID { get; set; }
        public int? SUBUSERS_ID { get; set; }
        public int? OFFER_MEDICALPROGCLASS_ID { get; set; }
    }

    // A member of a medical offer; MEMBER_BIRTHDATE is his year of birth.
    public class TBL_OFFER_MEDICALOFFER_DETAIL
    {
        public long OFFER_MEDICALOFFER_DETAILS_ID { get; set; }
        public string MEMBER_NAME { get; set; }
        /// <summary>
        /// An int year, not a date, so it carries no day or month, and ages drawn from it are only
        /// whole years.
        /// </summary>
        public int? MEMBER_BIRTHDATE { get; set; }
        public string MEMBER_GENDER { get; set; }
        public string MEMBER_RELATION { get; set; }
        /// <summary>
        /// int?, matching TBL_OFFER_MEDICALOFFER's int key.
        /// </summary>
        public int? OFFER_MEDICALOFFER_ID { get; set; }
        public decimal? Premium { get; set; }
        public decimal? Deduct300 { get; set; }
        public decimal? Deduct500 { get; set; }
        public decimal? Deduct1000 { get; set; }
        public decimal? Ambulatory { get; set; }
        public decimal? Medecine { get; set; }
        public decimal? DoctorVisit { get; set; }
        public decimal? AmbulatoryLimited { get; set; }
    }

    /// <summary>
    /// Holds the payer's details, PAYMENT_TYPE, AMOUNT in CURRENCY_CODE and ISPAID. It is tied to a
    /// policy both by POLICIES_ID and by POLICY_CODE, POLICY_NO and ENDORSEMENT.
    /// </summary>
    public class TBL_RECEIPT
    {
        public long RECEIPTS_ID { get; set; }
        public long? POLICY_NO { get; set; }
        public string POLICY_CODE { get; set; }
        public int? ENDORSEMENT { get; set; }
        public int? POLICIES_ID { get; set; }
        public string INSUREDNAME { get; set; }
        public string PAYER_NAME { get; set; }
        public string PAYER_ADDRESS { get; set; }
        public string PAYER_EMAIL { get; set; }
        public string PAYER_MOBILE { get; set; }
        public string PAYER_COUNTRY { get; set; }
        public string PAYER_CITY { get; set; }
        public string PAYMENT_TYPE { get; set; }
        public string CURRENCY_CODE { get; set; }
        public string DESIGNATION { get; set; }
        public string REFERENCE { get; set; }
        public bool? ISPAID { get; set; }
        /// <summary>
        /// A long, so an account number loses its leading zeros: 00123 is held as 123.
        /// </summary>
        public long? ACCOUNTNUMBER { get; set; }
        public decimal? AMOUNT { get; set; }
        public string POLICYDETAILS { get; set; }
    }

    public class TBL_OFFER_MEDICALPROGCODE
    {
        public int OFFER_MEDICALPROGCODE_ID { get; set; }
        public string ProgCode { get; set; }
        public string ProgDesc { get; set; }
    }

    /// <summary>
    /// A class belongs to a program through OFFER_MEDICALPROGCODE_ID; GetMedicalClassesByProgCode
    /// answers rows of this type.
    /// </summary>
    public class TBL_OFFER_MEDICALPROGCLASS
    {
        public int OFFER_MEDICALPROGCLASS_ID { get; set; }
        public int? OFFER_MEDICALPROGCODE_ID { get; set; }
        public string ClassDesc { get; set; }
    }

    // A claim filed from the app: where and when, the expert of the region chosen, and the pictures it sends.
    public class TClaim
    {
        public long ClaimID { get; set; }
        public DateTime? ClaimDate { get; set; }
        public string ClaimPlace { get; set; }
        /// <summary>
        /// RegionID and ExpertRegionDetailsID carry the pair of ids each TExpertRegion row holds;
        /// they are nullable here and non-null there.
        /// </summary>
        public long? RegionID { get; set; }
        public long? ExpertRegionDetailsID { get; set; }
        public string ClaimOther { get; set; }
        public string ClaimThirdParty { get; set; }
        public string ClaimDetails { get; set; }
        /// <summary>
        /// ClaimImages and ClaimImagesNo are set separately, and nothing in this class keeps the
        /// count in step with the images.
        /// </summary>
        public string ClaimImages { get; set; }
        public int? ClaimImagesNo { get; set; }
        public string PolicyDesc { get; set; }
    }
}
