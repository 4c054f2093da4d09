/*
 * Provides service operations that save fire-share offers and personal-accident offers, and that
 * load the lookup lists a personal-accident offer starts from. Every operation follows the same
 * path. When the ENABLE_TICKET app setting is "1", it requires a non-empty Ticket query-string
 * value and passes it to CheckTicket. It then copies the incoming container objects field by field
 * onto MobileDataAccess entity types, calls one OfferFire or OfferPA data-access method, and wraps
 * the outcome in a ContainerClassObj. Exceptions raised inside each try block are not rethrown;
 * their message is written to ExceptionMsg, and an empty ExceptionMsg is how success is reported.
 */
using System;
using System.Web;
using System.Runtime.Serialization.Json;
using System.Collections.Generic;
using System.Linq;

using System.Web.Services;
using System.Web.Services.Protocols;
using System.Data.SqlClient;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using System.Security.Cryptography;

using MobileDataAccess;
using ContainerClass = MobileDataAccess.ContainerClass;
using OfferFire = MobileDataAccess.OfferFire;
using OfferPA = MobileDataAccess.OfferPA;



public partial class Service : IService
{
    /// <summary>
    /// Saves a fire offer together with its three cover lists and its clause, premium and
    /// sub-category rows. The caller gets back the same object c, with OFFER_LM7OFFERDATA_ID taken
    /// from the header entity after the save. On any failure My_Result is never assigned here, and
    /// only ExceptionMsg carries information.
    /// </summary>
    public ContainerClass.ContainerClassObj<ContainerClass.TLM7OfferData> Edit_FireOfferShare(ContainerClass.TLM7OfferData c)
    {
        // Created before the try so the catch block always has a response to write the error into,
        // and the single return at the end always has an object to return.
        ContainerClass.ContainerClassObj<ContainerClass.TLM7OfferData> returnResponse = new ContainerClass.ContainerClassObj<ContainerClass.TLM7OfferData>();
        try
        {

            // Checking is switched on only when the setting is exactly "1". A missing key, "0",
            // "true" or any other text skips the ticket check entirely, and control goes straight
            // to the mapping.
            if (System.Configuration.ConfigurationManager.AppSettings["ENABLE_TICKET"] != null
                && System.Configuration.ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                // The ticket is read from the current HTTP request's query string, not from the
                // message body. A missing or empty Ticket value falls through to the else branch.
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    // Control reaches the mapping below only if CheckTicket returns normally. If
                    // it throws, the catch block turns its message into ExceptionMsg.
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    // Thrown rather than returned, so the shared catch builds the response. The
                    // caller then sees ExceptionMsg "Invalid Ticket" and no result.
                    throw new Exception("Invalid Ticket");
                }

            }


            // Starts empty; it stays empty only if every step below completes, because the catch
            // is the only place that writes a message.
            returnResponse.ExceptionMsg = "";
            // Header entity built from c. Each scalar member is copied to the property of the same
            // name, and the (int?) casts convert the container values to the nullable types the
            // entity properties take.
            OfferFire.TBL_OFFER_LM7OFFERDATA tputOfferLM7DATA = new OfferFire.TBL_OFFER_LM7OFFERDATA();
            // The incoming ID is handed to the data layer as-is and read back from this same
            // entity after the save.
            tputOfferLM7DATA.OFFER_LM7OFFERDATA_ID = (c.OFFER_LM7OFFERDATA_ID);
            tputOfferLM7DATA.OfferCode = (c.OfferCode);
            tputOfferLM7DATA.InsuredName = (c.InsuredName);
            tputOfferLM7DATA.InsuredAddress = (c.InsuredAddress);
            tputOfferLM7DATA.FirstMobile = (c.FirstMobile);
            tputOfferLM7DATA.SecondMobile = (c.SecondMobile);
            tputOfferLM7DATA.InsuredMail = (c.InsuredMail);
            tputOfferLM7DATA.SubjectDesc = (c.SubjectDesc);
            tputOfferLM7DATA.OFFER_INSURANCECLASSES_ID = (int?)(c.OFFER_INSURANCECLASSES_ID);
            tputOfferLM7DATA.BrokerCode = (c.BrokerCode);
            tputOfferLM7DATA.AgentCode = (c.AgentCode);
            tputOfferLM7DATA.OfferDate = (c.OfferDate);
            tputOfferLM7DATA.OfferPeriod = (c.OfferPeriod);
            tputOfferLM7DATA.TotRiders = (c.TotRiders);
            tputOfferLM7DATA.TotOptCovers = (c.TotOptCovers);
            tputOfferLM7DATA.ToBrokerName = (c.ToBrokerName);
            tputOfferLM7DATA.ParticularConditions = (c.ParticularConditions);
            tputOfferLM7DATA.ENTRY_USER_ID = (c.ENTRY_USER_ID);
            tputOfferLM7DATA.SUBUSERS_ID = (int?)(c.SUBUSERS_ID);
            // Three cover lists follow: LM7, TPL and WC. All three use the same container and
            // entity types and copy an identical set of fields. The lists reach the data layer
            // with the same shape only while the three loops stay in step.
            List<OfferFire.TBL_OFFER_LM7COVERDATA> tputLM7Covers = new List<OfferFire.TBL_OFFER_LM7COVERDATA>();
            // A foreach over a null collection throws NullReferenceException, which the catch
            // reports through ExceptionMsg. An empty collection simply produces an empty list. The
            // same holds for every collection loop in this file.
            foreach (ContainerClass.TLM7COVERDATA item in c.LM7Covers)
            {
                OfferFire.TBL_OFFER_LM7COVERDATA tputLM7Covers1 = new OfferFire.TBL_OFFER_LM7COVERDATA();
                tputLM7Covers1.OFFER_LM7COVERDATA_ID = (item.OFFER_LM7COVERDATA_ID);
                tputLM7Covers1.OfferCode = (item.OfferCode);
                tputLM7Covers1.CoverSumInsRate = (item.CoverSumInsRate);
                tputLM7Covers1.CoverPremiumRate = (item.CoverPremiumRate);
                tputLM7Covers1.OFFER_LM7OFFERDATA_ID = (int?)(item.OFFER_LM7OFFERDATA_ID);
                tputLM7Covers1.OFFER_LM7COVERS_ID = (int?)(item.OFFER_LM7COVERS_ID);
                tputLM7Covers1.CoverDesc_EN = (item.CoverDesc_EN);
                tputLM7Covers1.CoverDesc_AR = (item.CoverDesc_AR);
                tputLM7Covers1.CalculatedAmount = (item.CalculatedAmount);
                tputLM7Covers1.CalculatedCoverAmount = (item.CalculatedCoverAmount);
                tputLM7Covers1.CalculatedRiders = (item.CalculatedRiders);
                tputLM7Covers1.Deductible_EN = (item.Deductible_EN);
                tputLM7Covers1.Deductible_AR = (item.Deductible_AR);
                tputLM7Covers1.IsCoverGroupID = (item.IsCoverGroupID);
                tputLM7Covers1.IsRequired = (item.IsRequired);
                tputLM7Covers1.IsEnabled = (item.IsEnabled);
                tputLM7Covers1.IsIncluded = (item.IsIncluded);
                tputLM7Covers1.CovRelatedCover = (item.CovRelatedCover);
                tputLM7Covers1.ToolTipDesc_EN = (item.ToolTipDesc_EN);
                tputLM7Covers1.ToolTipDesc_AR = (item.ToolTipDesc_AR);
                tputLM7Covers1.EnableHelp = (item.EnableHelp);
                tputLM7Covers1.GroupCoverID = (int?)(item.GroupCoverID);
                tputLM7Covers1.CalculatedWCCLass = (item.CalculatedWCCLass);
                tputLM7Covers1.CalculatedTPLCLass = (item.CalculatedTPLCLass);
                tputLM7Covers1.MinCoverAmount = (item.MinCoverAmount);
                tputLM7Covers1.MaxCoverAmount = (item.MaxCoverAmount);
                tputLM7Covers1.DefaultCoverAmount = (item.DefaultCoverAmount);
                tputLM7Covers1.DefaultCoverPremiumRate = (item.DefaultCoverPremiumRate);
                tputLM7Covers1.LM7Grid = (item.LM7Grid);
                tputLM7Covers1.WCGrid = (item.WCGrid);
                tputLM7Covers1.TPLGrid = (item.TPLGrid);
                tputLM7Covers1.CalculatedPrem = (item.CalculatedPrem);
                tputLM7Covers1.IsAddedToSumIns = (item.IsAddedToSumIns);
                // Each cover gets a new entity object, but string and other reference-typed
                // members point at the same instances the caller sent.
                tputLM7Covers.Add(tputLM7Covers1);
            }

            // TPL covers also use the LM7 cover entity type. The only thing that marks them as TPL
            // is the argument position they are passed in at the data-access call.
            List<OfferFire.TBL_OFFER_LM7COVERDATA> tputTPLCovers = new List<OfferFire.TBL_OFFER_LM7COVERDATA>();
            foreach (ContainerClass.TLM7COVERDATA item in c.TPLCovers)
            {
                OfferFire.TBL_OFFER_LM7COVERDATA tputTPLCovers1 = new OfferFire.TBL_OFFER_LM7COVERDATA();
                tputTPLCovers1.OFFER_LM7COVERDATA_ID = (item.OFFER_LM7COVERDATA_ID);
                tputTPLCovers1.OfferCode = (item.OfferCode);
                tputTPLCovers1.CoverSumInsRate = (item.CoverSumInsRate);
                tputTPLCovers1.CoverPremiumRate = (item.CoverPremiumRate);
                tputTPLCovers1.OFFER_LM7OFFERDATA_ID = (int?)(item.OFFER_LM7OFFERDATA_ID);
                tputTPLCovers1.OFFER_LM7COVERS_ID = (int?)(item.OFFER_LM7COVERS_ID);
                tputTPLCovers1.CoverDesc_EN = (item.CoverDesc_EN);
                tputTPLCovers1.CoverDesc_AR = (item.CoverDesc_AR);
                tputTPLCovers1.CalculatedAmount = (item.CalculatedAmount);
                tputTPLCovers1.CalculatedCoverAmount = (item.CalculatedCoverAmount);
                tputTPLCovers1.CalculatedRiders = (item.CalculatedRiders);
                tputTPLCovers1.Deductible_EN = (item.Deductible_EN);
                tputTPLCovers1.Deductible_AR = (item.Deductible_AR);
                tputTPLCovers1.IsCoverGroupID = (item.IsCoverGroupID);
                tputTPLCovers1.IsRequired = (item.IsRequired);
                tputTPLCovers1.IsEnabled = (item.IsEnabled);
                tputTPLCovers1.IsIncluded = (item.IsIncluded);
                tputTPLCovers1.CovRelatedCover = (item.CovRelatedCover);
                tputTPLCovers1.ToolTipDesc_EN = (item.ToolTipDesc_EN);
                tputTPLCovers1.ToolTipDesc_AR = (item.ToolTipDesc_AR);
                tputTPLCovers1.EnableHelp = (item.EnableHelp);
                tputTPLCovers1.GroupCoverID = (int?)(item.GroupCoverID);
                tputTPLCovers1.CalculatedWCCLass = (item.CalculatedWCCLass);
                tputTPLCovers1.CalculatedTPLCLass = (item.CalculatedTPLCLass);
                tputTPLCovers1.MinCoverAmount = (item.MinCoverAmount);
                tputTPLCovers1.MaxCoverAmount = (item.MaxCoverAmount);
                tputTPLCovers1.DefaultCoverAmount = (item.DefaultCoverAmount);
                tputTPLCovers1.DefaultCoverPremiumRate = (item.DefaultCoverPremiumRate);
                tputTPLCovers1.LM7Grid = (item.LM7Grid);
                tputTPLCovers1.WCGrid = (item.WCGrid);
                tputTPLCovers1.TPLGrid = (item.TPLGrid);
                tputTPLCovers1.CalculatedPrem = (item.CalculatedPrem);
                tputTPLCovers1.IsAddedToSumIns = (item.IsAddedToSumIns);
                tputTPLCovers.Add(tputTPLCovers1);
            }

            // WC covers likewise share the entity type and are told apart only by their argument
            // position in the save call.
            List<OfferFire.TBL_OFFER_LM7COVERDATA> tputWCCovers = new List<OfferFire.TBL_OFFER_LM7COVERDATA>();
            foreach (ContainerClass.TLM7COVERDATA item in c.WCCovers)
            {
                OfferFire.TBL_OFFER_LM7COVERDATA tputWCCovers1 = new OfferFire.TBL_OFFER_LM7COVERDATA();
                tputWCCovers1.OFFER_LM7COVERDATA_ID = (item.OFFER_LM7COVERDATA_ID);
                tputWCCovers1.OfferCode = (item.OfferCode);
                tputWCCovers1.CoverSumInsRate = (item.CoverSumInsRate);
                tputWCCovers1.CoverPremiumRate = (item.CoverPremiumRate);
                tputWCCovers1.OFFER_LM7OFFERDATA_ID = (int?)(item.OFFER_LM7OFFERDATA_ID);
                tputWCCovers1.OFFER_LM7COVERS_ID = (int?)(item.OFFER_LM7COVERS_ID);
                tputWCCovers1.CoverDesc_EN = (item.CoverDesc_EN);
                tputWCCovers1.CoverDesc_AR = (item.CoverDesc_AR);
                tputWCCovers1.CalculatedAmount = (item.CalculatedAmount);
                tputWCCovers1.CalculatedCoverAmount = (item.CalculatedCoverAmount);
                tputWCCovers1.CalculatedRiders = (item.CalculatedRiders);
                tputWCCovers1.Deductible_EN = (item.Deductible_EN);
                tputWCCovers1.Deductible_AR = (item.Deductible_AR);
                tputWCCovers1.IsCoverGroupID = (item.IsCoverGroupID);
                tputWCCovers1.IsRequired = (item.IsRequired);
                tputWCCovers1.IsEnabled = (item.IsEnabled);
                tputWCCovers1.IsIncluded = (item.IsIncluded);
                tputWCCovers1.CovRelatedCover = (item.CovRelatedCover);
                tputWCCovers1.ToolTipDesc_EN = (item.ToolTipDesc_EN);
                tputWCCovers1.ToolTipDesc_AR = (item.ToolTipDesc_AR);
                tputWCCovers1.EnableHelp = (item.EnableHelp);
                tputWCCovers1.GroupCoverID = (int?)(item.GroupCoverID);
                tputWCCovers1.CalculatedWCCLass = (item.CalculatedWCCLass);
                tputWCCovers1.CalculatedTPLCLass = (item.CalculatedTPLCLass);
                tputWCCovers1.MinCoverAmount = (item.MinCoverAmount);
                tputWCCovers1.MaxCoverAmount = (item.MaxCoverAmount);
                tputWCCovers1.DefaultCoverAmount = (item.DefaultCoverAmount);
                tputWCCovers1.DefaultCoverPremiumRate = (item.DefaultCoverPremiumRate);
                tputWCCovers1.LM7Grid = (item.LM7Grid);
                tputWCCovers1.WCGrid = (item.WCGrid);
                tputWCCovers1.TPLGrid = (item.TPLGrid);
                tputWCCovers1.CalculatedPrem = (item.CalculatedPrem);
                tputWCCovers1.IsAddedToSumIns = (item.IsAddedToSumIns);
                tputWCCovers.Add(tputWCCovers1);
            }

            // Clause rows carry only the offer code and keys: their own ID, the offer header ID
            // and the referenced fire clause ID.
            List<OfferFire.TBL_OFFER_DATACLAUSE> tputClauses = new List<OfferFire.TBL_OFFER_DATACLAUSE>();
            foreach (ContainerClass.TLM7ClausesData item in c.Clauses)
            {
                OfferFire.TBL_OFFER_DATACLAUSE tputClauses1 = new OfferFire.TBL_OFFER_DATACLAUSE();
                tputClauses1.OFFER_DATACLAUSES_ID = (item.OFFER_DATACLAUSES_ID);
                tputClauses1.OfferCode = (item.OfferCode);
                tputClauses1.OFFER_LM7OFFERDATA_ID = (int?)(item.OFFER_LM7OFFERDATA_ID);
                tputClauses1.OFFER_FIRECLAUSES_ID = (int?)(item.OFFER_FIRECLAUSES_ID);
                tputClauses.Add(tputClauses1);
            }

            // Premium rows copy the policy text in both languages along with TotalUS, Rate and
            // Premium exactly as supplied. Nothing is recalculated here.
            List<OfferFire.TBL_OFFER_LM7COVERPREMIUM> tputLM7Premiums = new List<OfferFire.TBL_OFFER_LM7COVERPREMIUM>();
            foreach (ContainerClass.TLM7PremiumData item in c.LM7Premium)
            {
                OfferFire.TBL_OFFER_LM7COVERPREMIUM tputLM7Premiums1 = new OfferFire.TBL_OFFER_LM7COVERPREMIUM();
                tputLM7Premiums1.OFFER_LM7COVERPREMIUM_ID = (item.OFFER_LM7COVERPREMIUM_ID);
                tputLM7Premiums1.OfferCode = (item.OfferCode);
                tputLM7Premiums1.OFFER_LM7OFFERDATA_ID = (int?)(item.OFFER_LM7OFFERDATA_ID);
                tputLM7Premiums1.LM7Policy_EN = (item.LM7Policy_EN);
                tputLM7Premiums1.LM7Policy_AR = (item.LM7Policy_AR);
                tputLM7Premiums1.TotalUS = (item.TotalUS);
                tputLM7Premiums1.Rate = (item.Rate);
                tputLM7Premiums1.Premium = (item.Premium);
                tputLM7Premiums.Add(tputLM7Premiums1);
            }

            // Sub-category rows link a cover and an insurance class to the offer. DEFAULT_AMOUNT
            // is cast to long? rather than int? to match its entity property.
            List<OfferFire.TBL_FIRECOVERS_SUB_CATEGORIES_DATA> tputCoversData = new List<OfferFire.TBL_FIRECOVERS_SUB_CATEGORIES_DATA>();
            foreach (ContainerClass.MyFIRECOVERS_SUB_CATEGORIES_DATA item in c.MyFIRECOVERS_SUB_CATEGORIES_DATA)
            {
                OfferFire.TBL_FIRECOVERS_SUB_CATEGORIES_DATA tputCoversData1 = new OfferFire.TBL_FIRECOVERS_SUB_CATEGORIES_DATA();
                tputCoversData1.FIRECOVERS_SUB_CATEGORIES_DATA_ID = (item.FIRECOVERS_SUB_CATEGORIES_DATA_ID);
                tputCoversData1.OFFER_LM7COVERS_ID = (int?)(item.OFFER_LM7COVERS_ID);
                tputCoversData1.OFFER_INSURANCECLASSES_ID = (int?)(item.OFFER_INSURANCECLASSES_ID);
                tputCoversData1.SUB_CATEGORY_DESC_EN = (item.SUB_CATEGORY_DESC_EN);
                tputCoversData1.SUB_CATEGORY_DESC_AR = (item.SUB_CATEGORY_DESC_AR);
                // Unlike the ID fields, this amount goes to a 64-bit nullable property.
                tputCoversData1.DEFAULT_AMOUNT = (long?)(item.DEFAULT_AMOUNT);
                tputCoversData1.OFFER_LM7OFFERDATA_ID = (int?)(item.OFFER_LM7OFFERDATA_ID);
                tputCoversData.Add(tputCoversData1);
            }

            // The only call in this method that reaches the data layer, and it runs only after
            // every mapping loop has finished without an exception. The seven arguments are
            // positional and three of them share one type, so swapping the TPL and WC lists would
            // still compile but hand the covers over in the wrong slots.
            OfferFire.OfferFireDataAccess.Edit_FireOfferShare(tputOfferLM7DATA, tputLM7Covers, tputTPLCovers, tputWCCovers, tputClauses, tputLM7Premiums, tputCoversData);
            // Copies the header ID back onto c after the save, so the reply carries whatever ID
            // value the data layer left on the entity.
            c.OFFER_LM7OFFERDATA_ID = tputOfferLM7DATA.OFFER_LM7OFFERDATA_ID;

            // Returns c itself, not a copy, so every field other than the ID is echoed back
            // exactly as the client sent it.
            returnResponse.My_Result = c;
            returnResponse.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            // Only the message text reaches the client; the exception type and stack trace are
            // dropped. My_Result is not set on this path.
            returnResponse.ExceptionMsg = ex.Message;
        }
        return returnResponse;
    }


    /// <summary>
    /// Loads six lookup collections for a personal-accident offer: nationalities, professions,
    /// covers, coverage sums insured, tariffs and classes. The results are collected into a new
    /// object conFinal rather than into the argument.
    /// </summary>
    public ContainerClass.ContainerClassObj<ContainerClass.Get_PAOffer_Startup_Data> Get_PAOffer_Startup_Data(ContainerClass.Get_PAOffer_Startup_Data t)
    {
        // Passed by ref to all six data-access calls. It is inspected only once, after the last of
        // them has run.
        string errorMessage = "";
        ContainerClass.Get_PAOffer_Startup_Data conFinal = new ContainerClass.Get_PAOffer_Startup_Data();


        ContainerClass.ContainerClassObj<ContainerClass.Get_PAOffer_Startup_Data> returnResponse = new ContainerClass.ContainerClassObj<ContainerClass.Get_PAOffer_Startup_Data>();
        try
        {

            // Same ticket gate as the other operations: active only when the setting is exactly
            // "1", and a missing or empty Ticket ends the call with "Invalid Ticket".
            if (System.Configuration.ConfigurationManager.AppSettings["ENABLE_TICKET"] != null
             && System.Configuration.ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    throw new Exception("Invalid Ticket");
                }

            }

            // Each result is turned into a List with ToList. A null result would make ToList throw
            // ArgumentNullException, which the catch reports through ExceptionMsg.
            conFinal.My_Nationalities = MobileDataAccess.OfferPA.OfferPADataAccess.Get_WorkersNationalities(ref errorMessage).ToList();
            conFinal.My_Professions = MobileDataAccess.OfferPA.OfferPADataAccess.Get_PAProfessions(ref errorMessage).ToList();
            conFinal.My_PACovers = MobileDataAccess.OfferPA.OfferPADataAccess.Get_AllPACovers(ref errorMessage).ToList();
            conFinal.My_PACOVERAGESUMINSURED = MobileDataAccess.OfferPA.OfferPADataAccess.Get_AllPACoverageSumInsured(ref errorMessage).ToList();
            conFinal.My_PATARIF = MobileDataAccess.OfferPA.OfferPADataAccess.Get_AllPATarif(ref errorMessage).ToList();
            conFinal.My_PACLASSES = MobileDataAccess.OfferPA.OfferPADataAccess.Get_AllPAClasses(ref errorMessage).ToList();
            // A non-empty message after the six loads is raised as an exception. conFinal is then
            // never placed in the response, so lists that did load are not returned, and the
            // caller gets only the text.
            if (errorMessage != "") throw new Exception(errorMessage);
            // Reached only when all six loads returned and left errorMessage empty.
            returnResponse.My_Result = conFinal;
            returnResponse.ExceptionMsg = "";

        }
        catch (Exception ex)
        {
            // Both failure routes end here: a ticket failure and an error message reported by the
            // data layer.
            returnResponse.ExceptionMsg = ex.Message;
        }
        return returnResponse;
    }
    /// <summary>
    /// Saves a personal-accident offer and its coverage rows through
    /// OfferPA.OfferPADataAccess.Edit_PAOffer. Edit_PAOfferSharing below maps the same fields in
    /// the same way and differs only in the data-access method it calls, so the two mappings match
    /// only while they are edited together.
    /// </summary>
    public ContainerClass.ContainerClassObj<ContainerClass.OFFER_PAOFFERS> Edit_PAOffer(ContainerClass.OFFER_PAOFFERS c)
    {
        ContainerClass.ContainerClassObj<ContainerClass.OFFER_PAOFFERS> returnResponse = new ContainerClass.ContainerClassObj<ContainerClass.OFFER_PAOFFERS>();
        try
        {

            // Same ticket gate as above; without a valid Ticket query value, nothing below runs.
            if (System.Configuration.ConfigurationManager.AppSettings["ENABLE_TICKET"] != null
                && System.Configuration.ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    throw new Exception("Invalid Ticket");
                }

            }


            returnResponse.ExceptionMsg = "";
            // The offer header is copied field by field. The ID fields and TOTALPREMIUM are cast
            // to int? to fit the entity properties.
            OfferPA.TBL_OFFER_PAOFFER tputOFFER_PAOFFER = new OfferPA.TBL_OFFER_PAOFFER();
            tputOFFER_PAOFFER.OFFER_PAOFFERS_ID = (c.OFFER_PAOFFERS_ID);
            tputOFFER_PAOFFER.OFFER_CODE = (c.OFFER_CODE);
            tputOFFER_PAOFFER.OFFER_SERIAL = (c.OFFER_SERIAL);
            tputOFFER_PAOFFER.POLICY_HOLDER_TITLE = (c.POLICY_HOLDER_TITLE);
            tputOFFER_PAOFFER.POLICY_HOLDER_NAME = (c.POLICY_HOLDER_NAME);
            tputOFFER_PAOFFER.POLICY_HOLDER_ADDRESS = (c.POLICY_HOLDER_ADDRESS);
            tputOFFER_PAOFFER.POLICY_HOLDER_TELEPHONE = (c.POLICY_HOLDER_TELEPHONE);
            tputOFFER_PAOFFER.POLICY_HOLDER_GENDER = (c.POLICY_HOLDER_GENDER);
            tputOFFER_PAOFFER.POLICY_HOLDER_EMAIL = (c.POLICY_HOLDER_EMAIL);
            tputOFFER_PAOFFER.POLICY_HOLDER_POBOX = (c.POLICY_HOLDER_POBOX);
            tputOFFER_PAOFFER.INSURED_NAME = (c.INSURED_NAME);
            tputOFFER_PAOFFER.INSURED_BIRTHDATE = (c.INSURED_BIRTHDATE);
            tputOFFER_PAOFFER.WORKERSNATIONALITY_ID = (int?)(c.WORKERSNATIONALITY_ID);
            tputOFFER_PAOFFER.INSURED_IDCARD = (c.INSURED_IDCARD);
            tputOFFER_PAOFFER.INSURED_GENDER = (c.INSURED_GENDER);
            tputOFFER_PAOFFER.PAOCCUPATIONS_ID = (int?)(c.PAOCCUPATIONS_ID);
            tputOFFER_PAOFFER.EMPLOYEE_STATUS = (c.EMPLOYEE_STATUS);
            tputOFFER_PAOFFER.TOTALPREMIUM = (int?)(c.TOTALPREMIUM);
            tputOFFER_PAOFFER.ENTRY_USER_ID = (c.ENTRY_USER_ID);
            tputOFFER_PAOFFER.SUBUSERS_ID = (int?)(c.SUBUSERS_ID);
            // A null PACovers throws inside the foreach and is reported through ExceptionMsg. An
            // empty collection passes an empty coverage list to the data layer.
            List<OfferPA.TBL_OFFER_PACOVERAGEDATA> tputPACovers = new List<OfferPA.TBL_OFFER_PACOVERAGEDATA>();
            foreach (ContainerClass.PACovers item in c.PACovers)
            {
                OfferPA.TBL_OFFER_PACOVERAGEDATA tputPACovers1 = new OfferPA.TBL_OFFER_PACOVERAGEDATA();
                tputPACovers1.OFFER_PACOVERAGEDATA_ID = (item.OFFER_PACOVERAGEDATA_ID);
                tputPACovers1.CoverDesc_EN = (item.CoverDesc_EN);
                tputPACovers1.CoverDesc_AR = (item.CoverDesc_AR);
                tputPACovers1.CalculatedSumInsured = (item.CalculatedSumInsured);
                tputPACovers1.DeductibleDesc_EN = (item.DeductibleDesc_EN);
                tputPACovers1.DeductibleDesc_AR = (item.DeductibleDesc_AR);
                tputPACovers1.CalculatedPrem = (int?)(item.CalculatedPrem);
                tputPACovers1.OFFER_PAOFFERS_ID = (int?)(item.OFFER_PAOFFERS_ID);
                tputPACovers1.BasicCover = (item.BasicCover);
                tputPACovers1.OFFER_PACOVERS_ID = (int?)(item.OFFER_PACOVERS_ID);
                tputPACovers1.RelatedCover = (int?)(item.RelatedCover);
                tputPACovers1.CoverRelatedCover = (int?)(item.CoverRelatedCover);
                tputPACovers1.AdditionalSumInsured = (item.AdditionalSumInsured);
                tputPACovers1.IsChecked = (item.IsChecked);
                tputPACovers1.Rate = (item.Rate);
                // No cover is filtered out here. IsChecked is copied as a value, and unchecked
                // covers are passed along with checked ones.
                tputPACovers.Add(tputPACovers1);
            }
            // The header and the coverage list go to the data layer in one call. The ID is read
            // back only after that call returns.
            OfferPA.OfferPADataAccess.Edit_PAOffer(tputOFFER_PAOFFER, tputPACovers);
            // Copies the offer ID back onto c, so the client receives the ID value the data layer
            // left on the entity.
            c.OFFER_PAOFFERS_ID = tputOFFER_PAOFFER.OFFER_PAOFFERS_ID;

            // The caller's own object is returned, with only the ID updated by this method.
            returnResponse.My_Result = c;
            returnResponse.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            // As in the other operations, errors surface only as message text, and My_Result is
            // not set.
            returnResponse.ExceptionMsg = ex.Message;
        }
        return returnResponse;
    }
    /// <summary>
    /// Same ticket gate, input mapping and response shape as Edit_PAOffer. The only difference is
    /// that the entities are passed to OfferPA.OfferPADataAccess.Edit_PAOfferSharing.
    /// </summary>
    public ContainerClass.ContainerClassObj<ContainerClass.OFFER_PAOFFERS> Edit_PAOfferSharing(ContainerClass.OFFER_PAOFFERS c)
    {
        ContainerClass.ContainerClassObj<ContainerClass.OFFER_PAOFFERS> returnResponse = new ContainerClass.ContainerClassObj<ContainerClass.OFFER_PAOFFERS>();
        try
        {

            // Active only when ENABLE_TICKET is exactly "1"; otherwise the request goes straight
            // to the mapping.
            if (System.Configuration.ConfigurationManager.AppSettings["ENABLE_TICKET"] != null
                && System.Configuration.ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    throw new Exception("Invalid Ticket");
                }

            }


            returnResponse.ExceptionMsg = "";
            // Header mapping identical to Edit_PAOffer, including the int? casts on IDs and
            // TOTALPREMIUM.
            OfferPA.TBL_OFFER_PAOFFER tputOFFER_PAOFFER = new OfferPA.TBL_OFFER_PAOFFER();
            tputOFFER_PAOFFER.OFFER_PAOFFERS_ID = (c.OFFER_PAOFFERS_ID);
            tputOFFER_PAOFFER.OFFER_CODE = (c.OFFER_CODE);
            tputOFFER_PAOFFER.OFFER_SERIAL = (c.OFFER_SERIAL);
            tputOFFER_PAOFFER.POLICY_HOLDER_TITLE = (c.POLICY_HOLDER_TITLE);
            tputOFFER_PAOFFER.POLICY_HOLDER_NAME = (c.POLICY_HOLDER_NAME);
            tputOFFER_PAOFFER.POLICY_HOLDER_ADDRESS = (c.POLICY_HOLDER_ADDRESS);
            tputOFFER_PAOFFER.POLICY_HOLDER_TELEPHONE = (c.POLICY_HOLDER_TELEPHONE);
            tputOFFER_PAOFFER.POLICY_HOLDER_GENDER = (c.POLICY_HOLDER_GENDER);
            tputOFFER_PAOFFER.POLICY_HOLDER_EMAIL = (c.POLICY_HOLDER_EMAIL);
            tputOFFER_PAOFFER.POLICY_HOLDER_POBOX = (c.POLICY_HOLDER_POBOX);
            tputOFFER_PAOFFER.INSURED_NAME = (c.INSURED_NAME);
            tputOFFER_PAOFFER.INSURED_BIRTHDATE = (c.INSURED_BIRTHDATE);
            tputOFFER_PAOFFER.WORKERSNATIONALITY_ID = (int?)(c.WORKERSNATIONALITY_ID);
            tputOFFER_PAOFFER.INSURED_IDCARD = (c.INSURED_IDCARD);
            tputOFFER_PAOFFER.INSURED_GENDER = (c.INSURED_GENDER);
            tputOFFER_PAOFFER.PAOCCUPATIONS_ID = (int?)(c.PAOCCUPATIONS_ID);
            tputOFFER_PAOFFER.EMPLOYEE_STATUS = (c.EMPLOYEE_STATUS);
            tputOFFER_PAOFFER.TOTALPREMIUM = (int?)(c.TOTALPREMIUM);
            tputOFFER_PAOFFER.ENTRY_USER_ID = (c.ENTRY_USER_ID);
            tputOFFER_PAOFFER.SUBUSERS_ID = (int?)(c.SUBUSERS_ID);
            // Coverage mapping identical to Edit_PAOffer. A null PACovers is reported through
            // ExceptionMsg, and an empty one yields an empty list.
            List<OfferPA.TBL_OFFER_PACOVERAGEDATA> tputPACovers = new List<OfferPA.TBL_OFFER_PACOVERAGEDATA>();
            foreach (ContainerClass.PACovers item in c.PACovers)
            {
                OfferPA.TBL_OFFER_PACOVERAGEDATA tputPACovers1 = new OfferPA.TBL_OFFER_PACOVERAGEDATA();
                tputPACovers1.OFFER_PACOVERAGEDATA_ID = (item.OFFER_PACOVERAGEDATA_ID);
                tputPACovers1.CoverDesc_EN = (item.CoverDesc_EN);
                tputPACovers1.CoverDesc_AR = (item.CoverDesc_AR);
                tputPACovers1.CalculatedSumInsured = (item.CalculatedSumInsured);
                tputPACovers1.DeductibleDesc_EN = (item.DeductibleDesc_EN);
                tputPACovers1.DeductibleDesc_AR = (item.DeductibleDesc_AR);
                tputPACovers1.CalculatedPrem = (int?)(item.CalculatedPrem);
                tputPACovers1.OFFER_PAOFFERS_ID = (int?)(item.OFFER_PAOFFERS_ID);
                tputPACovers1.BasicCover = (item.BasicCover);
                tputPACovers1.OFFER_PACOVERS_ID = (int?)(item.OFFER_PACOVERS_ID);
                tputPACovers1.RelatedCover = (int?)(item.RelatedCover);
                tputPACovers1.CoverRelatedCover = (int?)(item.CoverRelatedCover);
                tputPACovers1.AdditionalSumInsured = (item.AdditionalSumInsured);
                tputPACovers1.IsChecked = (item.IsChecked);
                tputPACovers1.Rate = (item.Rate);
                tputPACovers.Add(tputPACovers1);
            }
            // The one line that differs from Edit_PAOffer: the same entities are passed to the
            // sharing variant of the data-access method.
            OfferPA.OfferPADataAccess.Edit_PAOfferSharing(tputOFFER_PAOFFER, tputPACovers);
            // Copies the ID back after the call, so the reply reflects the ID value left on the
            // header entity.
            c.OFFER_PAOFFERS_ID = tputOFFER_PAOFFER.OFFER_PAOFFERS_ID;

            returnResponse.My_Result = c;
            returnResponse.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            // The failure message is the only output on this path. The ID copy above is skipped
            // when the data-access call throws.
            returnResponse.ExceptionMsg = ex.Message;
        }
        return returnResponse;
    }
}
