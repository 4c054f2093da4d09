/*
 * Exposes three fire-offer operations of the WCF service, each wrapping its result in a
 * ContainerClassObj that carries either the data in My_Result or an error text in ExceptionMsg.
 * Each operation first runs the same optional ticket check, driven by the ENABLE_TICKET app
 * setting and the Ticket query-string value. It then calls static methods of OfferFireDataAccess.
 * Two operations only read: startup lookup lists, and class-specific clauses, conditions, covers
 * and premium descriptions for one insurance class. Edit_FireOffer copies an incoming offer and
 * all its child collections into table entity objects and hands them to the data layer in one
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Configuration;
using System.Web;
using MobileDataAccess.ContainerClass;
using MobileDataAccess.OfferFire;

public partial class Service : IService {
    /// <summary>
    /// Gathers every lookup list a client needs before building a fire offer, as one response.
    /// Errors are collected two ways: thrown exceptions, and the ExceptionStr text that most
    /// data-access calls fill by reference. Either one ends in ExceptionMsg being set and My_Result
    /// being left unassigned by this method. The method returns the container on both paths and
    /// does not rethrow.
    /// </summary>
    public ContainerClassObj<Get_FireOffer_Startup_Data> Get_FireOffer_Startup_Data(Marine_Startup_Data t)
    {
        // Shared by reference across the data-access calls below and checked only once, after all
        // of them have run.
        string ExceptionStr = "";
        Get_FireOffer_Startup_Data aNew_Get_FireOffer_StartupData = new Get_FireOffer_Startup_Data();
        ContainerClassObj<Get_FireOffer_Startup_Data> aContainerClassObj = new ContainerClassObj<Get_FireOffer_Startup_Data>();
        string RData = string.Empty;
        try
        {
            // The ticket check runs only when the setting is exactly "1". A missing setting, "0"
            // or any other value skips it entirely.
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                // A missing or empty Ticket value throws "Invalid Ticket". Because this sits
                // inside the try, the caller gets that text in ExceptionMsg rather than a service
                // fault. HttpContext.Current is only available to WCF code running in ASP.NET
                // compatibility mode; without it this line throws NullReferenceException, which is
                // also caught.
                if (HttpContext.Current.Request.QueryString["Ticket"] != null && HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    // If CheckTicket throws, the catch turns its message into ExceptionMsg and no
                    // lookup data is loaded.
                    CheckTicket(HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                    throw new Exception("Invalid Ticket");
            }
            // ToList enumerates each result here, inside the try. As a result, a failure while
            // reading rows is caught below rather than surfacing later during serialization.
            aNew_Get_FireOffer_StartupData.My_WCClASSESRATE = OfferFireDataAccess.Get_AllWCClasseRate(ref ExceptionStr).ToList();
            aNew_Get_FireOffer_StartupData.My_ARCHITECTDEBRIS = OfferFireDataAccess.Get_AllArchitectDebris(ref ExceptionStr).ToList();
            aNew_Get_FireOffer_StartupData.My_WCClASSESSUMINSURED = OfferFireDataAccess.Get_AllWCClassSumInsured(ref ExceptionStr).ToList();
            aNew_Get_FireOffer_StartupData.My_ELEVATORPREM = OfferFireDataAccess.Get_AllElevatorPrem(ref ExceptionStr).ToList();
            aNew_Get_FireOffer_StartupData.My_PARKINGPREM = OfferFireDataAccess.Get_AllParkingPrem(ref ExceptionStr).ToList();
            aNew_Get_FireOffer_StartupData.My_INSURANCECLASSES = OfferFireDataAccess.Get_AllInsuranceClasses(ref ExceptionStr).ToList();
            aNew_Get_FireOffer_StartupData.My_FIRE_BUILDING_TYPE = OfferFireDataAccess.Get_AllFIREBUILDINGTYPE(ref ExceptionStr).ToList();
            aNew_Get_FireOffer_StartupData.My_FIRECOVERS_SUB_CATEGORIES = OfferFireDataAccess.Get_AllFIRECOVERSSUBCATEGORIES(ref ExceptionStr).ToList();
            // This call, unlike the eight above, takes no ExceptionStr. It can report failure only
            // by throwing.
            aNew_Get_FireOffer_StartupData.My_WORKMENMINPREM = OfferFireDataAccess.Get_AllWorkerMinPremium().ToList();    
            // The single check after all the loads means one failing lookup discards every list
            // already loaded. The whole response then becomes an error.
            if (ExceptionStr != "") throw new Exception(ExceptionStr);
            aContainerClassObj.My_Result = aNew_Get_FireOffer_StartupData;
            aContainerClassObj.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            // Only the message is kept; the exception type and stack trace are not returned to the
            // caller.
            aContainerClassObj.ExceptionMsg = ex.Message;
        }
        // The container is always returned. Callers must test ExceptionMsg for a non-empty value
        // before using My_Result.
        return aContainerClassObj;
    }

    /// <summary>
    /// Loads the class-dependent data for the insurance class identified by
    /// t.OFFER_INSURANCECLASSES_ID. This covers clauses, particular conditions, covers and premium
    /// descriptions, all keyed by that same ID. The request type doubles as the response type, but
    /// a fresh instance is filled and returned. There is no ExceptionStr here, so only thrown
    /// exceptions, including a NullReferenceException for a null t, produce an error message.
    /// </summary>
    public ContainerClassObj<Get_FireOffer_Data_By_ClassID> Get_FireOffer_Data_By_ClassID(Get_FireOffer_Data_By_ClassID t)
    {
        Get_FireOffer_Data_By_ClassID aNew_Get_FireOffer_Data_By_ClassID = new Get_FireOffer_Data_By_ClassID();
        ContainerClassObj<Get_FireOffer_Data_By_ClassID> aContainerClassObj = new ContainerClassObj<Get_FireOffer_Data_By_ClassID>();
        string RData = string.Empty;
        try
        {
            // Same ticket gate as the startup call: active only when ENABLE_TICKET is "1", with a
            // missing or empty Ticket reported as "Invalid Ticket".
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (HttpContext.Current.Request.QueryString["Ticket"] != null && HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                    throw new Exception("Invalid Ticket");
            }
            // All four queries use the same class ID. An ID that matches nothing yields whatever
            // the data layer returns for no rows, not an error from this method.
            aNew_Get_FireOffer_Data_By_ClassID.My_FIRECLAUSES = OfferFireDataAccess.Get_AllClausesByClasseID(t.OFFER_INSURANCECLASSES_ID).ToList();
            // Stored as returned by the data layer, without a ToList call.
            aNew_Get_FireOffer_Data_By_ClassID.My_INSCLASSESCOND = OfferFireDataAccess.Get_AllParticularConditionsByClasseID(t.OFFER_INSURANCECLASSES_ID);
            aNew_Get_FireOffer_Data_By_ClassID.My_FireCovers = OfferFireDataAccess.Get_AllCoverDataByClasseID(t.OFFER_INSURANCECLASSES_ID).ToList();
            aNew_Get_FireOffer_Data_By_ClassID.My_TLM7PremiumDesc = OfferFireDataAccess.Get_AllPremiumDesc(t.OFFER_INSURANCECLASSES_ID).ToList();
            // Reached only if all four loads succeeded, so a partially filled object is never
            // placed in My_Result.
            aContainerClassObj.My_Result = aNew_Get_FireOffer_Data_By_ClassID;
            aContainerClassObj.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            // On failure My_Result is not assigned here, and ExceptionMsg carries the exception
            // text.
            aContainerClassObj.ExceptionMsg = ex.Message;
        }
        return aContainerClassObj;
    }

    /// <summary>
    /// Saves a fire offer. It first maps the incoming TLM7OfferData and its six child collections
    /// onto table entity types, then passes them all to OfferFireDataAccess.Edit_FireOffer in a
    /// single call. Every mapping loop runs before that call. A null child collection therefore
    /// throws in its foreach and reaches the catch before anything is handed to the data layer. On
    /// success the same input object is returned, with its offer ID refreshed from the entity.
    /// </summary>
    public ContainerClassObj<TLM7OfferData> Edit_FireOffer(TLM7OfferData aTLM7OfferData)
    {
        ContainerClassObj<TLM7OfferData> aContainerClassObj = new ContainerClassObj<TLM7OfferData>();
        string RData = string.Empty;
        try
        {
            // Ticket gate identical to the read operations. A failure here stops the edit before
            // any mapping or persistence.
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (HttpContext.Current.Request.QueryString["Ticket"] != null && HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                    throw new Exception("Invalid Ticket");
            }
            // Cleared early and again after the save. Any exception path overwrites it with the
            // exception message.
            aContainerClassObj.ExceptionMsg = "";
            // Header row of the offer: a property-by-property copy of the incoming offer's scalar
            // fields. Fields of TLM7OfferData not listed here are not passed on to the data layer.
            TBL_OFFER_LM7OFFERDATA aTBL_OFFER_LM7OFFERDATA = new TBL_OFFER_LM7OFFERDATA();
            aTBL_OFFER_LM7OFFERDATA.OFFER_LM7OFFERDATA_ID = aTLM7OfferData.OFFER_LM7OFFERDATA_ID;
            aTBL_OFFER_LM7OFFERDATA.OfferCode = aTLM7OfferData.OfferCode;
            aTBL_OFFER_LM7OFFERDATA.InsuredName = aTLM7OfferData.InsuredName;
            aTBL_OFFER_LM7OFFERDATA.InsuredAddress = aTLM7OfferData.InsuredAddress;
            aTBL_OFFER_LM7OFFERDATA.FirstMobile = aTLM7OfferData.FirstMobile;
            aTBL_OFFER_LM7OFFERDATA.SecondMobile = aTLM7OfferData.SecondMobile;
            aTBL_OFFER_LM7OFFERDATA.InsuredMail = aTLM7OfferData.InsuredMail;
            aTBL_OFFER_LM7OFFERDATA.SubjectDesc = aTLM7OfferData.SubjectDesc;
            aTBL_OFFER_LM7OFFERDATA.OFFER_INSURANCECLASSES_ID = aTLM7OfferData.OFFER_INSURANCECLASSES_ID;
            aTBL_OFFER_LM7OFFERDATA.BrokerCode = aTLM7OfferData.BrokerCode;
            aTBL_OFFER_LM7OFFERDATA.AgentCode = aTLM7OfferData.AgentCode;
            aTBL_OFFER_LM7OFFERDATA.OfferDate = aTLM7OfferData.OfferDate;
            aTBL_OFFER_LM7OFFERDATA.OfferPeriod = aTLM7OfferData.OfferPeriod;
            aTBL_OFFER_LM7OFFERDATA.TotRiders = aTLM7OfferData.TotRiders;
            aTBL_OFFER_LM7OFFERDATA.TotOptCovers = aTLM7OfferData.TotOptCovers;
            aTBL_OFFER_LM7OFFERDATA.ToBrokerName = aTLM7OfferData.ToBrokerName;
            aTBL_OFFER_LM7OFFERDATA.ParticularConditions = aTLM7OfferData.ParticularConditions;
           
            aTBL_OFFER_LM7OFFERDATA.ENTRY_USER_ID = aTLM7OfferData.ENTRY_USER_ID;
            aTBL_OFFER_LM7OFFERDATA.SUBUSERS_ID = aTLM7OfferData.SUBUSERS_ID;
            // Main cover rows. Each TLM7COVERDATA becomes one TBL_OFFER_LM7COVERDATA with the same
            // field set. A property added to the cover type must be copied in this loop and in the
            // TPL and WC loops below, or it will be dropped for that group.
            List<TBL_OFFER_LM7COVERDATA> aTBL_OFFER_LM7COVERDATA_List = new List<TBL_OFFER_LM7COVERDATA>();
            TBL_OFFER_LM7COVERDATA aTBL_OFFER_LM7COVERDATA;
            // An empty LM7Covers yields an empty list, which is still passed to the data layer. A
            // null one throws here.
            foreach (TLM7COVERDATA aTLM7COVERDATA in aTLM7OfferData.LM7Covers)
            {
                aTBL_OFFER_LM7COVERDATA = new TBL_OFFER_LM7COVERDATA();
                aTBL_OFFER_LM7COVERDATA.OFFER_LM7COVERDATA_ID = aTLM7COVERDATA.OFFER_LM7COVERDATA_ID;
                aTBL_OFFER_LM7COVERDATA.OfferCode = aTLM7COVERDATA.OfferCode;
                aTBL_OFFER_LM7COVERDATA.CoverSumInsRate = aTLM7COVERDATA.CoverSumInsRate;
                aTBL_OFFER_LM7COVERDATA.CoverPremiumRate = aTLM7COVERDATA.CoverPremiumRate;
                aTBL_OFFER_LM7COVERDATA.OFFER_LM7OFFERDATA_ID = aTLM7COVERDATA.OFFER_LM7OFFERDATA_ID;
                aTBL_OFFER_LM7COVERDATA.OFFER_LM7COVERS_ID = aTLM7COVERDATA.OFFER_LM7COVERS_ID;
                aTBL_OFFER_LM7COVERDATA.CoverDesc_EN = aTLM7COVERDATA.CoverDesc_EN;
                aTBL_OFFER_LM7COVERDATA.CoverDesc_AR = aTLM7COVERDATA.CoverDesc_AR;
                aTBL_OFFER_LM7COVERDATA.CalculatedAmount = aTLM7COVERDATA.CalculatedAmount;
                aTBL_OFFER_LM7COVERDATA.CalculatedCoverAmount = aTLM7COVERDATA.CalculatedCoverAmount;
                aTBL_OFFER_LM7COVERDATA.CalculatedRiders = aTLM7COVERDATA.CalculatedRiders;
                aTBL_OFFER_LM7COVERDATA.Deductible_EN = aTLM7COVERDATA.Deductible_EN;
                aTBL_OFFER_LM7COVERDATA.Deductible_AR = aTLM7COVERDATA.Deductible_AR;
                aTBL_OFFER_LM7COVERDATA.IsCoverGroupID = aTLM7COVERDATA.IsCoverGroupID;
                aTBL_OFFER_LM7COVERDATA.IsRequired = aTLM7COVERDATA.IsRequired;
                aTBL_OFFER_LM7COVERDATA.IsEnabled = aTLM7COVERDATA.IsEnabled;
                aTBL_OFFER_LM7COVERDATA.IsIncluded = aTLM7COVERDATA.IsIncluded;
                aTBL_OFFER_LM7COVERDATA.CovRelatedCover = aTLM7COVERDATA.CovRelatedCover;
                aTBL_OFFER_LM7COVERDATA.ToolTipDesc_EN = aTLM7COVERDATA.ToolTipDesc_EN;
                aTBL_OFFER_LM7COVERDATA.ToolTipDesc_AR = aTLM7COVERDATA.ToolTipDesc_AR;
                aTBL_OFFER_LM7COVERDATA.EnableHelp = aTLM7COVERDATA.EnableHelp;
                aTBL_OFFER_LM7COVERDATA.GroupCoverID = aTLM7COVERDATA.GroupCoverID;
                aTBL_OFFER_LM7COVERDATA.CalculatedWCCLass = aTLM7COVERDATA.CalculatedWCCLass;
                aTBL_OFFER_LM7COVERDATA.CalculatedTPLCLass = aTLM7COVERDATA.CalculatedTPLCLass;
                aTBL_OFFER_LM7COVERDATA.MinCoverAmount = aTLM7COVERDATA.MinCoverAmount;
                aTBL_OFFER_LM7COVERDATA.MaxCoverAmount = aTLM7COVERDATA.MaxCoverAmount;
                aTBL_OFFER_LM7COVERDATA.DefaultCoverAmount = aTLM7COVERDATA.DefaultCoverAmount;
                aTBL_OFFER_LM7COVERDATA.DefaultCoverPremiumRate = aTLM7COVERDATA.DefaultCoverPremiumRate;
                aTBL_OFFER_LM7COVERDATA.LM7Grid = aTLM7COVERDATA.LM7Grid;
                aTBL_OFFER_LM7COVERDATA.WCGrid = aTLM7COVERDATA.WCGrid;
                aTBL_OFFER_LM7COVERDATA.TPLGrid = aTLM7COVERDATA.TPLGrid;
                aTBL_OFFER_LM7COVERDATA.CalculatedPrem = aTLM7COVERDATA.CalculatedPrem;
                aTBL_OFFER_LM7COVERDATA.IsAddedToSumIns = aTLM7COVERDATA.IsAddedToSumIns;
                aTBL_OFFER_LM7COVERDATA_List.Add(aTBL_OFFER_LM7COVERDATA);
            }
          
           

            // TPL cover rows use the same entity type as the main covers. This method adds no
            // marker to tell the groups apart; the group is carried only by which argument
            // position the list is passed in.
            List<TBL_OFFER_LM7COVERDATA> aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA_List = new List<TBL_OFFER_LM7COVERDATA>();
            TBL_OFFER_LM7COVERDATA aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA;
            // Iterates TPLCovers with the identical field mapping used for LM7Covers.
            foreach (TLM7COVERDATA aTLM7COVERDATA in aTLM7OfferData.TPLCovers)
            {
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA = new TBL_OFFER_LM7COVERDATA();
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.OFFER_LM7COVERDATA_ID = aTLM7COVERDATA.OFFER_LM7COVERDATA_ID;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.OfferCode = aTLM7COVERDATA.OfferCode;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.CoverSumInsRate = aTLM7COVERDATA.CoverSumInsRate;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.CoverPremiumRate = aTLM7COVERDATA.CoverPremiumRate;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.OFFER_LM7OFFERDATA_ID = aTLM7COVERDATA.OFFER_LM7OFFERDATA_ID;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.OFFER_LM7COVERS_ID = aTLM7COVERDATA.OFFER_LM7COVERS_ID;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.CoverDesc_EN = aTLM7COVERDATA.CoverDesc_EN;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.CoverDesc_AR = aTLM7COVERDATA.CoverDesc_AR;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.CalculatedAmount = aTLM7COVERDATA.CalculatedAmount;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.CalculatedCoverAmount = aTLM7COVERDATA.CalculatedCoverAmount;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.CalculatedRiders = aTLM7COVERDATA.CalculatedRiders;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.Deductible_EN = aTLM7COVERDATA.Deductible_EN;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.Deductible_AR = aTLM7COVERDATA.Deductible_AR;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.IsCoverGroupID = aTLM7COVERDATA.IsCoverGroupID;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.IsRequired = aTLM7COVERDATA.IsRequired;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.IsEnabled = aTLM7COVERDATA.IsEnabled;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.IsIncluded = aTLM7COVERDATA.IsIncluded;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.CovRelatedCover = aTLM7COVERDATA.CovRelatedCover;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.ToolTipDesc_EN = aTLM7COVERDATA.ToolTipDesc_EN;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.ToolTipDesc_AR = aTLM7COVERDATA.ToolTipDesc_AR;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.EnableHelp = aTLM7COVERDATA.EnableHelp;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.GroupCoverID = aTLM7COVERDATA.GroupCoverID;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.CalculatedWCCLass = aTLM7COVERDATA.CalculatedWCCLass;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.CalculatedTPLCLass = aTLM7COVERDATA.CalculatedTPLCLass;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.MinCoverAmount = aTLM7COVERDATA.MinCoverAmount;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.MaxCoverAmount = aTLM7COVERDATA.MaxCoverAmount;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.DefaultCoverAmount = aTLM7COVERDATA.DefaultCoverAmount;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.DefaultCoverPremiumRate = aTLM7COVERDATA.DefaultCoverPremiumRate;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.LM7Grid = aTLM7COVERDATA.LM7Grid;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.WCGrid = aTLM7COVERDATA.WCGrid;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.TPLGrid = aTLM7COVERDATA.TPLGrid;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.CalculatedPrem = aTLM7COVERDATA.CalculatedPrem;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA.IsAddedToSumIns = aTLM7COVERDATA.IsAddedToSumIns;
                aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA_List.Add(aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA);
            }
          

            // WC cover rows, again of the same entity type. Swapping any two of the three cover
            // lists in the final call would still compile but send rows to the wrong group.
            List<TBL_OFFER_LM7COVERDATA> aTBL_OFFER_LM7COVERDATA_WCCOVERDATA_List = new List<TBL_OFFER_LM7COVERDATA>();
            TBL_OFFER_LM7COVERDATA aTBL_OFFER_LM7COVERDATA_WCCOVERDATA;
            // Iterates WCCovers with the identical field mapping used for the other two cover
            // groups.
            foreach (TLM7COVERDATA aTLM7COVERDATA in aTLM7OfferData.WCCovers)
            {
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA = new TBL_OFFER_LM7COVERDATA();
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.OFFER_LM7COVERDATA_ID = aTLM7COVERDATA.OFFER_LM7COVERDATA_ID;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.OfferCode = aTLM7COVERDATA.OfferCode;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.CoverSumInsRate = aTLM7COVERDATA.CoverSumInsRate;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.CoverPremiumRate = aTLM7COVERDATA.CoverPremiumRate;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.OFFER_LM7OFFERDATA_ID = aTLM7COVERDATA.OFFER_LM7OFFERDATA_ID;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.OFFER_LM7COVERS_ID = aTLM7COVERDATA.OFFER_LM7COVERS_ID;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.CoverDesc_EN = aTLM7COVERDATA.CoverDesc_EN;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.CoverDesc_AR = aTLM7COVERDATA.CoverDesc_AR;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.CalculatedAmount = aTLM7COVERDATA.CalculatedAmount;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.CalculatedCoverAmount = aTLM7COVERDATA.CalculatedCoverAmount;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.CalculatedRiders = aTLM7COVERDATA.CalculatedRiders;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.Deductible_EN = aTLM7COVERDATA.Deductible_EN;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.Deductible_AR = aTLM7COVERDATA.Deductible_AR;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.IsCoverGroupID = aTLM7COVERDATA.IsCoverGroupID;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.IsRequired = aTLM7COVERDATA.IsRequired;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.IsEnabled = aTLM7COVERDATA.IsEnabled;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.IsIncluded = aTLM7COVERDATA.IsIncluded;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.CovRelatedCover = aTLM7COVERDATA.CovRelatedCover;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.ToolTipDesc_EN = aTLM7COVERDATA.ToolTipDesc_EN;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.ToolTipDesc_AR = aTLM7COVERDATA.ToolTipDesc_AR;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.EnableHelp = aTLM7COVERDATA.EnableHelp;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.GroupCoverID = aTLM7COVERDATA.GroupCoverID;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.CalculatedWCCLass = aTLM7COVERDATA.CalculatedWCCLass;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.CalculatedTPLCLass = aTLM7COVERDATA.CalculatedTPLCLass;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.MinCoverAmount = aTLM7COVERDATA.MinCoverAmount;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.MaxCoverAmount = aTLM7COVERDATA.MaxCoverAmount;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.DefaultCoverAmount = aTLM7COVERDATA.DefaultCoverAmount;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.DefaultCoverPremiumRate = aTLM7COVERDATA.DefaultCoverPremiumRate;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.LM7Grid = aTLM7COVERDATA.LM7Grid;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.WCGrid = aTLM7COVERDATA.WCGrid;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.TPLGrid = aTLM7COVERDATA.TPLGrid;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.CalculatedPrem = aTLM7COVERDATA.CalculatedPrem;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA.IsAddedToSumIns = aTLM7COVERDATA.IsAddedToSumIns;
                aTBL_OFFER_LM7COVERDATA_WCCOVERDATA_List.Add(aTBL_OFFER_LM7COVERDATA_WCCOVERDATA);
            }
          
            // Clause rows carry only link data: their own ID, the offer code, the offer ID and the
            // selected fire clause ID. No clause text is copied.
            List<TBL_OFFER_DATACLAUSE> aTBL_OFFER_DATACLAUSE_List = new List<TBL_OFFER_DATACLAUSE>();
            TBL_OFFER_DATACLAUSE aTBL_OFFER_DATACLAUSE;
            // One entity per selected clause, in the order the client sent them.
            foreach (TLM7ClausesData aTLM7ClausesData in aTLM7OfferData.Clauses)
            {
                aTBL_OFFER_DATACLAUSE = new TBL_OFFER_DATACLAUSE();
                aTBL_OFFER_DATACLAUSE.OFFER_DATACLAUSES_ID = aTLM7ClausesData.OFFER_DATACLAUSES_ID;
                aTBL_OFFER_DATACLAUSE.OfferCode = aTLM7ClausesData.OfferCode;
                aTBL_OFFER_DATACLAUSE.OFFER_LM7OFFERDATA_ID = aTLM7ClausesData.OFFER_LM7OFFERDATA_ID;
                aTBL_OFFER_DATACLAUSE.OFFER_FIRECLAUSES_ID = aTLM7ClausesData.OFFER_FIRECLAUSES_ID;
                aTBL_OFFER_DATACLAUSE_List.Add(aTBL_OFFER_DATACLAUSE);
            }

            
            // Premium rows: a policy description in two languages plus TotalUS, Rate and Premium,
            // copied as given. Nothing is recalculated in this method.
            List<TBL_OFFER_LM7COVERPREMIUM> aTBL_OFFER_LM7COVERPREMIUM_List = new List<TBL_OFFER_LM7COVERPREMIUM>();
            TBL_OFFER_LM7COVERPREMIUM aTBL_OFFER_LM7COVERPREMIUM;
            // Each TLM7PremiumData becomes one TBL_OFFER_LM7COVERPREMIUM.
            foreach (TLM7PremiumData aTLM7PremiumData in aTLM7OfferData.LM7Premium)
            {
                aTBL_OFFER_LM7COVERPREMIUM=new TBL_OFFER_LM7COVERPREMIUM();
                aTBL_OFFER_LM7COVERPREMIUM.OFFER_LM7COVERPREMIUM_ID = aTLM7PremiumData.OFFER_LM7COVERPREMIUM_ID;
                aTBL_OFFER_LM7COVERPREMIUM.OfferCode = aTLM7PremiumData.OfferCode;
                aTBL_OFFER_LM7COVERPREMIUM.OFFER_LM7OFFERDATA_ID = aTLM7PremiumData.OFFER_LM7OFFERDATA_ID;
                aTBL_OFFER_LM7COVERPREMIUM.LM7Policy_EN = aTLM7PremiumData.LM7Policy_EN;
                aTBL_OFFER_LM7COVERPREMIUM.LM7Policy_AR = aTLM7PremiumData.LM7Policy_AR;
                aTBL_OFFER_LM7COVERPREMIUM.TotalUS = aTLM7PremiumData.TotalUS;
                aTBL_OFFER_LM7COVERPREMIUM.Rate = aTLM7PremiumData.Rate;
                aTBL_OFFER_LM7COVERPREMIUM.Premium = aTLM7PremiumData.Premium;
                aTBL_OFFER_LM7COVERPREMIUM_List.Add(aTBL_OFFER_LM7COVERPREMIUM);
            }
           
          
            
            // Sub-category rows link a cover and an insurance class to the offer, with a default
            // amount.
            List<TBL_FIRECOVERS_SUB_CATEGORIES_DATA> aTBL_FIRECOVERS_SUB_CATEGORIES_DATA_List = new List<TBL_FIRECOVERS_SUB_CATEGORIES_DATA>();
            TBL_FIRECOVERS_SUB_CATEGORIES_DATA aTBL_FIRECOVERS_SUB_CATEGORIES_DATA;
            // Iterates the sub-category data sent with the offer; a null collection throws here,
            // before the save call.
            foreach (MyFIRECOVERS_SUB_CATEGORIES_DATA MyFIRECOVERS_SUB_CATEGORIES_DATA in aTLM7OfferData.MyFIRECOVERS_SUB_CATEGORIES_DATA)
            {
                aTBL_FIRECOVERS_SUB_CATEGORIES_DATA = new TBL_FIRECOVERS_SUB_CATEGORIES_DATA();
                aTBL_FIRECOVERS_SUB_CATEGORIES_DATA.FIRECOVERS_SUB_CATEGORIES_DATA_ID = MyFIRECOVERS_SUB_CATEGORIES_DATA.FIRECOVERS_SUB_CATEGORIES_DATA_ID;
                aTBL_FIRECOVERS_SUB_CATEGORIES_DATA.OFFER_LM7COVERS_ID = MyFIRECOVERS_SUB_CATEGORIES_DATA.OFFER_LM7COVERS_ID;
                aTBL_FIRECOVERS_SUB_CATEGORIES_DATA.OFFER_INSURANCECLASSES_ID = MyFIRECOVERS_SUB_CATEGORIES_DATA.OFFER_INSURANCECLASSES_ID;
                aTBL_FIRECOVERS_SUB_CATEGORIES_DATA.SUB_CATEGORY_DESC_EN = MyFIRECOVERS_SUB_CATEGORIES_DATA.SUB_CATEGORY_DESC_EN;
                aTBL_FIRECOVERS_SUB_CATEGORIES_DATA.SUB_CATEGORY_DESC_AR = MyFIRECOVERS_SUB_CATEGORIES_DATA.SUB_CATEGORY_DESC_AR;
                // The amount is converted explicitly to a nullable long. If the source is a
                // decimal or floating value, the cast truncates toward zero, so 1500.75 is stored
                // as 1500.
                aTBL_FIRECOVERS_SUB_CATEGORIES_DATA.DEFAULT_AMOUNT = (long?)MyFIRECOVERS_SUB_CATEGORIES_DATA.DEFAULT_AMOUNT;
                aTBL_FIRECOVERS_SUB_CATEGORIES_DATA.OFFER_LM7OFFERDATA_ID = MyFIRECOVERS_SUB_CATEGORIES_DATA.OFFER_LM7OFFERDATA_ID;
                aTBL_FIRECOVERS_SUB_CATEGORIES_DATA_List.Add(aTBL_FIRECOVERS_SUB_CATEGORIES_DATA);
            }
            // The one persistence call, which receives the header and all six child lists. The
            // order of arguments must match the data-access signature, because the three cover
            // lists share a type.
            OfferFireDataAccess.Edit_FireOffer(aTBL_OFFER_LM7OFFERDATA, aTBL_OFFER_LM7COVERDATA_List, aTBL_OFFER_LM7COVERDATA_TPLCOVERDATA_List, aTBL_OFFER_LM7COVERDATA_WCCOVERDATA_List, aTBL_OFFER_DATACLAUSE_List, aTBL_OFFER_LM7COVERPREMIUM_List, aTBL_FIRECOVERS_SUB_CATEGORIES_DATA_List);
            // Copies the offer ID back from the entity after the save. The caller receives any
            // value the data layer wrote into it; if it was left unchanged, this is simply the ID
            // that came in.
            aTLM7OfferData.OFFER_LM7OFFERDATA_ID = aTBL_OFFER_LM7OFFERDATA.OFFER_LM7OFFERDATA_ID;
            // The caller's own object is returned with only the offer ID refreshed. Child items
            // keep their incoming IDs.
            aContainerClassObj.My_Result = aTLM7OfferData;
            aContainerClassObj.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            // Any exception from mapping, the ticket check or the save ends up here. My_Result is
            // then not assigned, and only the message is reported.
            aContainerClassObj.ExceptionMsg = ex.Message;
        }
        // Returned on both success and failure; a non-empty ExceptionMsg marks the failed case.
        return aContainerClassObj;
    }

}
