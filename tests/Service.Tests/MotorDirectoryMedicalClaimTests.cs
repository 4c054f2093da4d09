/*
 * Checks the motor, directory, medical, start-up and claim calls of Service against the rows
 * seeded by db/seed.sql. Most tests call one method and compare the My_Result it returns with
 * seeded totals and counts, and the calls that can fail also check that ExceptionMsg is empty. The
 * claim test goes further: it reads the stored row back through Db and finds the sent message with
 * Mailbox.Find.
 */
using System;
using System.Linq;
using MobileDataAccess.ContainerClass;
using Xunit;

// Motor, directories, medical look-ups, app start and claims (src/Service.MotorDirectoryMedicalClaim.cs), against db/seed.sql
// and the mail receiver.
public class MotorDirectoryMedicalClaimTests
{
    /// <summary>
    /// xUnit builds a new instance of the class for each test, so every test gets its own Service
    /// and shares no state with the others through this field.
    /// </summary>
    readonly Service service = new Service();

    [Fact]
    public void MotorLookUpsAndPlans()
    {
        var bodyType = service.RetrieveAllBodyType().My_Result.Single(b => b.Code == "PC");
        Assert.Equal(120m, service.GetPlansHFromBodyType(bodyType).My_Result.Single().TOTALPREMIUM);
        Assert.Equal(2, service.RetrieveAllCarMarks().My_Result.Count);
        // YearDOBID takes a year of birth, so this asks for a 30-year-old; the year is worked out
        // from today so the age stays the same whatever year the test runs.
        var expat = service.GetXPLATPlansHUserCriteria(new TXpatPLansH { GenderID = 2, YearDOBID = DateTime.Now.Year - 30 });
        Assert.Equal("", expat.ExceptionMsg);
        Assert.Equal(550m, expat.My_Result.Single().TOTALPREMIUM);
    }

    /// <summary>
    /// Each row turns on at most one option, so its premium shows that option alone against the 300
    /// of the first row: a franchise of 100 takes 20 off, one of 150 takes 40 off, and hold-up,
    /// replacement and reparation add 50, 75 and 60.
    /// </summary>
    [Theory]
    [InlineData("", false, false, false, 300)]
    [InlineData("100", false, false, false, 280)]
    [InlineData("150", false, false, false, 260)]
    [InlineData("", true, false, false, 350)]
    [InlineData("", false, true, false, 375)]
    [InlineData("", false, false, true, 360)]
    public void AllRiskPremiumWithTheFranchiseAndOptions(string franchise, bool holdUp, bool replacement, bool reparation, decimal premium)
    {
        var rates = service.GetPlansHToAllRisk(new AllRiskContainerClass { YearID = 1, pkCarsMakeID = 1, CarValue = 10000, AllRiskFranchise = franchise, HoldUp_AllRisk = holdUp, Replacement_AllRisk = replacement, Reparation_AllRisk = reparation });
        Assert.Equal("", rates.ExceptionMsg);
        Assert.Equal(premium, rates.My_Result.Single().TOTALPREMIUM);
    }

    [Fact]
    public void DirectoriesListTheirRows()
    {
        var experts = service.GetExpertListCriteria().My_Result;
        Assert.Equal("North Expert", experts.Single(e => e.RegionName == "North").ExpertName);
        Assert.Equal(2, service.GetHospitalListCriteria().My_Result.Count);
        Assert.Equal(3, service.GetProdutsListCriteria().My_Result.Count);
        Assert.Equal(2, service.GetBranchesListCriteria().My_Result.Count);
        Assert.Equal(35.5018m, service.Get_Ac_By_Map().My_Result.Single().Longitude);
    }

    [Fact]
    public void MedicalProgrammesAndClasses()
    {
        var medical = service.Get_Medical_Startup_Data().My_Result;
        Assert.Equal(2, medical.My_MEDICALPROGCODE.Count);
        Assert.Equal(3, medical.My_MEDICALPROGCLASS.Count);
        Assert.Single(service.Get_Ajial_Startup_Data().My_Result.My_MEDICALPROGCLASS);
        Assert.Equal(new[] { "A", "B" }, service.GetMedicalClassesByProgCode(new MedicalContainerClass { OFFER_MEDICALPROGCODE_ID = 1 }).My_Result.Select(c => c.ClassDesc));
    }

    [Fact]
    public void MedicalTariffOfEachMemberByHisAge()
    {
        int year = DateTime.Now.Year;
        // Four birth years, for ages 10, 30, 60 and 30, come back as three tariff rows, and the
        // 60-year-old's row is the third, checked by its birth year.
        var tarif = service.GetMedicalTarifByUserCriteria(new MedicalContainerClass { OFFER_MEDICALPROGCODE_ID = 1, ProgClassDesc = "A", CNSSCode = "Y", InsNo = "3", DOB1 = year - 10, DOB2 = year - 30, DOB3 = year - 60, DOB4 = year - 30 });
        Assert.Equal("", tarif.ExceptionMsg);
        Assert.Equal(new decimal?[] { 400, 700, 1200 }, tarif.My_Result.Select(t => t.Premium));
        Assert.Equal(year - 60, tarif.My_Result[2].MEMBER_BIRTHDATE);
        Assert.Equal(580m, tarif.My_Result[1].Deduct1000);
    }

    [Fact]
    public void VersionAndTicket()
    {
        var start = service.GetVersionNo().My_Result;
        Assert.Equal("1.0.0", start.My_MobileVersion);
        // The ticket is Base64 text; only the length of the decoded bytes is checked, not their
        // content.
        Assert.Equal(256, Convert.FromBase64String(start.My_UserInfo.Ticket).Length);
    }

    [Fact]
    public void ClaimIsStoredAndMailedToClaims()
    {
        // A fresh Guid makes the claim details unique, so both the SELECT and Mailbox.Find match
        // only this run's row and mail even when earlier runs left theirs behind.
        var details = Guid.NewGuid().ToString("N");
        var claim = new ClaimFormClass { ClaimDate = new DateTime(2026, 12, 1), ClaimPlace = "Beirut", RegionID = 1, ExpertRegionDetailsID = 1, ClaimDetails = details, ClaimImagesNo = 0, PolicyDesc = "02/MT/2026/1/0" };
        Assert.Equal("", service.Update_ClaimData(claim).ExceptionMsg);
        Assert.Equal("Beirut", Db.Scalar<string>($"SELECT ClaimPlace FROM TClaim WHERE ClaimDetails='{details}'"));
        var mail = Mailbox.Find(details);
        Assert.Contains("Subject: Claim Request for: 02/MT/2026/1/0", mail);
        Assert.Contains("To: claims@insurer.example", mail);
        Assert.Contains("Cc: claims-cc@insurer.example", mail);
    }
}
