/*
 * Serves operations for mobile clients as part of the WCF Service class: travel quote startup data
 * with computed premiums, product and country lookup lists, a mechanical calculator lookup, life
 * quotation updates and emailed registration requests. Each public operation follows one pattern:
 * when the ENABLE_TICKET setting is "1" it requires a Ticket query parameter read through
 * HttpContext.Current and passes it to CheckTicket, then calls MobileDbmlDataAccess and wraps the
 * outcome in a container. Errors raised inside the try blocks do not reach the client as
 * exceptions; the catch puts the message in ExceptionMsg, which is empty on success. Travel
 * pricing loads the plan table once, prices the insured and each member against four plan codes,
 * then applies a configured discount, while registration builds an HTML email sent through
 * SendMailMessage.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Web;
using MobileDataAccess;
using MobileDataAccess.ContainerClass;
using Tools;
using System.Configuration;

//Add Crypto reference to AppCode
using Crypto;
using System.Net;
using System.Net.Mail;
using System.Data.SqlClient;

public partial class Service : IService
{

    #region Travel

    /// <summary>
    /// Builds the travel quote startup data: the plan, nationality and country lists plus four
    /// priced offers for the SCH, SCHD, W65 and W65D plan codes. Each offer sums the insured's
    /// matching plan premium and one matching premium per member, then applies the TRAVEL_DISCOUNT
    /// setting. Any failure, including a missing plan match, ends in the catch, so the caller gets
    /// ExceptionMsg set and My_Result unset.
    /// </summary>
    public ContainerClassObj<TravelContainerClass> Get_Travel_Startup_Data(TravelOffer t)
    {
        // ErrorMessage is the out/ref channel the data-access calls report through; a non-empty
        // value after a lookup is turned into an exception so it reaches ExceptionMsg like any
        // other failure.
        string ErrorMessage = "";

        #region TICKET Service C# 


        ContainerClassObj<TravelContainerClass> MyReturn = new ContainerClassObj<TravelContainerClass>();
        var _exceptionMessage = string.Empty;

        try
        {
            // The ticket gate runs only when ENABLE_TICKET is exactly "1"; then a missing or empty
            // Ticket query parameter throws, and a present one goes to CheckTicket before any data
            // is read. Throwing inside the try means the client gets ExceptionMsg rather than a
            // service fault. The same gate opens every public operation below.
            if (System.Configuration.ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && System.Configuration.ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (HttpContext.Current.Request.QueryString["Ticket"] != null && HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    throw new Exception("Invalid Ticket");
                }
            }


            TravelContainerClass My_TravelContainer = new TravelContainerClass();
            // Plans are fetched for the offer's ENTRY_USER_ID and POLICY_CODE; every premium
            // lookup below filters this same result.
            My_TravelContainer.TravelPlansH = MobileDataAccess.MobileDbmlDataAccess.RetrieveAllTravelPlans(t.ENTRY_USER_ID, t.POLICY_CODE, out ErrorMessage);
            if (ErrorMessage != "") throw new Exception(ErrorMessage);
            // The nationality call's error text is handed by ref into the country call, and only
            // the value left after the country call is checked.
            My_TravelContainer.My_Nationalities = MobileDataAccess.MobileDbmlDataAccess.RetrieveAllNationalities(out ErrorMessage);
            My_TravelContainer.My_Countries = MobileDataAccess.MobileDbmlDataAccess.RetrieveAllCountries(ref ErrorMessage);
            if (ErrorMessage != "") throw new Exception(ErrorMessage);

            //Calculate Members Premium

            Decimal TravelMembersSchengenPrem = 0;
            Decimal TravelMembersSportPrem = 0;
            Decimal TravelMembersW65Prem = 0;
            Decimal TravelMembersW65SportPrem = 0;


            int TravelMembers = 0;

            // TRAVELPERSON_NO is matched against this value: 1 selects single-traveller plan rows,
            // and any number of members selects the rows marked 2, so three members use the same
            // rows as one, each member adding one row's premium.
            if (t.My_Members.Count > 0)
                TravelMembers = 2;
            else
                TravelMembers = 1;

            //Travel members discount
            decimal DiscountPerc = Decimal.Parse(System.Configuration.ConfigurationManager.AppSettings["TRAVEL_DISCOUNT"].ToString());


            //Insured
            string[] arrDOB = t.Travel_INSURED.BIRTHDATE.Split('/');
            // The insured birthdate is split on '/' and rebuilt with its three parts in reverse
            // order, joined by '-', before parsing, so it must have three slash-separated parts
            // with the year last; fewer parts throw IndexOutOfRangeException.
            string strDOB = arrDOB[2] + "-" + arrDOB[1] + "-" + arrDOB[0];
            // Age is the difference of calendar years only, ignoring month and day; a birth year
            // equal to the current year gives 0, which the next line raises to 1.
            int age = DateTime.Now.Year - DateTime.Parse(strDOB).Year;
            if (age==0) age =1;

            // A plan row matches when the age lies within FROMTRAVELAGE and MAXAGEALLOWED
            // inclusive, BODYTYPECODE is SCH, MINAGEALLOWED equals the offer's MPLANS_ID and
            // TRAVELPERSON_NO equals the traveller value.
            var rows = (from oItem in My_TravelContainer.TravelPlansH

                        where oItem.FROMTRAVELAGE <= age && oItem.MAXAGEALLOWED >= age && oItem.BODYTYPECODE == "SCH" && oItem.MINAGEALLOWED == t.MPLANS_ID && oItem.TRAVELPERSON_NO == TravelMembers
                        select oItem);

            // First() runs the query now, while age still holds the insured's age; the query
            // captures the age variable, so deferring it past the member loop would price the
            // insured with the last member's age. No match throws InvalidOperationException.
            var Row = rows.First();

            //Members


            var Members = from oItem_Row in t.My_Members
                          select oItem_Row;

            foreach (INSUREDTRAVELMEMBERS Row_Member in Members)
            {

                // Member birthdates are parsed directly by DateTime.Parse under the current
                // culture, unlike the insured's reordered string.
                age = DateTime.Now.Year - DateTime.Parse(Row_Member.MEMBER_BIRTHDATE).Year;
                if (age == 0) age = 1;
                rows = (from oItem in My_TravelContainer.TravelPlansH
                        where oItem.FROMTRAVELAGE <= age && oItem.MAXAGEALLOWED >= age && oItem.BODYTYPECODE == "SCH" && oItem.MINAGEALLOWED == t.MPLANS_ID && oItem.TRAVELPERSON_NO == TravelMembers
                        select oItem);

                // Each member adds exactly one matching row's TOTALPREMIUM; two members matching
                // rows of 40 and 60 add 100.
                TravelMembersSchengenPrem += rows.First().TOTALPREMIUM;
            }


            int yearPart = 0;

            // age is recomputed for the insured because the member loop left it holding the last
            // member's age.
            age = DateTime.Now.Year - DateTime.Parse(strDOB).Year;
            if (age == 0) age = 1;

            var rows2 = (from oItem in My_TravelContainer.TravelPlansH

                         where oItem.FROMTRAVELAGE <= age && oItem.MAXAGEALLOWED >= age && oItem.BODYTYPECODE == "SCHD" && oItem.MINAGEALLOWED == t.MPLANS_ID && oItem.TRAVELPERSON_NO == TravelMembers
                         select oItem);

            // Same selection with BODYTYPECODE SCHD; Row2 is the insured's row for the sport
            // variant.
            var Row2 = rows2.First();


            //Members


            var Members2 = from oItem_Row in t.My_Members
                           select oItem_Row;

            foreach (INSUREDTRAVELMEMBERS Row_Member in Members2)
            {
                age = DateTime.Now.Year - DateTime.Parse(Row_Member.MEMBER_BIRTHDATE).Year;
                if (age == 0) age = 1;
                rows2 = from oItem in My_TravelContainer.TravelPlansH
                        where oItem.FROMTRAVELAGE <= age && oItem.MAXAGEALLOWED >= age && oItem.BODYTYPECODE == "SCHD" && oItem.MINAGEALLOWED == t.MPLANS_ID && oItem.TRAVELPERSON_NO == TravelMembers
                        select oItem;

                TravelMembersSportPrem += rows2.First().TOTALPREMIUM;

            }

            // A fresh TravelOffer receives the prices, so the incoming offer t is not changed by
            // this method.
            My_TravelContainer.My_TravelOffer = new TravelOffer();

            // Math.Round on a decimal rounds to a whole number with ties to even, and the discount
            // is taken from the rounded sum. Example: insured 100 plus members 50.4 gives
            // Round(150.4) = 150, times 0.1 is 15, so SylverPrem_Old is 150 and SylverPrem is
            // Round(150.4 - 15) = 135.
            Decimal SylverPrem_Total = Math.Round(Row.TOTALPREMIUM + TravelMembersSchengenPrem) * DiscountPerc;




            My_TravelContainer.My_TravelOffer.SylverPrem_Old = Math.Round(Row.TOTALPREMIUM + TravelMembersSchengenPrem);
            // The discounted price subtracts from the unrounded sum and rounds again, so it can
            // differ from Old minus the discount by the rounding of the sum.
            My_TravelContainer.My_TravelOffer.SylverPrem = Math.Round(Row.TOTALPREMIUM + TravelMembersSchengenPrem - SylverPrem_Total);


            Decimal SylverSportPrem_Total = Math.Round(Row2.TOTALPREMIUM + TravelMembersSportPrem) * DiscountPerc;


            My_TravelContainer.My_TravelOffer.SylverSportPrem_Old = Math.Round(Row2.TOTALPREMIUM + TravelMembersSportPrem);
            My_TravelContainer.My_TravelOffer.SylverSportPrem = Math.Round(Row2.TOTALPREMIUM + TravelMembersSportPrem - SylverSportPrem_Total);

            // Plan IDs come only from the insured's rows; member rows contribute premium only.
            My_TravelContainer.My_TravelOffer.SylverPlanshID = Row.PLANSH_ID;
            My_TravelContainer.My_TravelOffer.SylverSportPlanshID = Row2.PLANSH_ID;


            //For above 65
            yearPart = DateTime.Now.Year - DateTime.Parse(strDOB).Year;
            // yearPart holds the same calendar-year age as age and feeds the insured's W65 and
            // W65D lookups.
            if (yearPart == 0) yearPart = 1;

            var rows3 = (from oItem in My_TravelContainer.TravelPlansH

                         where oItem.FROMTRAVELAGE <= yearPart && oItem.MAXAGEALLOWED >= yearPart && oItem.BODYTYPECODE == "W65" && oItem.MINAGEALLOWED == t.MPLANS_ID && oItem.TRAVELPERSON_NO == TravelMembers
                         select oItem);

            // Row3 is the insured's W65 row; as with the others, no match throws and the method
            // returns only the exception message.
            var Row3 = rows3.First();

            //Members

            var Members3 = from oItem_Row in t.My_Members
                           select oItem_Row;

            foreach (INSUREDTRAVELMEMBERS Row_Member in Members3)
            {

                age = DateTime.Now.Year - DateTime.Parse(Row_Member.MEMBER_BIRTHDATE).Year;
                if (age == 0) age = 1;
                rows3 = from oItem in My_TravelContainer.TravelPlansH

                        where oItem.FROMTRAVELAGE <= age && oItem.MAXAGEALLOWED >= age && oItem.BODYTYPECODE == "W65" && oItem.MINAGEALLOWED == t.MPLANS_ID && oItem.TRAVELPERSON_NO == TravelMembers
                        select oItem;

                TravelMembersW65Prem += rows3.First().TOTALPREMIUM;

            }


            //Sport
            yearPart = DateTime.Now.Year - DateTime.Parse(strDOB).Year;
            if (yearPart == 0) yearPart = 1;

            var rows4 = (from oItem in My_TravelContainer.TravelPlansH

                         where oItem.FROMTRAVELAGE <= yearPart && oItem.MAXAGEALLOWED >= yearPart && oItem.BODYTYPECODE == "W65D" && oItem.MINAGEALLOWED == t.MPLANS_ID && oItem.TRAVELPERSON_NO == TravelMembers
                         select oItem);

            // Row4 is the insured's W65D row, paired with the members' W65D premiums for the Gold
            // sport prices.
            var Row4 = rows4.First();

            //Members

            var Members4 = from oItem_Row in t.My_Members
                           select oItem_Row;

            foreach (INSUREDTRAVELMEMBERS Row_Member in Members4)
            {
                age = DateTime.Now.Year - DateTime.Parse(Row_Member.MEMBER_BIRTHDATE).Year;
                if (age == 0) age = 1;
                rows4 = from oItem in My_TravelContainer.TravelPlansH

                        where oItem.FROMTRAVELAGE <= age && oItem.MAXAGEALLOWED >= age && oItem.BODYTYPECODE == "W65D" && oItem.MINAGEALLOWED == t.MPLANS_ID && oItem.TRAVELPERSON_NO == TravelMembers
                        select oItem;

                TravelMembersW65SportPrem += rows4.First().TOTALPREMIUM;

            }

            // Gold prices follow the same round, discount, subtract-and-round steps as the Sylver
            // ones, using the W65 and W65D totals.
            Decimal GoldPrem_Total = Math.Round(Row3.TOTALPREMIUM + TravelMembersW65Prem) * DiscountPerc;


            My_TravelContainer.My_TravelOffer.GoldPrem_Old = Math.Round(Row3.TOTALPREMIUM + TravelMembersW65Prem);
            My_TravelContainer.My_TravelOffer.GoldPrem = Math.Round(Row3.TOTALPREMIUM + TravelMembersW65Prem - GoldPrem_Total);


            Decimal GoldSportPrem_Total = Math.Round(Row4.TOTALPREMIUM + TravelMembersW65SportPrem) * DiscountPerc;


            My_TravelContainer.My_TravelOffer.GoldSportPrem_Old = Math.Round(Row4.TOTALPREMIUM + TravelMembersW65SportPrem);
            My_TravelContainer.My_TravelOffer.GoldSportPrem = Math.Round(Row4.TOTALPREMIUM + TravelMembersW65SportPrem - GoldSportPrem_Total);

            My_TravelContainer.My_TravelOffer.GoldPlanshID = Row3.PLANSH_ID;
            My_TravelContainer.My_TravelOffer.GoldSportPlanshID = Row4.PLANSH_ID;
            // My_Result is set only after all four prices succeed, so a partly filled container is
            // never returned.
            MyReturn.My_Result = My_TravelContainer;
            MyReturn.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            // Only ex.Message reaches the client; the stack trace and inner exceptions are not
            // passed on.
            MyReturn.ExceptionMsg = ex.Message;
        }

        return MyReturn;


        #endregion


    }
    #endregion
    #region Miscellanous
    //-------------PayToBriretixMdata_Get_Startup Method 
    public ContainerClassObj<PayToBriretixContainerClass> Get_PayToBriretix_Startup_Data(PayToBriretixContainerClass t)
    {
        // Loads the product and country lists into a new container. The product call's error text
        // is handed by ref into the country call, and only the value left after both is checked.
        string ErrorMessage = "";

        #region TICKET Service C# 


        ContainerClassObj<PayToBriretixContainerClass> MyReturn = new ContainerClassObj<PayToBriretixContainerClass>();
        var _exceptionMessage = string.Empty;

        try
        {
            if (System.Configuration.ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && System.Configuration.ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (HttpContext.Current.Request.QueryString["Ticket"] != null && HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    throw new Exception("Invalid Ticket");
                }
            }


            PayToBriretixContainerClass PayToBriretixcontainer = new PayToBriretixContainerClass();
            PayToBriretixcontainer.AllProduct = MobileDataAccess.MobileDbmlDataAccess.RetrieveAllProducts(out ErrorMessage);
            PayToBriretixcontainer.Countries = MobileDataAccess.MobileDbmlDataAccess.RetrieveAllCountries(ref ErrorMessage);
            if (ErrorMessage != "") throw new Exception(ErrorMessage);
            MyReturn.My_Result = PayToBriretixcontainer;
            MyReturn.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            MyReturn.ExceptionMsg = ex.Message;
        }

        return MyReturn;


        #endregion
    }
    //-------------PayPoliciesToBriretixMdata_Get_Startup Method 
    public ContainerClassObj<PayToBriretixContainerClass> Get_PayPoliciesToBriretix_Startup_Data(PayToBriretixContainerClass t)
    {
        // Returns the same product and country lists as Get_PayToBriretix_Startup_Data, built the
        // same way.
        string ErrorMessage = "";

        #region TICKET Service C# 
        ContainerClassObj<PayToBriretixContainerClass> MyReturn = new ContainerClassObj<PayToBriretixContainerClass>();
        var _exceptionMessage = string.Empty;

        try
        {
            if (System.Configuration.ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && System.Configuration.ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (HttpContext.Current.Request.QueryString["Ticket"] != null && HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    throw new Exception("Invalid Ticket");
                }
            }

            PayToBriretixContainerClass PayToBriretixcontainer = new PayToBriretixContainerClass();
            PayToBriretixcontainer.AllProduct = MobileDataAccess.MobileDbmlDataAccess.RetrieveAllProducts(out ErrorMessage);
            PayToBriretixcontainer.Countries = MobileDataAccess.MobileDbmlDataAccess.RetrieveAllCountries(ref ErrorMessage);
            if (ErrorMessage != "") throw new Exception(ErrorMessage);
            MyReturn.My_Result = PayToBriretixcontainer;
            MyReturn.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            MyReturn.ExceptionMsg = ex.Message;
        }

        return MyReturn;


        #endregion
    }

    //--------------Get Mechanical Calc:
    public ContainerClass<TMechanicalCalculator> GetMechanicalCalculator(TMechanicalCalculator t)
    {
        // Looks up mechanical calculator rows for a plate number, plate suffix, horsepower ID and
        // year-of-make ID, materialised with ToList.
        string ErrorMessage = "";

        ContainerClass<TMechanicalCalculator> _MyReturn = new ContainerClass<TMechanicalCalculator>();
        var _exceptionMessage = string.Empty;
        try
        {
            if (System.Configuration.ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && System.Configuration.ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (HttpContext.Current.Request.QueryString["Ticket"] != null && HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    throw new Exception("Invalid Ticket");
                }
            }
            // The plate number is turned to text, trimmed and parsed as an int, so a non-numeric
            // or out-of-range plate throws FormatException or OverflowException, reported via
            // ExceptionMsg.
            _MyReturn.My_Result = MobileDataAccess.MobileDbmlDataAccess.GetMechanicalCalculator(int.Parse(t.PLateNo.ToString().Trim()), t.PlateSuffixDesc, t.HorsePowerID, t.YearOfMakeID, out ErrorMessage).ToList();
            _MyReturn.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            _MyReturn.ExceptionMsg = ex.Message;
        }

        return _MyReturn;
    }
    #endregion
    #region Life

    /// <summary>
    /// Saves the quotation and then calls SubmitQuotation with it; My_Result is never filled, so
    /// callers read only ExceptionMsg.
    /// </summary>
    public ContainerClass<TQuotation> Update_LifeProtegeQuotationData(TQuotation t)
    {
        ContainerClass<TQuotation> _MyReturn = new ContainerClass<TQuotation>();
        var _exceptionMessage = string.Empty;

        try
        {

            if (System.Configuration.ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && System.Configuration.ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (HttpContext.Current.Request.QueryString["Ticket"] != null && HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    throw new Exception("Invalid Ticket");
                }
            }
            // ExceptionMsg is cleared before the work, and the catch overwrites it if either call
            // throws.
            _MyReturn.ExceptionMsg = "";
            // The update runs first, so if SubmitQuotation throws, the update call has already
            // returned yet the client still sees an error.
            MobileDataAccess.MobileDbmlDataAccess.Update_QuotationData(t);
            SubmitQuotation(t);
        }
        catch (Exception ex)
        {
            _MyReturn.ExceptionMsg = ex.Message;
        }

        return _MyReturn;
    }
    #endregion

    /// <summary>
    /// Sends the registration details by email through SubmitRegistration; My_Result stays unset,
    /// so only ExceptionMsg tells the caller whether it worked.
    /// </summary>
    public ContainerClass<Params_Get_RegistrationInfo> Update_RegistrationData(Params_Get_RegistrationInfo t)
    {
        ContainerClass<Params_Get_RegistrationInfo> _MyReturn = new ContainerClass<Params_Get_RegistrationInfo>();
        var _exceptionMessage = string.Empty;

        try
        {
            if (System.Configuration.ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && System.Configuration.ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (HttpContext.Current.Request.QueryString["Ticket"] != null && HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    throw new Exception("Invalid Ticket");
                }
            }
            _MyReturn.ExceptionMsg = "";
            SubmitRegistration(t);
        }
        catch (Exception ex)
        {
            _MyReturn.ExceptionMsg = ex.Message;
        }

        return _MyReturn;
    }

    /// <summary>
    /// Builds an HTML table with one row per registration field, each followed by a spacer row,
    /// then mails it. Every field is HTML-encoded before insertion, so markup in user input shows
    /// as text.
    /// </summary>
    void SubmitRegistration(Params_Get_RegistrationInfo t)
    {



        string mailSubject = null;

        mailSubject = "Registration Request";



        string strMessage = null;




        strMessage = "<table style=\"width: 100%;font-family: Arial; font-size: 12px;text-align: justify;\">";
        strMessage = strMessage + "<tr>";
        strMessage = strMessage + "<td style=\"text-align: left\">";
        strMessage = strMessage + "<b>Dear All,</b>";
        strMessage = strMessage + "</td>";
        strMessage = strMessage + "</tr>";
        strMessage = strMessage + "<tr>";
        strMessage = strMessage + "<td>";
        strMessage = strMessage + "<br />";
        strMessage = strMessage + "</td>";
        strMessage = strMessage + "</tr>";


        strMessage = strMessage + "<tr>";
        strMessage = strMessage + "<td style=\"text-align: left\">";
        // ToString() on a null field throws NullReferenceException, which propagates to
        // Update_RegistrationData and becomes its ExceptionMsg.
        strMessage = strMessage + "<b>Full Name:&nbsp;</b>" + WebUtility.HtmlEncode(t.FirstName.ToString());
        strMessage = strMessage + "</td>";
        strMessage = strMessage + "</tr>";
        strMessage = strMessage + "<tr>";
        strMessage = strMessage + "<td>";
        strMessage = strMessage + "<br /></br>";
        strMessage = strMessage + "</td>";
        strMessage = strMessage + "</tr>";

        strMessage = strMessage + "<tr>";
        strMessage = strMessage + "<td style=\"text-align: left\">";
        strMessage = strMessage + "<b>Family Name:&nbsp;</b>" + WebUtility.HtmlEncode(t.FamilyName.ToString());
        strMessage = strMessage + "</td>";
        strMessage = strMessage + "</tr>";
        strMessage = strMessage + "<tr>";
        strMessage = strMessage + "<td>";
        strMessage = strMessage + "<br /></br>";
        strMessage = strMessage + "</td>";
        strMessage = strMessage + "</tr>";

        strMessage = strMessage + "<tr>";
        strMessage = strMessage + "<td style=\"text-align: left\">";
        strMessage = strMessage + "<b>Broker Account Code:&nbsp;</b>" + WebUtility.HtmlEncode(t.BrokerAccountCode.ToString());
        strMessage = strMessage + "</td>";
        strMessage = strMessage + "</tr>";
        strMessage = strMessage + "<tr>";
        strMessage = strMessage + "<td>";
        strMessage = strMessage + "<br /></br>";
        strMessage = strMessage + "</td>";
        strMessage = strMessage + "</tr>";


        strMessage = strMessage + "<tr>";
        strMessage = strMessage + "<td style=\"text-align: left\">";
        strMessage = strMessage + "<b>MOET Registration Code:&nbsp;</b>" + WebUtility.HtmlEncode(t.MOETRegistrationCode.ToString());
        strMessage = strMessage + "</td>";
        strMessage = strMessage + "</tr>";
        strMessage = strMessage + "<tr>";
        strMessage = strMessage + "<td>";
        strMessage = strMessage + "<br /></br>";
        strMessage = strMessage + "</td>";
        strMessage = strMessage + "</tr>";


        strMessage = strMessage + "<tr>";
        strMessage = strMessage + "<td style=\"text-align: left\">";
        strMessage = strMessage + "<b>Mobile Number:&nbsp;</b>" + WebUtility.HtmlEncode(t.MobileNUmber.ToString());
        strMessage = strMessage + "</td>";
        strMessage = strMessage + "</tr>";
        strMessage = strMessage + "<tr>";
        strMessage = strMessage + "<td>";
        strMessage = strMessage + "<br /></br>";
        strMessage = strMessage + "</td>";
        strMessage = strMessage + "</tr>";


        strMessage = strMessage + "<tr>";
        strMessage = strMessage + "<td style=\"text-align: left\">";
        strMessage = strMessage + "<b>My Email:&nbsp;</b>" + WebUtility.HtmlEncode(t.EmailAddress.ToString());
        strMessage = strMessage + "</td>";
        strMessage = strMessage + "</tr>";
        strMessage = strMessage + "<tr>";
        strMessage = strMessage + "<td>";
        strMessage = strMessage + "<br />";
        strMessage = strMessage + "</td>";
        strMessage = strMessage + "</tr>";



        strMessage = strMessage + "<tr>";
        strMessage = strMessage + "<td style=\"text-align: left\">";
        // Address parts are joined with ", " before encoding; only Floor is called with
        // ToString(), so a null Floor throws, while a null Building, Street, Region or CountryDesc
        // becomes empty text between commas.
        strMessage = strMessage + "<b>Full Address:&nbsp;</b>" + WebUtility.HtmlEncode(t.Floor.ToString() + ", " + t.Building + ", " + t.Street + ", " + t.Region + ", " + t.CountryDesc);
        strMessage = strMessage + "</td>";
        strMessage = strMessage + "</tr>";
        strMessage = strMessage + "<tr>";
        strMessage = strMessage + "<td>";
        strMessage = strMessage + "<br />";
        strMessage = strMessage + "</td>";
        strMessage = strMessage + "</tr>";



        strMessage = strMessage + "<td style=\"text-align: left\">";
        strMessage = strMessage + "<b>Registration Request  From Mobile App</b>";

        strMessage = strMessage + "<br />";
        strMessage = strMessage + "</td>";
        strMessage = strMessage + "</tr>";




        strMessage = strMessage + "</table>";
        // The message goes to the ToITEmail address with CCITEmail copied; the third and last
        // arguments are passed empty. A missing setting throws NullReferenceException on
        // ToString().
        SendMailMessage("no-reply@company.example", System.Configuration.ConfigurationManager.AppSettings["ToITEmail"].ToString(), "", System.Configuration.ConfigurationManager.AppSettings["CCITEmail"].ToString(), mailSubject, strMessage, "");
    }

    /// <summary>
    /// Same steps as Update_LifeProtegeQuotationData: ticket gate, Update_QuotationData, then
    /// SubmitQuotation, with errors returned in ExceptionMsg and My_Result left unset.
    /// </summary>
    public ContainerClass<TQuotation> Update_LifeExpansionQuotationData(TQuotation t)
    {
        ContainerClass<TQuotation> _MyReturn = new ContainerClass<TQuotation>();
        var _exceptionMessage = string.Empty;

        try
        {
            if (System.Configuration.ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && System.Configuration.ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (HttpContext.Current.Request.QueryString["Ticket"] != null && HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    throw new Exception("Invalid Ticket");
                }
            }


            _MyReturn.ExceptionMsg = "";

            MobileDataAccess.MobileDbmlDataAccess.Update_QuotationData(t);
            SubmitQuotation(t);
        }
        catch (Exception ex)
        {
            _MyReturn.ExceptionMsg = ex.Message;
        }

        return _MyReturn;
    }
}
