/*
 * Declares the web operations the apps call. Each takes at most one request object and answers
 * inside ContainerClassObj<T> or ContainerClass<T>, where T is the row or data shape sent back.
 * WebInvoke is left at its defaults, so each operation is reached at a path equal to its method
 * name. Its body style is bare, so the JSON body is the request object itself and the parameter
 * name never appears on the wire. Renaming a method or changing its parameter or return type
 * therefore changes what clients must send or read.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using MobileDataAccess;
using MobileDataAccess.ContainerClass;
using MobileDataAccess.ExpertDetails;
using MobileDataAccess.HospitalDetails;
using MobileDataAccess.ProductsDetails;

// The contract the apps call: every operation is a POST with a JSON body, and answers JSON.
[ServiceContract]
public interface IService
{
    /// <summary>
    /// Both authentication operations take the same Params_IsAuthenticated. This one answers a
    /// TBL_USER row and the next a TBL_GARAGE row, two tables that each keep their own USERNAME and
    /// PASSWORD columns.
    /// </summary>
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<TBL_USER> IsAuthenticated_JSON(Params_IsAuthenticated c);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<TBL_GARAGE> IsAuthenticated_JSON_Garage(Params_IsAuthenticated c);
    /// <summary>
    /// The request and the wrapped result are the same type, as in several operations below, so one
    /// JSON shape serves both directions.
    /// </summary>
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<ForgetPassword_Startup_Data> Get_ForgetPassword_Startup_Data(ForgetPassword_Startup_Data t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<Params_Get_ForgetPasswordInfo> Update_ResetPassword(Params_Get_ForgetPasswordInfo c);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<RegisterBriretix_Startup_Data> Get_RegisterBriretix_Startup_Data(RegisterBriretix_Startup_Data t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<Marine_Startup_Data> Get_Marine_Startup_Data(Marine_Startup_Data t);
    /// <summary>
    /// Answers a single TBL_MPLAN, whose rows carry MPLANS_RATE together with COVERS_ID,
    /// GOODSTYPE_ID and the source and destination region ids.
    /// </summary>
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<TBL_MPLAN> Get_CoverRate_By_Cover_ID(Params_Get_CoverRate_By_Cover_ID i_Params_Get_CoverRate_By_Cover_ID);
    /// <summary>
    /// Edit_MarineOffer and Edit_MarineOfferSharing take and return the same MarineOffer and differ
    /// only in the path they are called at. The medical, PA and fire pairs below follow the same
    /// pattern.
    /// </summary>
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<MarineOffer> Edit_MarineOffer(MarineOffer c);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<MarineOffer> Edit_MarineOfferSharing(MarineOffer c);
    /// <summary>
    /// This and the two other life quotation updates below all take a TQuotation and answer
    /// ContainerClass&lt;TQuotation&gt;, so a change to TQuotation alters the wire shape of all
    /// three.
    /// </summary>
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClass<TQuotation> Update_LifeEquilibriumQuotationData(TQuotation c);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<TravelPolicy> Edit_Travel(TravelPolicy c);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<OFFER_MEDICALOFFER> Edit_Medical(OFFER_MEDICALOFFER c);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<OFFER_MEDICALOFFER> Edit_MedicalSharing(OFFER_MEDICALOFFER c);
    /// <summary>
    /// Takes the same Params_VerifyPolicy as ValidatePayment, though the two answer different
    /// types.
    /// </summary>
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<Params_VerifyPolicy> Edit_PayPoliciesToBriretix(Params_VerifyPolicy c);
    /// <summary>
    /// The request is a TravelOffer but the result is a TravelContainerClass; most startup
    /// operations that take a request answer with the type they were sent.
    /// </summary>
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<TravelContainerClass> Get_Travel_Startup_Data(TravelOffer t);
    /// <summary>
    /// This and the next operation use one container type for both request and result, so only
    /// their paths tell them apart.
    /// </summary>
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<PayToBriretixContainerClass> Get_PayToBriretix_Startup_Data(PayToBriretixContainerClass t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<PayToBriretixContainerClass> Get_PayPoliciesToBriretix_Startup_Data(PayToBriretixContainerClass t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClass<TMechanicalCalculator> GetMechanicalCalculator(TMechanicalCalculator t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClass<TQuotation> Update_LifeProtegeQuotationData(TQuotation t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClass<Params_Get_RegistrationInfo> Update_RegistrationData(Params_Get_RegistrationInfo t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClass<TQuotation> Update_LifeExpansionQuotationData(TQuotation t);
    /// <summary>
    /// Plan headers come from two operations: by TBodyType here, or by TXpatPLansH in the next;
    /// both answer ContainerClass&lt;TPlansH&gt;.
    /// </summary>
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClass<TPlansH> GetPlansHFromBodyType(TBodyType t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClass<TPlansH> GetXPLATPlansHUserCriteria(TXpatPLansH t);
    /// <summary>
    /// This and the five operations after it take no parameter, yet WebInvoke keeps them as POSTs
    /// rather than GETs, so clients must still post to them.
    /// </summary>
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClass<TExpertRegion> GetExpertListCriteria();
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClass<THospitalRegion> GetHospitalListCriteria();
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClass<TProduct> GetProdutsListCriteria();
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClass<TBodyType> RetrieveAllBodyType();
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClass<TCarsMake> RetrieveAllCarMarks();
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClass<TBranch> GetBranchesListCriteria();
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClass<TAllRisksRate> GetPlansHToAllRisk(AllRiskContainerClass t);
    /// <summary>
    /// This and the next startup operation take nothing and answer the same
    /// MedicalContainerClassData type.
    /// </summary>
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<MedicalContainerClassData> Get_Medical_Startup_Data();
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<MedicalContainerClassData> Get_Ajial_Startup_Data();
    /// <summary>
    /// This and GetMedicalTarifByUserCriteria take the same MedicalContainerClass request and
    /// answer different row types.
    /// </summary>
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClass<TBL_OFFER_MEDICALPROGCLASS> GetMedicalClassesByProgCode(MedicalContainerClass t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClass<TMedicalTarif> GetMedicalTarifByUserCriteria(MedicalContainerClass t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClass<TMapLocation> Get_Ac_By_Map();
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<StartUPContainerClass> GetVersionNo();
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClass<ClaimFormClass> Update_ClaimData(ClaimFormClass c);
    /// <summary>
    /// Takes a Marine_Startup_Data, the type Get_Marine_Startup_Data also takes, yet answers the
    /// Get_FireOffer_Startup_Data type.
    /// </summary>
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<Get_FireOffer_Startup_Data> Get_FireOffer_Startup_Data(Marine_Startup_Data t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<Get_FireOffer_Data_By_ClassID> Get_FireOffer_Data_By_ClassID(Get_FireOffer_Data_By_ClassID t);
    /// <summary>
    /// The request is a TLM7OfferData, one object for the whole fire offer; the Share variant below
    /// takes the same type.
    /// </summary>
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<TLM7OfferData> Edit_FireOffer(TLM7OfferData aTLM7OfferData);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<TLM7OfferData> Edit_FireOfferShare(TLM7OfferData c);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<Get_PAOffer_Startup_Data> Get_PAOffer_Startup_Data(Get_PAOffer_Startup_Data t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<OFFER_PAOFFERS> Edit_PAOffer(OFFER_PAOFFERS c);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<OFFER_PAOFFERS> Edit_PAOfferSharing(OFFER_PAOFFERS c);
    /// <summary>
    /// Here, as in GetScoreCardResult, GetStatementOfAccount, GetProduction and
    /// GetDueDatesPolicies, the request type, the result type and the operation all share one name.
    /// </summary>
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<SaveDueDatesPolicies> SaveDueDatesPolicies(SaveDueDatesPolicies c);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<GetScoreCardResult> GetScoreCardResult(GetScoreCardResult t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClass<ValidatePayment> ValidatePayment(Params_VerifyPolicy p);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<GetStatementOfAccount> GetStatementOfAccount(GetStatementOfAccount t);
    /// <summary>
    /// The printing, showing and sharing statement operations take and answer the same
    /// GetStatementOfAccountForPrinting type and differ only in path. The three production
    /// operations below do the same with GetProductionForPrinting.
    /// </summary>
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<GetStatementOfAccountForPrinting> GetStatementOfAccountForPrinting(GetStatementOfAccountForPrinting t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<GetStatementOfAccountForPrinting> GetStatementOfAccountForShowing(GetStatementOfAccountForPrinting t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<GetStatementOfAccountForPrinting> GetStatementOfAccountForSharing(GetStatementOfAccountForPrinting t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<GetProduction> GetProduction(GetProduction t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<GetProductionForPrinting> GetProductionForPrinting(GetProductionForPrinting t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<GetProductionForPrinting> GetProductionForShowing(GetProductionForPrinting t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<GetProductionForPrinting> GetProductionForSharing(GetProductionForPrinting t);
    [OperationContract, WebInvoke(ResponseFormat = WebMessageFormat.Json)]
    ContainerClassObj<GetDueDatesPolicies> GetDueDatesPolicies(GetDueDatesPolicies t);
}
