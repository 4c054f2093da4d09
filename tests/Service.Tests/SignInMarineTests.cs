/*
 * Checks the sign-in, password reset, start-up reference lists and marine calls of Service against
 * the rows seeded by db/seed.sql. The sign-in tests compare what is returned for a right and a
 * wrong password, and the reset test changes a password and then signs in with it. The cover rate
 * theory tries combinations of route, broker and cover. The marine offer tests save an offer, save
 * it again with the ids it got, and read the stored rows back through Db.
 */
using System;
using MobileDataAccess.ContainerClass;
using Xunit;

// Sign-in, forgotten password, registration and marine (src/Service.SignInMarine.cs), against db/seed.sql.
public class SignInMarineTests
{
    readonly Service service = new Service();

    [Fact]
    public void SignInAnswersTheUserOnlyForHisPassword()
    {
        var user = service.IsAuthenticated_JSON(new Params_IsAuthenticated { UserName = "broker1", Password = "secret1" });
        Assert.Equal("", user.ExceptionMsg);
        Assert.Equal("First Broker", user.My_Result.FULLNAME);
        // A wrong password gives no user rather than an error, so callers test My_Result for null.
        Assert.Null(service.IsAuthenticated_JSON(new Params_IsAuthenticated { UserName = "broker1", Password = "secret2" }).My_Result);
    }

    [Fact]
    public void GarageSignIn()
    {
        var garage = service.IsAuthenticated_JSON_Garage(new Params_IsAuthenticated { UserName = "garage1", Password = "secret1" });
        Assert.Equal("First Garage", garage.My_Result.GARAGE_NAME);
    }

    [Fact]
    public void ResetPasswordLetsTheUserSignInWithTheNewOne()
    {
        var users = service.Get_ForgetPassword_Startup_Data(new ForgetPassword_Startup_Data()).My_Result.My_ForgetPassword_Users;
        var user = users.Find(u => u.USERNAME == "broker2");
        Assert.Equal("broker2@company.example", user.EMAIL);
        // A new random password per run keeps the test from passing on a value stored by an
        // earlier run.
        user.PASSWORD = Guid.NewGuid().ToString();
        Assert.Equal("", service.Update_ResetPassword(user).ExceptionMsg);
        // The stored value differs from the one typed, yet signing in with the typed password
        // returns the same user, so the password is not kept as typed.
        Assert.NotEqual(user.PASSWORD, Db.Scalar<string>("SELECT PASSWORD FROM TBL_USER WHERE USER_ID=" + user.USER_ID));
        Assert.Equal(user.USER_ID, service.IsAuthenticated_JSON(new Params_IsAuthenticated { UserName = "broker2", Password = user.PASSWORD }).My_Result.USER_ID);
    }

    [Fact]
    public void StartupDataListsTheReferenceRows()
    {
        Assert.Contains(service.Get_RegisterBriretix_Startup_Data(new RegisterBriretix_Startup_Data()).My_Result.My_Registration_Country, c => c.COUNTRY_NAME == "Lebanon");
        var marine = service.Get_Marine_Startup_Data(new Marine_Startup_Data()).My_Result;
        Assert.Equal(2, marine.My_Covers.Count);
        Assert.Equal(3, marine.My_Org_Country.Count);
        Assert.Equal(3, marine.My_Regions.Count);
        Assert.Equal(2, marine.My_GoodsType.Count);
        Assert.Equal(50m, marine.My_COVERS_USERS_MINPREMIUM[0].MINPREMIUM);
    }

