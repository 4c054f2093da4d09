using System;
using System.Collections.Generic;
using MobileDataAccess.OfferFire;
using MobileDataAccess.OfferPA;
using MobileDataAccess.CobolData;

// What the operations take and answer: the apps' JSON shapes.
namespace MobileDataAccess.ContainerClass
{
    /// <summary>
    /// The envelope of a list answer. Property names are the JSON keys the apps read, so renaming
    /// one changes what the apps receive.
    /// </summary>
    public class ContainerClass<T>
    {
        public List<T> My_Result { get; set; }
        public string ExceptionMsg { get; set; }
    }

    /// <summary>
    /// The same envelope for a single object.
    /// </summary>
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
        /// <summary>
        /// GetAllUsers does not select PASSWORD, so it is null in the listed users.
        /// Update_ResetPassword hashes whatever is sent here.
        /// </summary>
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
        /// <summary>
        /// Save reflects on the declared type TBL_OFFERS_MARINE, so Edit_MarineOffer does not store
        /// this value.
        /// </summary>
        public decimal? DEDUCTIBLE_RATE { get; set; }
    }

    // A life quotation request: stored, then mailed to the life department (settings ToQuotationEmail and CCQuotationEmail).
    public class TQuotation
    {
        public string QuotationSubject { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string SumInsured { get; set; }
        public string BirthDate { get; set; }
        public string Details { get; set; }
        public string OtherInfo { get; set; }
    }

    public class Params_Get_RegistrationInfo
    {
        public string FirstName { get; set; }
        public string FamilyName { get; set; }
        public string BrokerAccountCode { get; set; }
        public string MOETRegistrationCode { get; set; }
        public string MobileNUmber { get; set; }
        public string EmailAddress { get; set; }
        public string Floor { get; set; }
        public string Building { get; set; }
        public string Street { get; set; }
        public string Region { get; set; }
        public string CountryDesc { get; set; }
    }

    // A plan's row: its premium for an age band, a number of persons and a plan code (BODYTYPECODE).
    public class TPlansH
    {
        /// <summary>
        /// Filled by SELECT *, so these names must match the TBL_PLANSH columns.
        /// </summary>
        public long PLANSH_ID { get; set; }
        public string BODYTYPECODE { get; set; }
        public int FROMTRAVELAGE { get; set; }
        public int MAXAGEALLOWED { get; set; }
        public int? MINAGEALLOWED { get; set; }
        public int TRAVELPERSON_NO { get; set; }
        public decimal TOTALPREMIUM { get; set; }
    }

    public class INSUREDTRAVELMEMBERS : TBL_INSUREDTRAVEL_MEMBER
    {
    }

    // What Get_Travel_Startup_Data is asked to price (the insured, his members and the plan) and answers.
    public class TravelOffer
    {
        public long? ENTRY_USER_ID { get; set; }
        public string POLICY_CODE { get; set; }
        public int? MPLANS_ID { get; set; }
        public TBL_INSUREDTRAVEL Travel_INSURED { get; set; }
        public List<INSUREDTRAVELMEMBERS> My_Members { get; set; }
        public decimal SylverPrem_Old { get; set; }
        public decimal SylverPrem { get; set; }
        public decimal SylverSportPrem_Old { get; set; }
        public decimal SylverSportPrem { get; set; }
        public decimal GoldPrem_Old { get; set; }
        public decimal GoldPrem { get; set; }
        public decimal GoldSportPrem_Old { get; set; }
        public decimal GoldSportPrem { get; set; }
        public long SylverPlanshID { get; set; }
        public long SylverSportPlanshID { get; set; }
        public long GoldPlanshID { get; set; }
        public long GoldSportPlanshID { get; set; }
    }

    public class TravelContainerClass
    {
        public List<TPlansH> TravelPlansH { get; set; }
        public List<TBL_WORKERSNATIONALITy> My_Nationalities { get; set; }
        public List<TBL_COUNTRy> My_Countries { get; set; }
        public TravelOffer My_TravelOffer { get; set; }
    }

    public class TravelPolicy : TBL_POLICy
    {
        public TBL_INSUREDTRAVEL Travel_INSURED { get; set; }
        public List<INSUREDTRAVELMEMBERS> My_Members { get; set; }
    }

    public class OFFER_MEDICALOFFER : TBL_OFFER_MEDICALOFFER
    {
        public string Class { get; set; }
        public List<OFFER_MEDICALOFFER_DETAILS> My_Members { get; set; }
    }

    public class OFFER_MEDICALOFFER_DETAILS : TBL_OFFER_MEDICALOFFER_DETAIL
    {
    }

    public class PayToBriretixContainerClass
    {
        public List<TBL_PRODUCT> AllProduct { get; set; }
        public List<TBL_COUNTRy> Countries { get; set; }
    }

    // A payment of policies: the receipt to store, with the amount, its currency and the policies it pays.
    public class Params_VerifyPolicy : TBL_RECEIPT
    {
        /// <summary>
        /// Edit_PayToBriretix saves a TBL_RECEIPT, so CURRID and the members added here are not
        /// written with the receipt.
        /// </summary>
        public int CURRID { get; set; }
        public List<My_PoliciesDetails> My_Policies { get; set; }
        public string POILCYDESC { get; set; }
        public string INSNAME { get; set; }
    }

    public class My_PoliciesDetails
    {
        /// <summary>
        /// POILCYDESC, spelt this way, is the alias the payment queries use; the property and the
        /// alias must change together.
        /// </summary>
        public string POILCYDESC { get; set; }
        public string INSUREDNAME { get; set; }
        public decimal? TOTALPREMIUMUSD { get; set; }
    }

    // The mechanical (yearly circulation) fee of a car, by its horse power and year of make.
    public class TMechanicalCalculator
    {
        /// <summary>
        /// A string because the fee query casts the integer plate number to text.
        /// </summary>
        public string PLateNo { get; set; }
        public string PlateSuffixDesc { get; set; }
        /// <summary>
        /// Filled from the aliases HorsePowerID and YearOfMakeID of the fee query.
        /// </summary>
        public int HorsePowerID { get; set; }
        public int YearOfMakeID { get; set; }
        public decimal? MECHANICAL_FEE { get; set; }
    }

    public class TBodyType
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }

    public class TCarsMake
    {
        public long pkCarsMakeID { get; set; }
        public string Description { get; set; }
    }

    // The expatriate plans are asked for by gender and year of birth.
    public class TXpatPLansH
    {
        public int GenderID { get; set; }
        public int YearDOBID { get; set; }
    }

    public class TBranch
    {
        public long BranchID { get; set; }
        public string BranchName { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
    }

    // What the all-risk premium of a car is asked for: its make, year of make and value, the franchise
    // ("", "100" or "150", which sets the two Franchise flags) and the options.
    public class AllRiskContainerClass
    {
        public int YearID { get; set; }
        public long pkCarsMakeID { get; set; }
        public decimal CarValue { get; set; }
        public string AllRiskFranchise { get; set; }
        /// <summary>
        /// When both Franchise flags are set, the premium query applies the 100 franchise and
        /// ignores the 150.
        /// </summary>
        public bool Franchise100_AllRisk { get; set; }
        public bool Franchise150_AllRisk { get; set; }
        public bool HoldUp_AllRisk { get; set; }
        public bool Replacement_AllRisk { get; set; }
        public bool Reparation_AllRisk { get; set; }
    }

    // An all-risk plan of the car: its rate and the premium with the franchise and options asked for.
    public class TAllRisksRate
    {
        public long AllRisksRateID { get; set; }
        public string PlanName { get; set; }
        public decimal RATE { get; set; }
        /// <summary>
        /// Computed by the query, not stored.
        /// </summary>
        public decimal TOTALPREMIUM { get; set; }
    }

    public class MedicalContainerClassData
    {
        public List<TBL_OFFER_MEDICALPROGCODE> My_MEDICALPROGCODE { get; set; }
        public List<TBL_OFFER_MEDICALPROGCLASS> My_MEDICALPROGCLASS { get; set; }
    }

    // What the medical classes and tariff are asked for: the programme, class and CNSS code, and the year of birth
    // of each of the InsNo members.
    public class MedicalContainerClass
    {
        public int? OFFER_MEDICALPROGCODE_ID { get; set; }
        public string ProgClassDesc { get; set; }
        public string CNSSCode { get; set; }
        /// <summary>
        /// InsNo is a count carried as text. Only the first InsNo of DOB1 to DOB7 are priced, so at
        /// most seven members.
        /// </summary>
        public string InsNo { get; set; }
        /// <summary>
        /// Years of birth, not full dates. A null year gives that member no tariff.
        /// </summary>
        public int? DOB1 { get; set; }
        public int? DOB2 { get; set; }
        public int? DOB3 { get; set; }
        public int? DOB4 { get; set; }
        public int? DOB5 { get; set; }
        public int? DOB6 { get; set; }
        public int? DOB7 { get; set; }
    }

    // A member's tariff: his year of birth and his premiums, as a medical offer's member carries them.
    public class TMedicalTarif : TBL_OFFER_MEDICALOFFER_DETAIL
    {
    }

    // An office of the insurer and where it stands on the map.
    public class TMapLocation
    {
        public string OfficeName { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
    }

    public class StartUPContainerClass
    {
        public string My_MobileVersion { get; set; }
        public UserInfo My_UserInfo { get; set; }
    }

    public class UserInfo
    {
        /// <summary>
        /// The ticket CheckTicket later requires; it stays valid until its stored expiry.
        /// </summary>
        public string Ticket { get; set; }
        public long UserID { get; set; }
        public long OwnerID { get; set; }
        public string BROKERCODE { get; set; }
        public string AGENTS_NAME { get; set; }
        public string EMAIL { get; set; }
    }

    public class ClaimFormClass : TClaim
    {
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

    // A policy (or a broker's account) found to be payable: what a payment of policies then carries.
    public class ValidatePayment : My_PoliciesDetails
    {
    }

    // The statement of a broker's account between two dates (dd/MM/yyyy or dd-MM-yyyy): its movements,
    // their totals by currency and the balance brought forward.
    public class GetStatementOfAccount
    {
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public long? ACCOUNTNUMBER { get; set; }
        public long? BROKERCODE { get; set; }
        public string ACCOUNTNAME { get; set; }
        public List<TBL_COBOL_ACCOUNTMOVEMENT> My_StatementOfAccount { get; set; }
        public List<StatementSummary> My_SummaryStatementOfAccount { get; set; }
        public List<StatementSummary> My_PreviousSummaryStatementOfAccount { get; set; }
    }

    // The same statement as an HTML report; when printed, it is mailed to Email too.
    public class GetStatementOfAccountForPrinting
    {
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public long? ACCOUNTNUMBER { get; set; }
        public long? BROKERCODE { get; set; }
        public string ACCOUNTNAME { get; set; }
        public string Email { get; set; }
        public string My_StatementOfAccount { get; set; }
    }

    public class StatementSummary
    {
        public string CURRENCY { get; set; }
        /// <summary>
        /// Nullable because a sum over rows whose values are all null is null.
        /// </summary>
        public decimal? DEBIT { get; set; }
        public decimal? CREDIT { get; set; }
        public decimal? BALANCE { get; set; }
    }

    // The policies written through a broker's account between two dates, and their totals by product.
    public class GetProduction
    {
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public long? ACCOUNTNUMBER { get; set; }
        public long? BROKERCODE { get; set; }
        public string ACCOUNTNAME { get; set; }
        public List<TBL_COBOL_POLICy> My_Production { get; set; }
        public List<ProductSummary> My_SummaryProduction { get; set; }
    }

    // The same production as an HTML report; when printed, it is mailed to Email too.
    public class GetProductionForPrinting
    {
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public long? ACCOUNTNUMBER { get; set; }
        public long? BROKERCODE { get; set; }
        public string ACCOUNTNAME { get; set; }
        public string Email { get; set; }
        public string My_Production { get; set; }
    }

    // Policies counted and summed up, by product (or all together when PRODUCT is empty).
    public class ProductSummary
    {
        /// <summary>
        /// Null when the totals are not split by product.
        /// </summary>
        public string PRODUCT { get; set; }
        /// <summary>
        /// A long because count(*) returns bigint in PostgreSQL.
        /// </summary>
        public long NBPOLICIES { get; set; }
        public decimal? PREMIUM { get; set; }
        public decimal? COMMISSION { get; set; }
    }

    // The broker's policies falling due in the month.
    public class GetDueDatesPolicies
    {
        public string FromMonth { get; set; }
        public string FromYear { get; set; }
        public long? ACCOUNTNUMBER { get; set; }
        public long? BROKERCODE { get; set; }
        public string ACCOUNTNAME { get; set; }
        public List<PoliciesRenewed> My_DueDates { get; set; }
    }

    // A policy falling due, with the broker's decision on it: renew it, cancel it (and why), and a note.
    public class PoliciesRenewed : TBL_COBOL_DUEDATESPOLICy
    {
    }

    public class SaveDueDatesPolicies
    {
        /// <summary>
        /// Each entry needs COBOL_POLICIES_ID. Its own id is looked up again when saving, whatever
        /// value is sent.
        /// </summary>
        public List<PoliciesRenewed> MySelectedPolicies { get; set; }
    }

    // The broker's new and renewed business of the month by product, their summaries and the total of both.
    public class GetScoreCardResult
    {
        public string FromMonth { get; set; }
        public string FromYear { get; set; }
        public long? ACCOUNTNUMBER { get; set; }
        public long? BROKERCODE { get; set; }
        public string ACCOUNTNAME { get; set; }
        public List<ProductSummary> My_ScoreCardProductNew { get; set; }
        public List<ProductSummary> My_ScoreCardProductReNew { get; set; }
        public List<ProductSummary> My_SummaryScoreCardProductNew { get; set; }
        public List<ProductSummary> My_SummaryScoreCardProductReNew { get; set; }
        /// <summary>
        /// Counts all of the month's policies, including those whose RENEWED is null, so it can
        /// exceed new plus renewed.
        /// </summary>
        public ProductSummary My_ScoreCardTotal { get; set; }
    }
}
