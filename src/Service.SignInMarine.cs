/*
 * Exposes the service's sign-in, password-reset, marine lookup, cover-rate and marine-offer-save
 * operations, each as a thin wrapper around one or more MobileDbmlDataAccess calls. Every method
 * first runs the same optional ticket gate: when the ENABLE_TICKET app setting is "1", a non-empty
 * Ticket query-string value must be present and is handed to CheckTicket before any data access
 * happens. The result, or the failure, is wrapped in a ContainerClassObj. Any exception, including
 * the ticket gate's own "Invalid Ticket", is caught and its message placed in ExceptionMsg, so
 * callers must treat an empty ExceptionMsg as success. The lookup methods share one ref error
 * string across their data calls and convert it to an exception only after all calls have run. The
 * two offer-saving methods copy the client object into three table entities, pass them on
 * together, and then copy the resulting keys back into the client object.
 */
using System;
using System.Web;
using System.ServiceModel;
using System.Configuration;
using MobileDataAccess;
using MobileDataAccess.ContainerClass;

public partial class Service : IService
{
    /// <summary>
    /// Runs the password reset through the data layer and, if no exception escapes, returns the
    /// caller's own object c as the result. There is no separate success flag: success is an empty
    /// ExceptionMsg.
    /// </summary>
    public ContainerClassObj<Params_Get_ForgetPasswordInfo> Update_ResetPassword(Params_Get_ForgetPasswordInfo c)
    {
        ContainerClassObj<Params_Get_ForgetPasswordInfo> _Result = new ContainerClassObj<Params_Get_ForgetPasswordInfo>();
        String myexceptionMsg = String.Empty;
        try
        {
            // The ticket check is applied only when the setting exists and equals exactly "1". A
            // missing key or any other value, such as "true" or "0", skips the check entirely and
            // goes straight to data access.
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                // A missing or empty Ticket parameter fails the request with "Invalid Ticket".
                // That exception is caught below and returned as ExceptionMsg rather than thrown
                // to the caller.
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    // Any exception CheckTicket raises aborts the method before the database is
                    // touched and surfaces through the catch block as ExceptionMsg.
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                    throw new Exception("Invalid Ticket");
            }
            _Result.ExceptionMsg = "";

            // Works on c directly. Whatever state c holds after this call is what goes back to the
            // caller on the next line.
            MobileDbmlDataAccess.Update_ResetPassword(c);
            _Result.My_Result = c;
            _Result.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            // Every failure ends here. My_Result is not assigned on this path, so the caller gets
            // back only the error message set by this method.
            _Result.ExceptionMsg = ex.Message;
        }
        return _Result;
    }
    /// <summary>
    /// Verifies a user's name and password and returns the TBL_USER object VerifyUser produces. An
    /// empty ExceptionMsg only means no exception occurred, so what a failed login looks like in
    /// My_Result depends on VerifyUser.
    /// </summary>
    public ContainerClassObj<TBL_USER> IsAuthenticated_JSON(Params_IsAuthenticated c)
    {
        string Z_userid = "";
        var _Result = new ContainerClassObj<TBL_USER>();
        String myexceptionMsg = String.Empty;
        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                    throw new Exception("Invalid Ticket");
            }           
            _Result.ExceptionMsg = "";

            // Z_userid is passed by reference so VerifyUser can write a user id into it. That
            // value stays local and is not placed in the result.
            _Result.My_Result = MobileDbmlDataAccess.VerifyUser(c.UserName, c.Password,  ref Z_userid);
            _Result.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            _Result.ExceptionMsg = ex.Message;
        }
        return _Result;
    }
    /// <summary>
    /// Same flow as IsAuthenticated_JSON, but it checks the credentials against garages through
    /// VerifyGarage and returns a TBL_GARAGE.
    /// </summary>
    public ContainerClassObj<TBL_GARAGE> IsAuthenticated_JSON_Garage(Params_IsAuthenticated c)
    {
        string Z_userid = "";
        var _Result = new ContainerClassObj<TBL_GARAGE>();
        String myexceptionMsg = String.Empty;
        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                    throw new Exception("Invalid Ticket");
            }
            _Result.ExceptionMsg = "";

            // As with the user login, the id written into Z_userid by reference is not returned to
            // the caller.
            _Result.My_Result = MobileDbmlDataAccess.VerifyGarage(c.UserName, c.Password, ref Z_userid);
            _Result.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            _Result.ExceptionMsg = ex.Message;
        }
        return _Result;
    }
    /// <summary>
    /// Builds one composite object holding every lookup list the marine screen needs, so the client
    /// can load them in a single request. The incoming t is not read.
    /// </summary>
    public ContainerClassObj<Marine_Startup_Data> Get_Marine_Startup_Data(Marine_Startup_Data t)
    {
        string myexceptionMsg = ""; 
        Marine_Startup_Data _resultsetMarine_Startup_Data = new Marine_Startup_Data();

        ContainerClassObj<Marine_Startup_Data> _Result = new ContainerClassObj<Marine_Startup_Data>();
        String exceptionMsg = String.Empty;
        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                    throw new Exception("Invalid Ticket");
            }
            // All six lookups share the same ref myexceptionMsg, and it is checked only after the
            // last one. A failure in an early lookup therefore does not stop the later ones from
            // running. Whether a later call overwrites or clears an earlier message is up to each
            // data-access method.
            _resultsetMarine_Startup_Data.My_Covers = MobileDbmlDataAccess.Get_MarineCovers(ref myexceptionMsg);
            // The country list is fetched twice through two separate calls, once for the
            // destination list and once for the origin list, so the two properties hold results
            // from different calls.
            _resultsetMarine_Startup_Data.My_Dest_Country = MobileDbmlDataAccess.RetrieveAllCountries(ref myexceptionMsg);
            _resultsetMarine_Startup_Data.My_Org_Country = MobileDbmlDataAccess.RetrieveAllCountries(ref myexceptionMsg);
            _resultsetMarine_Startup_Data.My_COVERS_USERS_MINPREMIUM = MobileDbmlDataAccess.Get_COVERS_USERS_MINPREMIUM(ref myexceptionMsg);
            _resultsetMarine_Startup_Data.My_GoodsType = MobileDbmlDataAccess.Get_GoodsType(ref myexceptionMsg);
            _resultsetMarine_Startup_Data.My_Regions = MobileDbmlDataAccess.Get_Regions(ref myexceptionMsg);
            // A non-empty message after the batch turns into an exception. Because of that, the
            // partly filled composite is never assigned to My_Result, and the caller receives only
            // the message.
            if (myexceptionMsg != "") throw new Exception(myexceptionMsg);
            _Result.My_Result = _resultsetMarine_Startup_Data;
            _Result.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            _Result.ExceptionMsg = ex.Message;
        }
        return _Result;
    }
    /// <summary>
    /// Returns the data needed to start registration, which is just the full country list, wrapped
    /// in a composite object. The incoming t is not read.
    /// </summary>
    public ContainerClassObj<RegisterBriretix_Startup_Data> Get_RegisterBriretix_Startup_Data(RegisterBriretix_Startup_Data t)
    {
        string myexceptionMsg = "";
        RegisterBriretix_Startup_Data _resultsetRegisterBriretix_Startup_Data = new RegisterBriretix_Startup_Data();

        ContainerClassObj<RegisterBriretix_Startup_Data> _Result = new ContainerClassObj<RegisterBriretix_Startup_Data>();
        String exceptionMsg = String.Empty;
        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                    throw new Exception("Invalid Ticket");
            }
            _resultsetRegisterBriretix_Startup_Data.My_Registration_Country = MobileDbmlDataAccess.RetrieveAllCountries(ref myexceptionMsg);
            // Any message the country lookup wrote into myexceptionMsg is rethrown, so a failed
            // lookup yields no My_Result and only ExceptionMsg.
            if (myexceptionMsg != "") throw new Exception(myexceptionMsg);
            _Result.My_Result = _resultsetRegisterBriretix_Startup_Data;
            _Result.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            _Result.ExceptionMsg = ex.Message;
        }
        return _Result;
    }
    /// <summary>
    /// Returns the complete user list from GetAllUsers inside a composite object, using the same
    /// pattern of collecting the error message and rethrowing it. The incoming t is not read.
    /// </summary>
    public ContainerClassObj<ForgetPassword_Startup_Data> Get_ForgetPassword_Startup_Data(ForgetPassword_Startup_Data t)
    {
       string myexceptionMsg = "";
        ForgetPassword_Startup_Data _resultsetForgetPassword_Startup_Data = new ForgetPassword_Startup_Data();
        
        ContainerClassObj<ForgetPassword_Startup_Data> _Result = new ContainerClassObj<ForgetPassword_Startup_Data>();
        String exceptionMsg = String.Empty;
        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                    throw new Exception("Invalid Ticket");
            }
            _resultsetForgetPassword_Startup_Data.My_ForgetPassword_Users = MobileDbmlDataAccess.GetAllUsers(ref myexceptionMsg);
            if (myexceptionMsg != "") throw new Exception(myexceptionMsg);
            _Result.My_Result = _resultsetForgetPassword_Startup_Data;
            _Result.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            _Result.ExceptionMsg = ex.Message;
        }
        return _Result;
    }
    /// <summary>
    /// Resolves the rate plan for a cover on a source-to-destination region route with a goods type
    /// and user. It fetches two things: a broker coefficient and a plan. If the coefficient exists,
    /// its rate overrides the plan's rate. If no plan exists but a coefficient does, it builds a
    /// new plan carrying the coefficient's rate. When neither is found, it returns a null My_Result
    /// with an empty ExceptionMsg, so callers must check for null as well as for an error message.
    /// </summary>
    public ContainerClassObj<TBL_MPLAN> Get_CoverRate_By_Cover_ID(Params_Get_CoverRate_By_Cover_ID i_Params_Get_CoverRate_By_Cover_ID)
    {
        ContainerClassObj<TBL_MPLAN> _Result = new ContainerClassObj<TBL_MPLAN>(); ;
        TBL_BROKERSCOEF _TBL_BROKERSCOEF = null;
        TBL_MPLAN _TBL_MPLAN = null;

        String myexceptionMsg = String.Empty;
        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                    throw new Exception("Invalid Ticket");
            }
            // Both lookups use the same parameters. The coefficient is fetched before the plan is
            // known, because it is needed in both the override branch and the synthesized-plan
            // branch.
            _TBL_BROKERSCOEF = MobileDbmlDataAccess.Get_CoverRateCoef_By_Cover_ID(i_Params_Get_CoverRate_By_Cover_ID);
            _TBL_MPLAN = MobileDbmlDataAccess.Get_CoverRateAux_By_Cover_ID(i_Params_Get_CoverRate_By_Cover_ID);


            // When no plan matches the route as given, the lookup is retried with source and
            // destination regions swapped. For example, a request from region 3 to region 5 with
            // no plan falls back to the plan stored for region 5 to region 3.
            if (_TBL_MPLAN == null)
            {
                // The swapped retry keeps the goods type, cover and user the same. Only the two
                // region ids change places.
                _TBL_MPLAN = MobileDbmlDataAccess.Get_CoverRateAux_By_Cover_ID(new Params_Get_CoverRate_By_Cover_ID_Aux
                {
                    DEST_REGIONS_ID = i_Params_Get_CoverRate_By_Cover_ID.SOURCE_REGIONS_ID,
                    SOURCE_REGIONS_ID = i_Params_Get_CoverRate_By_Cover_ID.DEST_REGIONS_ID,
                    GOODSTYPE_ID = i_Params_Get_CoverRate_By_Cover_ID.GOODSTYPE_ID,
                    COVERS_ID = i_Params_Get_CoverRate_By_Cover_ID.COVERS_ID,
                    USER_ID = i_Params_Get_CoverRate_By_Cover_ID.USER_ID
                });

            }


            // Here the plan was found, either directly or through the swapped retry. A
            // coefficient, if present, replaces the plan's own rate. For example, a plan rate of
            // 0.35 with a COEF_RATE of 0.5 returns 0.5.
            if (_TBL_MPLAN != null)
            {
                if (_TBL_BROKERSCOEF != null)
                {
                    // The coefficient rate is converted by formatting it as text and parsing it
                    // back, so both steps use the current culture. If the text does not parse, the
                    // exception goes to the catch block and is returned as ExceptionMsg.
                    _TBL_MPLAN.MPLANS_RATE = Decimal.Parse(_TBL_BROKERSCOEF.COEF_RATE.ToString());
                }
            }
            else if (_TBL_MPLAN == null && _TBL_BROKERSCOEF != null)
            {
                // No plan was found in either direction, but a coefficient exists, so a plan
                // object is built in memory with the fixed field values below. Only MPLANS_RATE
                // comes from stored data. The object is returned to the caller, and this method
                // does not save it.
                _TBL_MPLAN = new TBL_MPLAN();
                _TBL_MPLAN.MPLANS_ID = 1;
                _TBL_MPLAN.PCODE = "MC";
                _TBL_MPLAN.MPLANS_NAME = "";
                _TBL_MPLAN.SOURCE_REGIONS_ID = 2;
                _TBL_MPLAN.DEST_REGIONS_ID = 2;
                _TBL_MPLAN.GOODSTYPE_ID = 2;
                _TBL_MPLAN.COVERS_ID = 2;
                _TBL_MPLAN.MPLANS_RATE = Decimal.Parse(_TBL_BROKERSCOEF.COEF_RATE.ToString());
                _TBL_MPLAN.ENTRY_USER_ID = 1;
                // Formatting the current time as text and parsing it back removes fractions of a
                // second under the default date format. The stored value is therefore the current
                // time truncated to whole seconds.
                _TBL_MPLAN.ENTRY_DATE = DateTime.Parse(DateTime.Now.ToString());
                _TBL_MPLAN.OWNER_ID = 1;
                _TBL_MPLAN.FTS = "";
            }

            // My_Result is null only when neither the plan lookups nor the coefficient lookup
            // found anything.
            _Result.My_Result = _TBL_MPLAN;
            _Result.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            _Result.ExceptionMsg = ex.Message;
        }
        return _Result;
    }

    /// <summary>
    /// Saves a marine offer. It splits the client's MarineOffer into three table entities: the
    /// offer itself, the insured party and the marine-specific details. All three are passed to the
    /// data layer in one call, and the resulting keys are written back into c, which is then
    /// returned.
    /// </summary>
    public ContainerClassObj<MarineOffer> Edit_MarineOffer(MarineOffer c)
    {

        ContainerClassObj<MarineOffer> _Result = new ContainerClassObj<MarineOffer>();
        String myexceptionMsg = String.Empty;
        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                    throw new Exception("Invalid Ticket");
            }
            _Result.ExceptionMsg = "";

            // Only the fields assigned here reach the data layer. A new column needs a line here
            // and a matching line in Edit_MarineOfferSharing, which repeats this same mapping.
            TBL_OFFER _TBL_OFFER = new TBL_OFFER();
            _TBL_OFFER.OFFERS_ID = c.OFFERS_ID;
            _TBL_OFFER.OFFERS_CODE = c.OFFERS_CODE;
            _TBL_OFFER.OFFER_DESC = c.OFFER_DESC;
            _TBL_OFFER.PLANSH_ID = c.PLANSH_ID;

            _TBL_OFFER.ENTRY_USER_ID = c.ENTRY_USER_ID;
            _TBL_OFFER.INSURED_ID = c.INSURED_ID;
            _TBL_OFFER.SUBJECTASSURED_ID = c.SUBJECTASSURED_ID;

            _TBL_OFFER.OPRDATE = c.OPRDATE;
            _TBL_OFFER.STARTDATE = c.STARTDATE;
            _TBL_OFFER.EXPIRYDATE = c.EXPIRYDATE;
            _TBL_OFFER.CURRENCY_ID = c.CURRENCY_ID;
            _TBL_OFFER.RATE = c.RATE;
            _TBL_OFFER.SUMINSURED = c.SUMINSURED;
            _TBL_OFFER.NETPREMIUM = c.NETPREMIUM;
            _TBL_OFFER.RECEIVEDPREMIUM = c.RECEIVEDPREMIUM;
            _TBL_OFFER.ACCESSORIES = c.ACCESSORIES;
            _TBL_OFFER.POLICY_COST = c.POLICY_COST;
            _TBL_OFFER.FIXEDSTAMPS = c.FIXEDSTAMPS;
            _TBL_OFFER.PROPSTAMPS = c.PROPSTAMPS;
            _TBL_OFFER.MUNITAX = c.MUNITAX;
            _TBL_OFFER.TOTALPREMIUM = c.TOTALPREMIUM;
            _TBL_OFFER.REINSURANCE_PREMIUM = c.REINSURANCE_PREMIUM;
            _TBL_OFFER.GLOBEMED_PREMNIUM = c.GLOBEMED_PREMNIUM;
            _TBL_OFFER.COMISSION_RATE = c.COMISSION_RATE;
            _TBL_OFFER.LOADINGBRIRETIX_RATE = c.LOADINGBRIRETIX_RATE;

            _TBL_OFFER.PRINTCOUNT = c.PRINTCOUNT;
            _TBL_OFFER.CREATIONDATE = c.CREATIONDATE;
            _TBL_OFFER.MODIFICATIONDATE = c.MODIFICATIONDATE;
            _TBL_OFFER.SYNCED = c.SYNCED;
            _TBL_OFFER.SUBUSERS_ID = c.SUBUSERS_ID;
            _TBL_OFFER.CANCELLATIONDATE = c.CANCELLATIONDATE;
            _TBL_OFFER.CANCELLATIONREASON = c.CANCELLATIONREASON;
            _TBL_OFFER.ISCANCELLED = c.ISCANCELLED;
            _TBL_OFFER.OWNER_ID = c.OWNER_ID;

            // c.My_INSURED must not be null. If it is, the first read throws a
            // NullReferenceException, which the catch block turns into ExceptionMsg before
            // anything is saved.
            TBL_INSURED _TBL_INSURED = new TBL_INSURED();
            _TBL_INSURED.INSURED_ID = c.My_INSURED.INSURED_ID;
            _TBL_INSURED.ENTRY_USER_ID = c.My_INSURED.ENTRY_USER_ID;
            _TBL_INSURED.INSURED_NAME = c.My_INSURED.INSURED_NAME;
            _TBL_INSURED.INSURED_ADDRESS = c.My_INSURED.INSURED_ADDRESS;
            // The country is fixed at 14 whatever the client sends, and the workers' nationality
            // is always cleared to null for marine offers.
            _TBL_INSURED.COUNTRIES_ID = 14;
            _TBL_INSURED.WORKERSNATIONALITY_ID = null;
            _TBL_INSURED.TELEPHONE = c.My_INSURED.TELEPHONE;
            _TBL_INSURED.POBOX = c.My_INSURED.POBOX;
            _TBL_INSURED.EMAIL = c.My_INSURED.EMAIL;
            _TBL_INSURED.GENDER = c.My_INSURED.GENDER;
            _TBL_INSURED.PASSPORT = c.My_INSURED.PASSPORT;
            _TBL_INSURED.BIRTHDATE = c.My_INSURED.BIRTHDATE;
            _TBL_INSURED.TITLE = c.My_INSURED.TITLE;
            _TBL_INSURED.OWNER_ID = c.My_INSURED.OWNER_ID;


            // c.My_OFFERS_MARINE must be non-null, for the same reason as My_INSURED.
            TBL_OFFERS_MARINE _TBL_OFFERS_MARINE = new TBL_OFFERS_MARINE();
            _TBL_OFFERS_MARINE.OFFERS_MARINE_ID = c.My_OFFERS_MARINE.OFFERS_MARINE_ID;
            _TBL_OFFERS_MARINE.OFFERS_ID = c.My_OFFERS_MARINE.OFFERS_ID;
            _TBL_OFFERS_MARINE.VESSELNAME = c.My_OFFERS_MARINE.VESSELNAME;
            _TBL_OFFERS_MARINE.CARRIERNAME = c.My_OFFERS_MARINE.CARRIERNAME;
            _TBL_OFFERS_MARINE.ORG_COUNTRIES_ID = c.My_OFFERS_MARINE.ORG_COUNTRIES_ID;
            _TBL_OFFERS_MARINE.DEST_COUNTRIES_ID = c.My_OFFERS_MARINE.DEST_COUNTRIES_ID;
            _TBL_OFFERS_MARINE.PACKING_ID = c.My_OFFERS_MARINE.PACKING_ID;
            _TBL_OFFERS_MARINE.FEESANDCHARGES = c.My_OFFERS_MARINE.FEESANDCHARGES;
            _TBL_OFFERS_MARINE.GOODSTYPE_ID = c.My_OFFERS_MARINE.GOODSTYPE_ID;
            _TBL_OFFERS_MARINE.GOODS_ID = c.My_OFFERS_MARINE.GOODS_ID;

            _TBL_OFFERS_MARINE.MOREDETAILS = c.My_OFFERS_MARINE.MOREDETAILS;
            _TBL_OFFERS_MARINE.SUPPLIERNAME = c.My_OFFERS_MARINE.SUPPLIERNAME;
            _TBL_OFFERS_MARINE.MARINE_AGENT = c.My_OFFERS_MARINE.MARINE_AGENT;
            _TBL_OFFERS_MARINE.LCREFERENCE = c.My_OFFERS_MARINE.LCREFERENCE;
            _TBL_OFFERS_MARINE.BANK_ID = c.My_OFFERS_MARINE.BANK_ID;
            _TBL_OFFERS_MARINE.BANK_NAME = c.My_OFFERS_MARINE.BANK_NAME;
            _TBL_OFFERS_MARINE.COVERS_ID = c.My_OFFERS_MARINE.COVERS_ID;
            _TBL_OFFERS_MARINE.ORG_CITIES_ID = c.My_OFFERS_MARINE.ORG_CITIES_ID;
            _TBL_OFFERS_MARINE.DEST_CITIES_ID = c.My_OFFERS_MARINE.DEST_CITIES_ID;
            _TBL_OFFERS_MARINE.ORG_FACILITIES_ID = c.My_OFFERS_MARINE.ORG_FACILITIES_ID;
            _TBL_OFFERS_MARINE.DEST_FACILITIES_ID = c.My_OFFERS_MARINE.DEST_FACILITIES_ID;
            _TBL_OFFERS_MARINE.VIA = c.My_OFFERS_MARINE.VIA;
            _TBL_OFFERS_MARINE.MCLAIMSETTLINGAGENT_ID = c.My_OFFERS_MARINE.MCLAIMSETTLINGAGENT_ID;
            _TBL_OFFERS_MARINE.SHIPPINGCONVEYANCE_ID = c.My_OFFERS_MARINE.SHIPPINGCONVEYANCE_ID;
            _TBL_OFFERS_MARINE.VESSELAGE = c.My_OFFERS_MARINE.VESSELAGE;
            _TBL_OFFERS_MARINE.ENTRY_USER_ID = c.My_OFFERS_MARINE.ENTRY_USER_ID;
            _TBL_OFFERS_MARINE.OWNER_ID = c.My_OFFERS_MARINE.OWNER_ID;
            _TBL_OFFERS_MARINE.IsCLAUSE_DESC = c.My_OFFERS_MARINE.IsCLAUSE_DESC;

            _TBL_OFFERS_MARINE.DEDUCTIBLE_AMOUNT = c.My_OFFERS_MARINE.DEDUCTIBLE_AMOUNT;
            // The client's DEDUCTIBLE_RATE maps to the entity field spelled DECUCTIBLE_RATE, so
            // search for both spellings when tracing this value.
            _TBL_OFFERS_MARINE.DECUCTIBLE_RATE = c.My_OFFERS_MARINE.DEDUCTIBLE_RATE;

            // The offer, insured and marine entities are handed over together, so the data layer
            // receives the full picture in a single call.
            MobileDbmlDataAccess.Edit_MarineOffer(_TBL_OFFER,
                _TBL_INSURED,
                _TBL_OFFERS_MARINE);
            // Keys are read back from the same entity instances passed above. Any id the data
            // layer writes into them flows back into c. If it writes none, c keeps the ids it
            // arrived with.
            c.OFFERS_ID = _TBL_OFFER.OFFERS_ID;
            c.INSURED_ID = _TBL_INSURED.INSURED_ID;
            // The insured key is copied to both the offer-level INSURED_ID and the nested insured
            // record so the two agree in the returned object. The nested marine record gets back
            // only its own key, and its OFFERS_ID keeps the client's value.
            c.My_INSURED.INSURED_ID = _TBL_INSURED.INSURED_ID;
            c.My_OFFERS_MARINE.OFFERS_MARINE_ID = _TBL_OFFERS_MARINE.OFFERS_MARINE_ID;
            _Result.My_Result = c;
            _Result.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            _Result.ExceptionMsg = ex.Message;
        }
        return _Result;
    }
    /// <summary>
    /// Same field mapping and key write-back as Edit_MarineOffer, including the fixed country and
    /// the cleared nationality. The only difference is that the entities go to
    /// Edit_MarineOfferSharing in the data layer.
    /// </summary>
    public ContainerClassObj<MarineOffer> Edit_MarineOfferSharing(MarineOffer c)
    {

        ContainerClassObj<MarineOffer> _Result = new ContainerClassObj<MarineOffer>();
        String myexceptionMsg = String.Empty;
        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                    throw new Exception("Invalid Ticket");
            }
            _Result.ExceptionMsg = "";

            TBL_OFFER _TBL_OFFER = new TBL_OFFER();
            _TBL_OFFER.OFFERS_ID = c.OFFERS_ID;
            _TBL_OFFER.OFFERS_CODE = c.OFFERS_CODE;
            _TBL_OFFER.OFFER_DESC = c.OFFER_DESC;
            _TBL_OFFER.PLANSH_ID = c.PLANSH_ID;

            _TBL_OFFER.ENTRY_USER_ID = c.ENTRY_USER_ID;
            _TBL_OFFER.INSURED_ID = c.INSURED_ID;
            _TBL_OFFER.SUBJECTASSURED_ID = c.SUBJECTASSURED_ID;

            _TBL_OFFER.OPRDATE = c.OPRDATE;
            _TBL_OFFER.STARTDATE = c.STARTDATE;
            _TBL_OFFER.EXPIRYDATE = c.EXPIRYDATE;
            _TBL_OFFER.CURRENCY_ID = c.CURRENCY_ID;
            _TBL_OFFER.RATE = c.RATE;
            _TBL_OFFER.SUMINSURED = c.SUMINSURED;
            _TBL_OFFER.NETPREMIUM = c.NETPREMIUM;
            _TBL_OFFER.RECEIVEDPREMIUM = c.RECEIVEDPREMIUM;
            _TBL_OFFER.ACCESSORIES = c.ACCESSORIES;
            _TBL_OFFER.POLICY_COST = c.POLICY_COST;
            _TBL_OFFER.FIXEDSTAMPS = c.FIXEDSTAMPS;
            _TBL_OFFER.PROPSTAMPS = c.PROPSTAMPS;
            _TBL_OFFER.MUNITAX = c.MUNITAX;
            _TBL_OFFER.TOTALPREMIUM = c.TOTALPREMIUM;
            _TBL_OFFER.REINSURANCE_PREMIUM = c.REINSURANCE_PREMIUM;
            _TBL_OFFER.GLOBEMED_PREMNIUM = c.GLOBEMED_PREMNIUM;
            _TBL_OFFER.COMISSION_RATE = c.COMISSION_RATE;
            _TBL_OFFER.LOADINGBRIRETIX_RATE = c.LOADINGBRIRETIX_RATE;

            _TBL_OFFER.PRINTCOUNT = c.PRINTCOUNT;
            _TBL_OFFER.CREATIONDATE = c.CREATIONDATE;
            _TBL_OFFER.MODIFICATIONDATE = c.MODIFICATIONDATE;
            _TBL_OFFER.SYNCED = c.SYNCED;
            _TBL_OFFER.SUBUSERS_ID = c.SUBUSERS_ID;
            _TBL_OFFER.CANCELLATIONDATE = c.CANCELLATIONDATE;
            _TBL_OFFER.CANCELLATIONREASON = c.CANCELLATIONREASON;
            _TBL_OFFER.ISCANCELLED = c.ISCANCELLED;
            _TBL_OFFER.OWNER_ID = c.OWNER_ID;

            TBL_INSURED _TBL_INSURED = new TBL_INSURED();
            _TBL_INSURED.INSURED_ID = c.My_INSURED.INSURED_ID;
            _TBL_INSURED.ENTRY_USER_ID = c.My_INSURED.ENTRY_USER_ID;
            _TBL_INSURED.INSURED_NAME = c.My_INSURED.INSURED_NAME;
            _TBL_INSURED.INSURED_ADDRESS = c.My_INSURED.INSURED_ADDRESS;
            // The country is fixed at 14 and the nationality cleared, exactly as in
            // Edit_MarineOffer.
            _TBL_INSURED.COUNTRIES_ID = 14;
            _TBL_INSURED.WORKERSNATIONALITY_ID = null;
            _TBL_INSURED.TELEPHONE = c.My_INSURED.TELEPHONE;
            _TBL_INSURED.POBOX = c.My_INSURED.POBOX;
            _TBL_INSURED.EMAIL = c.My_INSURED.EMAIL;
            _TBL_INSURED.GENDER = c.My_INSURED.GENDER;
            _TBL_INSURED.PASSPORT = c.My_INSURED.PASSPORT;
            _TBL_INSURED.BIRTHDATE = c.My_INSURED.BIRTHDATE;
            _TBL_INSURED.TITLE = c.My_INSURED.TITLE;
            _TBL_INSURED.OWNER_ID = c.My_INSURED.OWNER_ID;


            TBL_OFFERS_MARINE _TBL_OFFERS_MARINE = new TBL_OFFERS_MARINE();
            _TBL_OFFERS_MARINE.OFFERS_MARINE_ID = c.My_OFFERS_MARINE.OFFERS_MARINE_ID;
            _TBL_OFFERS_MARINE.OFFERS_ID = c.My_OFFERS_MARINE.OFFERS_ID;
            _TBL_OFFERS_MARINE.VESSELNAME = c.My_OFFERS_MARINE.VESSELNAME;
            _TBL_OFFERS_MARINE.CARRIERNAME = c.My_OFFERS_MARINE.CARRIERNAME;
            _TBL_OFFERS_MARINE.ORG_COUNTRIES_ID = c.My_OFFERS_MARINE.ORG_COUNTRIES_ID;
            _TBL_OFFERS_MARINE.DEST_COUNTRIES_ID = c.My_OFFERS_MARINE.DEST_COUNTRIES_ID;
            _TBL_OFFERS_MARINE.PACKING_ID = c.My_OFFERS_MARINE.PACKING_ID;
            _TBL_OFFERS_MARINE.FEESANDCHARGES = c.My_OFFERS_MARINE.FEESANDCHARGES;
            _TBL_OFFERS_MARINE.GOODSTYPE_ID = c.My_OFFERS_MARINE.GOODSTYPE_ID;
            _TBL_OFFERS_MARINE.GOODS_ID = c.My_OFFERS_MARINE.GOODS_ID;

            _TBL_OFFERS_MARINE.MOREDETAILS = c.My_OFFERS_MARINE.MOREDETAILS;
            _TBL_OFFERS_MARINE.SUPPLIERNAME = c.My_OFFERS_MARINE.SUPPLIERNAME;
            _TBL_OFFERS_MARINE.MARINE_AGENT = c.My_OFFERS_MARINE.MARINE_AGENT;
            _TBL_OFFERS_MARINE.LCREFERENCE = c.My_OFFERS_MARINE.LCREFERENCE;
            _TBL_OFFERS_MARINE.BANK_ID = c.My_OFFERS_MARINE.BANK_ID;
            _TBL_OFFERS_MARINE.BANK_NAME = c.My_OFFERS_MARINE.BANK_NAME;
            _TBL_OFFERS_MARINE.COVERS_ID = c.My_OFFERS_MARINE.COVERS_ID;
            _TBL_OFFERS_MARINE.ORG_CITIES_ID = c.My_OFFERS_MARINE.ORG_CITIES_ID;
            _TBL_OFFERS_MARINE.DEST_CITIES_ID = c.My_OFFERS_MARINE.DEST_CITIES_ID;
            _TBL_OFFERS_MARINE.ORG_FACILITIES_ID = c.My_OFFERS_MARINE.ORG_FACILITIES_ID;
            _TBL_OFFERS_MARINE.DEST_FACILITIES_ID = c.My_OFFERS_MARINE.DEST_FACILITIES_ID;
            _TBL_OFFERS_MARINE.VIA = c.My_OFFERS_MARINE.VIA;
            _TBL_OFFERS_MARINE.MCLAIMSETTLINGAGENT_ID = c.My_OFFERS_MARINE.MCLAIMSETTLINGAGENT_ID;
            _TBL_OFFERS_MARINE.SHIPPINGCONVEYANCE_ID = c.My_OFFERS_MARINE.SHIPPINGCONVEYANCE_ID;
            _TBL_OFFERS_MARINE.VESSELAGE = c.My_OFFERS_MARINE.VESSELAGE;
            _TBL_OFFERS_MARINE.ENTRY_USER_ID = c.My_OFFERS_MARINE.ENTRY_USER_ID;
            _TBL_OFFERS_MARINE.OWNER_ID = c.My_OFFERS_MARINE.OWNER_ID;

            _TBL_OFFERS_MARINE.IsCLAUSE_DESC = c.My_OFFERS_MARINE.IsCLAUSE_DESC;
            _TBL_OFFERS_MARINE.DEDUCTIBLE_AMOUNT = c.My_OFFERS_MARINE.DEDUCTIBLE_AMOUNT;
            _TBL_OFFERS_MARINE.DECUCTIBLE_RATE = c.My_OFFERS_MARINE.DEDUCTIBLE_RATE;

            // This is the only call that differs from Edit_MarineOffer. Both methods then copy
            // keys back from the entity instances the same way.
            MobileDbmlDataAccess.Edit_MarineOfferSharing(_TBL_OFFER,
                _TBL_INSURED,
                _TBL_OFFERS_MARINE);
            c.OFFERS_ID = _TBL_OFFER.OFFERS_ID;
            c.INSURED_ID = _TBL_INSURED.INSURED_ID;
            c.My_INSURED.INSURED_ID = _TBL_INSURED.INSURED_ID;
            c.My_OFFERS_MARINE.OFFERS_MARINE_ID = _TBL_OFFERS_MARINE.OFFERS_MARINE_ID;
            _Result.My_Result = c;
            _Result.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            // As in every method here, a failure during mapping, the ticket check or the save
            // returns only ExceptionMsg. The partly updated c is not assigned to My_Result.
            _Result.ExceptionMsg = ex.Message;
        }
        return _Result;
    }
}
