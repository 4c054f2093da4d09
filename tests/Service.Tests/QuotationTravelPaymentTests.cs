/*
 * Checks the quotation, registration, travel, medical offer, payment and mechanical fee calls of
 * Service against the seeded rows. Calls that store something are followed by Db reads of the
 * stored rows, and calls that send mail are followed by Mailbox.Find on a unique Guid placed in
 * the request. Three static helpers build a travel request, a travel policy and a one-member
 * medical offer, so each test sets only what it checks. The travel policy and medical offer tests
 * send the stored object back a second time and check that the stored members follow what was
 * sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MobileDataAccess;
using MobileDataAccess.ContainerClass;
using Xunit;

// Life quotations, registration, travel, medical offers, payments and the mechanical calculator
// (src/Service.cs and src/Service.svc.cs), against db/seed.sql and the mail receiver.
public class QuotationTravelPaymentTests
{
    /// <summary>
    /// A new Service per test, since xUnit creates the class anew for each one.
    /// </summary>
    readonly Service service = new Service();

    [Fact]
    public void LifeQuotationRequestsAreStoredAndMailedToTheLifeDepartmentWithWhatWasTypedEncoded()
    {
        // The three life products take the same TQuotation and return the same container type, so
        // one loop runs the same checks on each, with a new subject per pass to keep each mail and
        // row apart.
        var requests = new Func<TQuotation, ContainerClass<TQuotation>>[] { service.Update_LifeEquilibriumQuotationData, service.Update_LifeProtegeQuotationData, service.Update_LifeExpansionQuotationData };
        foreach (var request in requests)
        {
            var subject = Guid.NewGuid().ToString();
            var quotation = new TQuotation { QuotationSubject = subject, FullName = "Jo & Al Doe", Email = "jo@example.com", Phone = "01", SumInsured = "5000", BirthDate = "01/02/1980", Details = "-", OtherInfo = "jo@example.com~jo@example.com" };
            Assert.Equal("", request(quotation).ExceptionMsg);
            var mail = Mailbox.Find("Subject: Quotation Request for: " + subject);
            Assert.Contains("To: life@insurer.example", mail);
            Assert.Contains("Cc: life-cc@insurer.example", mail);
            // The ampersand typed in the name arrives in the mail as &amp;, so the typed text is
            // HTML-encoded before it goes into the message.
            Assert.Contains("Jo &amp; Al Doe", mail);
            // Exactly one row per subject shows each call stores its quotation once.
            Assert.Equal(1L, Db.Scalar<long>($"SELECT count(*) FROM TBL_QUOTATION WHERE QUOTATIONSUBJECT='{subject}'"));
        }
    }

    [Fact]
    public void RegistrationIsMailedToIT()
    {
        var name = Guid.NewGuid().ToString("N");
        Assert.Equal("", service.Update_RegistrationData(new Params_Get_RegistrationInfo { FirstName = name, FamilyName = "Doe", BrokerAccountCode = "7", MOETRegistrationCode = "8", MobileNUmber = "03", EmailAddress = "jo@example.com", Floor = "1" }).ExceptionMsg);
        var mail = Mailbox.Find(name);
        Assert.Contains("Subject: Registration Request", mail);
        Assert.Contains("To: it@insurer.example", mail);
        Assert.Contains("Cc: it-cc@insurer.example", mail);
    }

    /// <summary>
    /// Builds a request for plan 1 with an insured born forty years back (day/month/year) and one
    /// member per given birth date; with no arguments the member list is empty.
    /// </summary>
    static TravelOffer TravelRequest(params string[] memberBirthDates) => new TravelOffer
    {
        POLICY_CODE = "TR", MPLANS_ID = 1,
        Travel_INSURED = new TBL_INSUREDTRAVEL { BIRTHDATE = "15/06/" + (DateTime.Now.Year - 40) },
        My_Members = memberBirthDates.Select(d => new INSUREDTRAVELMEMBERS { MEMBER_BIRTHDATE = d }).ToList(),
    };

    [Fact]
    public void TravelPlansArePricedForTheInsuredAloneLessTheDiscount()
    {
        var data = service.Get_Travel_Startup_Data(TravelRequest()).My_Result;
        Assert.Equal(2, data.My_Nationalities.Count);
        var offer = data.My_TravelOffer;
        // Each plan appears as its old premium followed by the one charged, and each charged one
        // is 90% of the old: 40 to 36, 60 to 54, 100 to 90, 120 to 108.
        Assert.Equal(new decimal[] { 40, 36, 60, 54, 100, 90, 120, 108 }, new[] { offer.SylverPrem_Old, offer.SylverPrem, offer.SylverSportPrem_Old, offer.SylverSportPrem, offer.GoldPrem_Old, offer.GoldPrem, offer.GoldSportPrem_Old, offer.GoldSportPrem });
        // A plan with no rates answers the error.
        var request = TravelRequest();
        request.MPLANS_ID = 2;
        Assert.NotEqual("", service.Get_Travel_Startup_Data(request).ExceptionMsg);
    }

    [Fact]
    public void TravelPlansArePricedWithTheMembersRatesByAge()
    {
        // The member's date is given as year-01-01, seventy years back.
        var offer = service.Get_Travel_Startup_Data(TravelRequest((DateTime.Now.Year - 70) + "-01-01")).My_Result.My_TravelOffer;
        // Persons with members: the insured at 35 and the member, over 65, at 70; Math.Round takes 94.5 to 94.
        Assert.Equal(105m, offer.SylverPrem_Old);
        // The same 10% off as for the insured alone holds with members: 105 × 0.9 = 94.5 before
        // rounding.
        Assert.Equal(94m, offer.SylverPrem);
        Assert.Equal(220m, offer.GoldSportPrem_Old);
    }

    [Fact]
    public void TravelPolicyIsStoredWithItsNumberDescriptionAndMembers()
    {
        var stored = service.Edit_Travel(TravelPolicy("Al Doe", "Lu Doe"));
        Assert.Equal("", stored.ExceptionMsg);
        var p = stored.My_Result;
        // The description is built as 02/TR/current year/policy number/0, so it can only be
        // checked once the number is given.
        Assert.Equal($"02/TR/{DateTime.Now.Year}/{p.POLICY_NO}/0", p.POLICY_DESC);
        // The id of the stored insured is copied onto the policy and onto the members, the first
        // of which is checked here.
        Assert.Equal(p.INSURED_ID, p.Travel_INSURED.INSUREDTRAVEL_ID);
        Assert.Equal(p.Travel_INSURED.INSUREDTRAVEL_ID, p.My_Members[0].INSUREDTRAVEL_ID);
        Assert.Equal(p.POLICY_NO, Db.Scalar<long>("SELECT POLICY_NO FROM TBL_POLICy WHERE POLICIES_ID=" + p.POLICIES_ID));
        // ORDER BY 1 LIMIT 1 picks the first name in sort order, which is Al Doe of the two.
        Assert.Equal("Al Doe", Db.Scalar<string>($"SELECT MEMBER_NAME FROM TBL_INSUREDTRAVEL_MEMBER WHERE POLICIES_ID={p.POLICIES_ID} AND INSUREDTRAVEL_ID={p.INSURED_ID} ORDER BY 1 LIMIT 1"));
        // Sent again with a member less, it keeps only the member sent.
        p.My_Members.RemoveAt(1);
        // After RemoveAt(1) drops Lu Doe, one member row is left for the policy, so a second save
        // deletes members no longer sent rather than only adding.
        Assert.Equal("", service.Edit_Travel(p).ExceptionMsg);
        Assert.Equal(1L, Db.Scalar<long>("SELECT count(*) FROM TBL_INSUREDTRAVEL_MEMBER WHERE POLICIES_ID=" + p.POLICIES_ID));
    }

    static TravelPolicy TravelPolicy(params string[] members) => new TravelPolicy
    {
        POLICY_CODE = "TR", NETPREMIUM = 90, TOTALPREMIUM = 100,
        Travel_INSURED = new TBL_INSUREDTRAVEL { INSURED_NAME = "Jo Doe", COUNTRIES_ID = 1, BIRTHDATE = "15/06/1986" },
        My_Members = members.Select(m => new INSUREDTRAVELMEMBERS { MEMBER_NAME = m, MEMBER_PREMIUM = 35 }).ToList(),
    };

    [Fact]
    public void TravelPoliciesStoredAtOnceGetEachTheirOwnNumber()
    {
        // Eight saves run at once on thread-pool tasks and the numbers they get must all differ,
        // so numbering hands out no duplicate under concurrent calls.
        var numbers = Task.WhenAll(Enumerable.Range(0, 8).Select(i => Task.Run(() => service.Edit_Travel(TravelPolicy()).My_Result.POLICY_NO))).Result;
        Assert.Equal(8, numbers.Distinct().Count());
    }

    static OFFER_MEDICALOFFER MedicalOffer() => new OFFER_MEDICALOFFER
    {
        OfferCode = "MD", ProposerName = "Jo Doe", Class = "A",
        My_Members = new List<OFFER_MEDICALOFFER_DETAILS> { new OFFER_MEDICALOFFER_DETAILS { MEMBER_NAME = "Jo Doe", MEMBER_BIRTHDATE = 1980, Premium = 900, Deduct300 = 1, Deduct500 = 2, Deduct1000 = 3, Ambulatory = 4, Medecine = 5, DoctorVisit = 6, AmbulatoryLimited = 7 } },
    };

    [Fact]
    public void MedicalOfferIsStoredWithItsMembersAndTheSharedOneMarked()
    {
        var offer = service.Edit_Medical(MedicalOffer()).My_Result;
        Assert.Equal(offer.OFFER_MEDICALOFFER_ID, offer.My_Members[0].OFFER_MEDICALOFFER_ID);
        // Sent again with its member removed, it keeps none.
        offer.My_Members.Clear();
        Assert.Equal("", service.Edit_Medical(offer).ExceptionMsg);
        Assert.Equal(0L, Db.Scalar<long>("SELECT count(*) FROM TBL_OFFER_MEDICALOFFER_DETAIL WHERE OFFER_MEDICALOFFER_ID=" + offer.OFFER_MEDICALOFFER_ID));
        Assert.Equal("A", Db.Scalar<string>("SELECT classDesc FROM TBL_OFFER_MEDICALOFFER WHERE OFFER_MEDICALOFFER_ID=" + offer.OFFER_MEDICALOFFER_ID));
        // Edit_Medical leaves SHARED false while Edit_MedicalSharing on an equal offer stores it
        // true; that flag is the difference checked between the two calls.
        Assert.False(Db.Scalar<bool>("SELECT SHARED FROM TBL_OFFER_MEDICALOFFER WHERE OFFER_MEDICALOFFER_ID=" + offer.OFFER_MEDICALOFFER_ID));
        var shared = service.Edit_MedicalSharing(MedicalOffer()).My_Result;
        Assert.True(Db.Scalar<bool>("SELECT SHARED FROM TBL_OFFER_MEDICALOFFER WHERE OFFER_MEDICALOFFER_ID=" + shared.OFFER_MEDICALOFFER_ID));
    }

    [Fact]
    public void PaymentStartupListsProductsAndCountriesAndTheReceiptIsStored()
    {
        Assert.Equal(3, service.Get_PayToBriretix_Startup_Data(new PayToBriretixContainerClass()).My_Result.AllProduct.Count);
        Assert.Equal(3, service.Get_PayPoliciesToBriretix_Startup_Data(new PayToBriretixContainerClass()).My_Result.Countries.Count);
        var payment = new Params_VerifyPolicy { PAYER_NAME = "Jo Doe", CURRID = 840, AMOUNT = 150.6m, My_Policies = new List<My_PoliciesDetails> { new My_PoliciesDetails { POILCYDESC = "02/TR/2026/1/0", INSUREDNAME = "Jo Doe", TOTALPREMIUMUSD = 150.6m } } };
        var receipt = service.Edit_PayPoliciesToBriretix(payment).My_Result;
        Assert.True(receipt.RECEIPTS_ID > 0);
        // 150.6 is stored as 151, so the AMOUNT column keeps whole units and the value is rounded
        // rather than cut.
        Assert.Equal(151m, Db.Scalar<decimal>("SELECT AMOUNT FROM TBL_RECEIPT WHERE RECEIPTS_ID=" + receipt.RECEIPTS_ID));
        // Each policy is written as description:insured name:USD premium, followed by a tilde.
        Assert.Equal("02/TR/2026/1/0:Jo Doe:150.6~", Db.Scalar<string>("SELECT POLICYDETAILS FROM TBL_RECEIPT WHERE RECEIPTS_ID=" + receipt.RECEIPTS_ID));
    }

    [Fact]
    public void MechanicalFeeByHorsePowerAndYearOfMake()
    {
        // The plate number is sent with spaces around it and must come back trimmed.
        var fee = service.GetMechanicalCalculator(new TMechanicalCalculator { PLateNo = " 123456 ", PlateSuffixDesc = "B", HorsePowerID = 1, YearOfMakeID = 2 }).My_Result;
        Assert.Equal(120m, fee[0].MECHANICAL_FEE);
        Assert.Equal("123456", fee[0].PLateNo);
    }
}
