/*
 * Exposes service operations, mostly lookups, that each wrap one or two data-access calls in the
 * same envelope. The envelope is a ContainerClass or ContainerClassObj whose ExceptionMsg is empty
 * on success and holds the error text on failure, and every exception raised inside a try block is
 * caught and returned that way. When the ENABLE_TICKET setting is "1", each operation except
 * GetVersionNo needs a non-empty Ticket query-string value, which it passes to CheckTicket before
 * reading data. GetVersionNo issues such a ticket. Data-access errors come back through a ref
 * string that callers rethrow, so one catch handles both kinds.
 */
using MobileDataAccess;
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Configuration;
using MobileDataAccess.ContainerClass;
using MobileDataAccess.PLansHDetails;

using MobileDataAccess.HospitalDetails;
using MobileDataAccess.ProductsDetails;
using MobileDataAccess.ExpertDetails;


[System.ServiceModel.Activation.AspNetCompatibilityRequirements(RequirementsMode = System.ServiceModel.Activation.AspNetCompatibilityRequirementsMode.Allowed)]
public partial class Service : IService
{  
    /// <summary>
    /// Returns the plans matching a body type, looked up by the Code of the given TBodyType; t must
    /// be non-null, otherwise reading t.Code throws and the caught message is returned instead of
    /// data.
    /// </summary>
    public ContainerClass<TPlansH> GetPlansHFromBodyType(TBodyType t)
    {

        // Stays empty unless the data-access call writes an error into it through the ref
        // parameter; any non-empty value is treated as failure.
        string errorMessage = "";
        ContainerClass<TPlansH> Result = new ContainerClass<TPlansH>();
        string currentFunction = string.Empty;

        try
        {
            // The gate is off unless the setting is exactly the string "1"; a missing key, "0",
            // "true" or " 1" all skip the ticket check entirely.
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                // The ticket travels in the request URL, not in the message body, so this reads
                // HttpContext.Current, which requires the ASP.NET compatibility mode enabled on
                // the class.
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    // Whatever CheckTicket throws is caught below and returned as ExceptionMsg, so
                    // a rejected ticket stops the method before the data-access call runs.
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());

                }
                else
                {
                    // The catch block overwrites this with the exception text, so the caller
                    // receives "Invalid Ticket" when the query string has no usable ticket.
                    Result.ExceptionMsg = "";
                    throw (new Exception("Invalid Ticket"));
                }
            }

            // Passes a fixed first argument of 5 alongside the body-type code. ToList builds the
            // list here, inside the try, so any error raised while enumerating the results is
            // caught below rather than during serialization.
            Result.My_Result = PLansHDetailsDataAccess.GetPlansHFromBodyType(5, t.Code, ref errorMessage).ToList();
            // Turns a soft error reported through the ref string into an exception so the single
            // catch path fills ExceptionMsg; when this throws, My_Result keeps whatever list was
            // already assigned above.
            if (errorMessage != "") throw new Exception(errorMessage);
            Result.ExceptionMsg = "";
            return Result;
        }
        catch (Exception ex)
        {
            // Only the message text is returned; the exception type and stack trace are not passed
            // back to the caller.
            Result.ExceptionMsg =ex.Message;
            return Result; 
        }
    }

    /// <summary>
    /// Returns plans filtered by the gender and birth-year identifiers carried in t, using the same
    /// ticket gate and error envelope as the body-type lookup.
    /// </summary>
    public ContainerClass<TPlansH> GetXPLATPlansHUserCriteria(TXpatPLansH t)
    {
        string errorMessage = "";
        ContainerClass<TPlansH> Result = new ContainerClass<TPlansH>();
        string currentFunction = string.Empty;

        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());

                }
                else
                {
                    Result.ExceptionMsg = "";
                    throw (new Exception("Invalid Ticket"));
                }
            }
            // The result is assigned as returned by the data layer, without a ToList call, unlike
            // the body-type lookup above.
            Result.My_Result = PLansHDetailsDataAccess.GetXPLATPlansHUserCriteria(t.GenderID, t.YearDOBID, ref errorMessage);
            if (errorMessage != "") throw new Exception(errorMessage);

            Result.ExceptionMsg = "";
            return Result;
        }
        catch (Exception ex)
        {
            Result.ExceptionMsg = ex.Message;
            return Result;
        }
    }

    /// <summary>
    /// Takes no input and returns the expert list grouped by region, behind the same ticket gate.
    /// </summary>
    public ContainerClass<TExpertRegion> GetExpertListCriteria()
    {
        string errorMessage = "";
        ContainerClass<TExpertRegion> Result = new ContainerClass<TExpertRegion>();
        string currentFunction = string.Empty;

        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());

                }
                else
                {
                    Result.ExceptionMsg = "";
                    throw (new Exception("Invalid Ticket"));
                }
            }

            // Any error text from the data layer is rethrown on the next line and ends up in
            // ExceptionMsg.
            Result.My_Result = ExpertDetailsDataAccess.GetExpertListCriteria(ref errorMessage);
            if (errorMessage != "") throw new Exception(errorMessage);

            Result.ExceptionMsg = "";
            return Result;
        }
        catch (Exception ex)
        {
            Result.ExceptionMsg = ex.Message;
            return Result;
        }
    }

    /// <summary>
    /// Takes no input and returns the hospital list grouped by region, behind the same ticket gate.
    /// </summary>
    public ContainerClass<THospitalRegion> GetHospitalListCriteria()
    {

        string errorMessage = "";
        ContainerClass<THospitalRegion> Result = new ContainerClass<THospitalRegion>();
        string currentFunction = string.Empty;

        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());

                }
                else
                {
                    Result.ExceptionMsg = "";
                    throw (new Exception("Invalid Ticket"));
                }
            }

            // On success ExceptionMsg is set to empty explicitly, so callers can test for an empty
            // string rather than null.
            Result.My_Result = HospitalDetailsDataAccess.GetHospitalListCriteria(ref errorMessage);
            if (errorMessage != "") throw new Exception(errorMessage);

            Result.ExceptionMsg = "";
            return Result;
        }
        catch (Exception ex)
        {
            Result.ExceptionMsg = ex.Message;
            return Result;
        }
    }

    /// <summary>
    /// Takes no input and returns the product list, behind the same ticket gate.
    /// </summary>
    public ContainerClass<TProduct> GetProdutsListCriteria()
    {
        string errorMessage = "";
        ContainerClass<TProduct> Result = new ContainerClass<TProduct>();
        string currentFunction = string.Empty;

        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());

                }
                else
                {
                    Result.ExceptionMsg = "";
                    throw (new Exception("Invalid Ticket"));
                }
            }

            Result.My_Result = ProductsDetailsDataAccess.GetProdutsListCriteria(ref errorMessage);
            if (errorMessage != "") throw new Exception(errorMessage);

            Result.ExceptionMsg = "";
            return Result;
        }
        catch (Exception ex)
        {
            Result.ExceptionMsg = ex.Message;
            return Result;
        }
    }
    
    /// <summary>
    /// Returns every body type; clients can pass one of these entries back to
    /// GetPlansHFromBodyType, which reads only its Code.
    /// </summary>
    public ContainerClass<TBodyType> RetrieveAllBodyType()
    {

        string errorMessage = "";
        ContainerClass<TBodyType> Result = new ContainerClass<TBodyType>();
        string currentFunction = string.Empty;

        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());

                }
                else
                {
                    Result.ExceptionMsg = "";
                    throw (new Exception("Invalid Ticket"));
                }
            }

            // ToList forces the query to run inside the try, so database errors surface as
            // ExceptionMsg.
            Result.My_Result = MobileDbmlDataAccess.RetrieveAllBodyType(ref errorMessage).ToList();
            if (errorMessage != "") throw new Exception(errorMessage);
            Result.ExceptionMsg = "";
            return Result;
        }
        catch (Exception ex)
        {
            Result.ExceptionMsg = ex.Message;
            return Result;
        }

    }

    /// <summary>
    /// Returns every car make; the make identifier in these entries is what GetPlansHToAllRisk
    /// expects as pkCarsMakeID.
    /// </summary>
    public ContainerClass<TCarsMake> RetrieveAllCarMarks()
    {
        string errorMessage = ""; 
        ContainerClass<TCarsMake> Result = new ContainerClass<TCarsMake>();
        string currentFunction = string.Empty;

        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());

                }
                else
                {
                    Result.ExceptionMsg = "";
                    throw (new Exception("Invalid Ticket"));
                }
            }

            Result.My_Result = MobileDbmlDataAccess.RetrieveAllCarMarks(ref errorMessage).ToList();
            if (errorMessage != "") throw new Exception(errorMessage);
            Result.ExceptionMsg = "";
            return Result;
        }

        catch (Exception ex)
        {
            Result.ExceptionMsg = ex.Message;
            return Result;
        }

    }

    /// <summary>
    /// Returns the branch list, behind the same ticket gate.
    /// </summary>
    public ContainerClass<TBranch> GetBranchesListCriteria()
    {
        string errorMessage = ""; 
        ContainerClass<TBranch> Result = new ContainerClass<TBranch>();
        string currentFunction = string.Empty;

        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());

                }
                else
                {
                    Result.ExceptionMsg = "";
                    throw (new Exception("Invalid Ticket"));
                }
            }

            Result.My_Result = MobileDbmlDataAccess.GetBranchesListCriteria(ref errorMessage).ToList();
            if (errorMessage != "") throw new Exception(errorMessage);
            Result.ExceptionMsg = "";
            return Result;
        }

        catch (Exception ex)
        {
            Result.ExceptionMsg = ex.Message;
            return Result;
        }

    }
    /// <summary>
    /// Prices all-risk plans for a car from its year, make and value plus the optional covers. The
    /// franchise choice arrives as a string and is turned into two boolean flags before the query
    /// runs.
    /// </summary>
    public ContainerClass<TAllRisksRate> GetPlansHToAllRisk(AllRiskContainerClass t)
    {
        string errorMessage = "";
        ContainerClass<TAllRisksRate> Result = new ContainerClass<TAllRisksRate>();
        string currentFunction = string.Empty;
        // Maps the franchise text onto two flags, at most one of them true. For example "100"
        // gives Franchise100 true and Franchise150 false, "150" gives the reverse, and "", "200"
        // or any other text gives both false.
        switch (t.AllRiskFranchise)
        {
            // The empty case matches default and is kept as a separate label; a null
            // AllRiskFranchise also falls to default, since a switch on a null string matches no
            // case label. This switch runs before the try, so a null t throws out of the method
            // instead of being returned in ExceptionMsg.
            case "":  t.Franchise100_AllRisk = false;  t.Franchise150_AllRisk = false; break;
            case "100": t.Franchise100_AllRisk = true; t.Franchise150_AllRisk = false; break;
            case "150": t.Franchise100_AllRisk = false; t.Franchise150_AllRisk = true; break;
            default: t.Franchise100_AllRisk = false; t.Franchise150_AllRisk = false; break;
        }

        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());

                }
                else
                {
                    Result.ExceptionMsg = "";
                    throw (new Exception("Invalid Ticket"));
                }
            }

            // The flags computed by the switch overwrite any Franchise100_AllRisk or
            // Franchise150_AllRisk values the client sent, so only AllRiskFranchise decides the
            // franchise.
            Result.My_Result = MobileDbmlDataAccess.GetPlansHToAllRisk(t.YearID, t.pkCarsMakeID, t.CarValue, t.Franchise100_AllRisk, t.Franchise150_AllRisk, t.HoldUp_AllRisk, t.Replacement_AllRisk, t.Reparation_AllRisk, ref errorMessage);
            if (errorMessage != "") throw new Exception(errorMessage);
            Result.ExceptionMsg = "";
            return Result;
        }

        catch (Exception ex)
        {
            Result.ExceptionMsg = ex.Message;
            return Result;
        }

    }

    /// <summary>
    /// Builds the medical start-up payload: the full list of program codes and the matching program
    /// classes, returned together in one object rather than a list.
    /// </summary>
    public ContainerClassObj<MedicalContainerClassData> Get_Medical_Startup_Data()
    {
        string errorMessage = "";
        string currentFunction = string.Empty;
        MedicalContainerClassData theData = new MedicalContainerClassData();

        ContainerClassObj<MedicalContainerClassData> Result = new ContainerClassObj<MedicalContainerClassData>();

        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());

                }
                else
                {
                    Result.ExceptionMsg = "";
                    throw (new Exception("Invalid Ticket"));
                }
            }

            // Both lookups share errorMessage by ref, and the check below runs only after both
            // calls have completed.
            theData.My_MEDICALPROGCODE = MobileDbmlDataAccess.Get_AllMEDICALPROGCODE(ref errorMessage);
            theData.My_MEDICALPROGCLASS = MobileDbmlDataAccess.Get_AllMEDICALPROGCLASS(ref errorMessage);
            if (errorMessage != "") throw new Exception(errorMessage);
            // My_Result is assigned only after the error check, so on failure it stays as whatever
            // ContainerClassObj initialises it to.
            Result.My_Result = theData;
            Result.ExceptionMsg = "";
            return Result;
        }

        catch (Exception ex)
        {
            Result.ExceptionMsg = ex.Message;
            return Result;
        }

    }





    /// <summary>
    /// Same as the medical start-up data, except the class list comes from the Ajial class lookup;
    /// the program-code list is the same.
    /// </summary>
    public ContainerClassObj<MedicalContainerClassData> Get_Ajial_Startup_Data()
    {

        string errorMessage = "";
        string currentFunction = string.Empty;
        MedicalContainerClassData theData = new MedicalContainerClassData();

        ContainerClassObj<MedicalContainerClassData> Result = new ContainerClassObj<MedicalContainerClassData>();

        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());

                }
                else
                {
                    Result.ExceptionMsg = "";
                    throw (new Exception("Invalid Ticket"));
                }
            }

            theData.My_MEDICALPROGCODE = MobileDbmlDataAccess.Get_AllMEDICALPROGCODE(ref errorMessage);
            // Only this call differs from Get_Medical_Startup_Data; the envelope and the order of
            // the checks are identical.
            theData.My_MEDICALPROGCLASS = MobileDbmlDataAccess.Get_AllAjialPROGCLASS(ref errorMessage);
            if (errorMessage != "") throw new Exception(errorMessage);
            Result.My_Result = theData;
            Result.ExceptionMsg = "";
            return Result;
        }

        catch (Exception ex)
        {
            Result.ExceptionMsg = ex.Message;
            return Result;
        }

    }

    /// <summary>
    /// Returns the classes belonging to one medical program, selected by the
    /// OFFER_MEDICALPROGCODE_ID in t.
    /// </summary>
    public ContainerClass<TBL_OFFER_MEDICALPROGCLASS> GetMedicalClassesByProgCode(MedicalContainerClass t)
    {
        string errorMessage = "";
        ContainerClass<TBL_OFFER_MEDICALPROGCLASS> Result = new ContainerClass<TBL_OFFER_MEDICALPROGCLASS>();
        string currentFunction = string.Empty;

        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());

                }
                else
                {
                    Result.ExceptionMsg = "";
                    throw (new Exception("Invalid Ticket"));
                }
            }

            Result.My_Result = MobileDbmlDataAccess.GetMedicalClassesByProgCode(t.OFFER_MEDICALPROGCODE_ID, ref errorMessage);
            if (errorMessage != "") throw new Exception(errorMessage);
            Result.ExceptionMsg = "";
            return Result;
        }

        catch (Exception ex)
        {
            Result.ExceptionMsg = ex.Message;
            return Result;
        }

    }

    /// <summary>
    /// Computes medical tariffs from the program, class description, CNSS code, number of insured
    /// people and up to seven birth dates supplied by the client.
    /// </summary>
    public ContainerClass<TMedicalTarif> GetMedicalTarifByUserCriteria(MedicalContainerClass t)
    {
        string errorMessage = "";
        ContainerClass<TMedicalTarif> Result = new ContainerClass<TMedicalTarif>();
        string currentFunction = string.Empty;

        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());

                }
                else
                {
                    Result.ExceptionMsg = "";
                    throw (new Exception("Invalid Ticket"));
                }
            }
            // int.Parse runs inside the try, so a missing InsNo (ArgumentNullException) or text
            // such as "two" (FormatException) is returned as ExceptionMsg. For example "3" parses
            // to 3, while " 3 " also parses because leading and trailing whitespace is allowed.
            Result.My_Result = MobileDbmlDataAccess.GetMedicalTarifByUserCriteria(t.OFFER_MEDICALPROGCODE_ID, t.ProgClassDesc, t.CNSSCode, int.Parse(t.InsNo), t.DOB1, t.DOB2, t.DOB3, t.DOB4, t.DOB5, t.DOB6, t.DOB7, ref errorMessage);
            if (errorMessage != "") throw new Exception(errorMessage);
            Result.ExceptionMsg = "";
            return Result;
        }

        catch (Exception ex)
        {
            Result.ExceptionMsg = ex.Message;
            return Result;
        }

    }

    /// <summary>
    /// Returns office locations for a map view; the data comes from the all-offices details lookup
    /// and is materialised with ToList inside the try.
    /// </summary>
    public ContainerClass<TMapLocation> Get_Ac_By_Map()
    {
        string errorMessage = "";
        ContainerClass<TMapLocation> Result = new ContainerClass<TMapLocation>();
        string currentFunction = string.Empty;

        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());

                }
                else
                {
                    Result.ExceptionMsg = "";
                    throw (new Exception("Invalid Ticket"));
                }
            }

            Result.My_Result = MobileDbmlDataAccess.RetrieveAllOfficesDetails(ref errorMessage).ToList();
            if (errorMessage != "") throw new Exception(errorMessage);
            Result.ExceptionMsg = "";
            return Result;
        }

        catch (Exception ex)
        {
            Result.ExceptionMsg = ex.Message;
            return Result;
        }
    }

    /// <summary>
    /// Issues a session ticket without checking one, so clients can call it first. It returns the
    /// mobile version together with an encrypted ticket and fixed user details, and saves the
    /// ticket with its expiry time.
    /// </summary>
    public ContainerClassObj<StartUPContainerClass> GetVersionNo()
    {

        string errorMessage = "";
        Crypto.Crypto cr = new Crypto.Crypto();
        string EncryptedTicket = string.Empty;
        // Public RSA key in XML form, used as the encryption key for the ticket text.
        string KeyTicket = "<RSAKeyValue><Modulus>0PE6HLPJlIVvooImhzW2DRTCfg43ImHBtc1JlfxhbONYJ2T8mEqGs/v3uhiRV4uEw64aZ0J4BduuEAnJaiXudFPlFNQb9BQBpmxL8WFMcEJ6rhmKtsr3mohd8zf3jdygXrU44Qkga4vxmxPyTETaIW/0JMeXm6EOSAQwbXdkwzYlBPG5Z8HYUlX4Kvfhfx/DOzZPWBdEbeuPBPOyaGZtQTHPL56vriDKH1D3FYpCqK+tNuiiN9ym8Hx77NzfdpxluLOVzaINL79AAh4E2qBImFSetI4f0zJlqwtOeQc+M/l/R6GFAnUbqFp1NyCtZ1UOF2Krh79ZC+QRqPDQuA31wQ==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        // Session length in minutes, written into the ticket text and added to the start minute to
        // compute the saved expiry.
        int? SessionPeriod = 240;
        long? TodayAsMinuts = 0;
        Tools.Tools m_Tools = new Tools.Tools();

        StartUPContainerClass WebConfigData = new StartUPContainerClass();
        // This call and the ticket saving run before the try, so an exception from either escapes
        // the method instead of being returned in ExceptionMsg; errorMessage is not checked
        // afterwards.
        WebConfigData.My_MobileVersion = MobileDbmlDataAccess.GetVersionNo(ref errorMessage);
        ContainerClassObj<StartUPContainerClass> Result = new ContainerClassObj<StartUPContainerClass>();
        // Minutes elapsed since local midnight. For example, at 10:30 local time DiffDate is 10.5
        // hours and TodayAsMinuts becomes 630, with the cast dropping any fractional minute.
        TimeSpan DiffDate = DateTime.Now - DateTime.Today;
        TodayAsMinuts = (long)DiffDate.TotalMinutes;

        // Fields are separated by the literal token "[~!@]". At 10:30 the text ends
        // "START_MINUTE:630[~!@]SESSION_PERIOD:240", with START_DATE in whatever form
        // GetDateString returns.
        string Ticket = String.Format("USER_ID:{0}[~!@]OWNER_ID:{1}[~!@]START_DATE:{2}[~!@]START_MINUTE:{3}[~!@]SESSION_PERIOD:{4}", 
              "1983", "1", m_Tools.GetDateString(DateTime.Today), TodayAsMinuts.ToString(), SessionPeriod.ToString());
        EncryptedTicket = cr.Encrypt(Ticket, KeyTicket);
        // Expiry is today's midnight plus start minute plus session period. At 10:30 this gives
        // 630 + 240 = 870 minutes, so 14:30 the same day, and a late call can roll past midnight
        // into the next date.
        MobileDbmlDataAccess.SaveTicket(EncryptedTicket, DateTime.Today.AddMinutes((double)(TodayAsMinuts + SessionPeriod)));

        // The user details returned are fixed values set here, not read back from the ticket text;
        // the client receives the encrypted ticket to send later as the Ticket query-string value.
        WebConfigData.My_UserInfo = new UserInfo();
        WebConfigData.My_UserInfo.Ticket = EncryptedTicket;
        WebConfigData.My_UserInfo.UserID = 75L;
        WebConfigData.My_UserInfo.OwnerID = 1;
        WebConfigData.My_UserInfo.BROKERCODE = "3";
        WebConfigData.My_UserInfo.AGENTS_NAME = "Insurer WEB";
        WebConfigData.My_UserInfo.EMAIL = "contact@insurer.example";


        // Only the envelope assignment is inside the try; all the work above runs outside it.
        try
        {
            Result.My_Result = WebConfigData;
            Result.ExceptionMsg = "";
            return Result;
        }

        catch (Exception ex)
        {
            Result.ExceptionMsg = ex.Message;
            return Result;
        }

    }

    /// <summary>
    /// Saves a claim form and then submits it, after the usual ticket gate. No data is returned:
    /// My_Result is not assigned, and success is signalled only by an empty ExceptionMsg.
    /// </summary>
    public ContainerClass<ClaimFormClass> Update_ClaimData(ClaimFormClass c)
    {
        ContainerClass<ClaimFormClass> Result = new ContainerClass<ClaimFormClass>();
        string currentFunction = string.Empty;

        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (System.Web.HttpContext.Current.Request.QueryString["Ticket"] != null && System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(System.Web.HttpContext.Current.Request.QueryString["Ticket"].ToString());

                }
                else
                {
                    Result.ExceptionMsg = "";
                    throw (new Exception("Invalid Ticket"));
                }
            }
            // Cleared before the work starts, so a normal run returns an empty message and any
            // later exception replaces it in the catch.
            Result.ExceptionMsg = "";
            // Copies ten form fields, including the image data and image count, into a TClaim for
            // storage; fields of ClaimFormClass not listed here are not saved by this call.
            TClaim Claim = new TClaim();
            Claim.ClaimDate = c.ClaimDate;
            Claim.ClaimPlace = c.ClaimPlace;
            Claim.RegionID = c.RegionID;
            Claim.ExpertRegionDetailsID = c.ExpertRegionDetailsID;
            Claim.ClaimOther = c.ClaimOther;
            Claim.ClaimThirdParty = c.ClaimThirdParty;
            Claim.ClaimDetails = c.ClaimDetails;
            Claim.ClaimImages = c.ClaimImages;
            Claim.ClaimImagesNo = c.ClaimImagesNo;
            Claim.PolicyDesc = c.PolicyDesc;
 
            // Storage runs before submission, so if saving throws, SubmitClaim is never reached.
            // SubmitClaim receives the original form c, not the TClaim built above.
            MobileDbmlDataAccess.Update_ClaimData(Claim);
            SubmitClaim(c);
            
            return Result;
        }

        catch (Exception ex)
        {
            Result.ExceptionMsg = ex.Message;
            return Result;
        }

    }
}