    [Theory]
    [InlineData(2, 1, 1, 1, 0.25)]  // the direct route's rate
    [InlineData(1, 3, 1, 1, 0.40)]  // only the route back has a rate
    [InlineData(3, 1, 2, 2, 0.15)]  // the broker's coefficient over the plan's rate
    [InlineData(2, 3, 2, 2, 0.15)]  // the broker's coefficient with no plan at all
    public void CoverRate(long source, long dest, long user, long cover, decimal rate)
    {
        // Source and destination regions, broker and cover vary per row, and the goods type is
        // always 1.
        var plan = service.Get_CoverRate_By_Cover_ID(new Params_Get_CoverRate_By_Cover_ID { SOURCE_REGIONS_ID = source, DEST_REGIONS_ID = dest, GOODSTYPE_ID = 1, COVERS_ID = cover, USER_ID = user });
        Assert.Equal("", plan.ExceptionMsg);
        Assert.Equal(rate, plan.My_Result.MPLANS_RATE);
    }

    [Fact]
    public void NoRateAndNoCoefficientAnswersNoPlan()
    {
        // This is the same route and cover as the last theory row but with broker 1 instead of 2:
        // without that broker's coefficient and with no route rate, there is no plan at all.
        Assert.Null(service.Get_CoverRate_By_Cover_ID(new Params_Get_CoverRate_By_Cover_ID { SOURCE_REGIONS_ID = 2, DEST_REGIONS_ID = 3, GOODSTYPE_ID = 1, COVERS_ID = 2, USER_ID = 1 }).My_Result);
    }

    static MarineOffer Offer() => new MarineOffer
    {
        OFFERS_CODE = "MC", SUMINSURED = 1000, STARTDATE = new DateTime(2026, 12, 1),
        My_INSURED = new MobileDataAccess.TBL_INSURED { INSURED_NAME = "Acme" },
        My_OFFERS_MARINE = new OFFERS_MARINE { VESSELNAME = "Sea Star", DEDUCTIBLE_RATE = 0.5m },
    };

    [Fact]
    public void MarineOfferStoredThenUpdatedKeepsItsIds()
    {
        // A first save starts from zero ids and must give the offer, its insured and its marine
        // details each a new id.
        var stored = service.Edit_MarineOffer(Offer()).My_Result;
        Assert.True(stored.OFFERS_ID > 0 && stored.INSURED_ID > 0 && stored.My_OFFERS_MARINE.OFFERS_MARINE_ID > 0);
        var again = Offer();
        again.OFFERS_ID = stored.OFFERS_ID;
        // All three ids from the first save are put back on the new object, the insured id both on
        // the offer and on the insured, so the second save updates rather than inserts.
        again.INSURED_ID = again.My_INSURED.INSURED_ID = stored.INSURED_ID.Value;
        again.My_OFFERS_MARINE.OFFERS_MARINE_ID = stored.My_OFFERS_MARINE.OFFERS_MARINE_ID;
        again.SUMINSURED = 2000;
        var updated = service.Edit_MarineOffer(again).My_Result;
        Assert.Equal(stored.OFFERS_ID, updated.OFFERS_ID);
        Assert.Equal(stored.My_OFFERS_MARINE.OFFERS_MARINE_ID, updated.My_OFFERS_MARINE.OFFERS_MARINE_ID);
        Assert.Equal(2000m, Db.Scalar<decimal>("SELECT SUMINSURED FROM TBL_OFFER WHERE OFFERS_ID=" + stored.OFFERS_ID));
        // A single marine row for the offer shows the second save updated it instead of adding
        // another.
        Assert.Equal(1L, Db.Scalar<long>("SELECT count(*) FROM TBL_OFFERS_MARINE WHERE OFFERS_ID=" + stored.OFFERS_ID));
    }

    [Fact]
    public void SharedMarineOfferIsStoredAndMarkedShared()
    {
        var shared = service.Edit_MarineOfferSharing(Offer());
        Assert.Equal("", shared.ExceptionMsg);
        // Edit_MarineOfferSharing stores the offer with SHARED set, which Edit_MarineOffer is not
        // checked for.
        Assert.True(Db.Scalar<bool>("SELECT SHARED FROM TBL_OFFER WHERE OFFERS_ID=" + shared.My_Result.OFFERS_ID));
    }
}
