/*
 * Stores fire and personal accident offers through Service, built only from the ids and values its
 * startup calls return, then reads the rows back with Db to check what was kept. The fire test
 * sends the stored offer again from its own reply, to show that a resend updates the same offer
 * and replaces its children rather than adding to them. The PA test stores an offer, then updates
 * it with sharing, and checks the id, premium, shared flag, holder and number of covers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MobileDataAccess.ContainerClass;
using MobileDataAccess.OfferFire;
using Xunit;

// Fire and personal accident offers (src/Service.Fire.cs, src/Service.FireShareAndPA.cs), against db/seed.sql.
public class FireAndPATests
{
    readonly Service service = new Service();

    [Fact]
    public void FireOfferStoredThenSentAgainHoldsCoversOfTheThreeKindsClausesAndPremiumsOnce()
    {
        var startup = service.Get_FireOffer_Startup_Data(new Marine_Startup_Data()).My_Result;
        // Every lookup list the fire form needs must be non-empty, or the picks below would fail.
        Assert.All(new IList[] { startup.My_WCClASSESRATE, startup.My_ARCHITECTDEBRIS, startup.My_WCClASSESSUMINSURED, startup.My_ELEVATORPREM, startup.My_PARKINGPREM,
            startup.My_INSURANCECLASSES, startup.My_FIRE_BUILDING_TYPE, startup.My_FIRECOVERS_SUB_CATEGORIES, startup.My_WORKMENMINPREM }, Assert.NotEmpty);
        var classId = startup.My_INSURANCECLASSES[0].OFFER_INSURANCECLASSES_ID;
        // The first insurance class yields exactly one condition.
        var data = service.Get_FireOffer_Data_By_ClassID(new Get_FireOffer_Data_By_ClassID { OFFER_INSURANCECLASSES_ID = classId }).My_Result;
        Assert.Single(data.My_INSCLASSESCOND);
        // Picks the covers flagged for one grid (LM7, TPL or WC), each with a calculated premium
        // of 10.
        List<TLM7COVERDATA> Covers(Func<TBL_OFFER_LM7COVER, bool?> grid) => data.My_FireCovers.Where(c => grid(c) == true)
            .Select(c => new TLM7COVERDATA { OFFER_LM7COVERS_ID = c.OFFER_LM7COVERS_ID, CoverDesc_EN = c.CoverDesc_EN, CalculatedPrem = 10 }).ToList();
        var offer = new TLM7OfferData
        {
            InsuredName = "Acme", OFFER_INSURANCECLASSES_ID = classId, OfferDate = new DateTime(2026, 12, 1),
            LM7Covers = Covers(c => c.LM7Grid), TPLCovers = Covers(c => c.TPLGrid), WCCovers = Covers(c => c.WCGrid),
            Clauses = data.My_FIRECLAUSES.Select(c => new TLM7ClausesData { OFFER_FIRECLAUSES_ID = c.OFFER_FIRECLAUSES_ID }).ToList(),
            LM7Premium = data.My_TLM7PremiumDesc.Select(p => new TLM7PremiumData { LM7Policy_EN = p.LM7Policy_EN, Premium = 30 }).ToList(),
            MyFIRECOVERS_SUB_CATEGORIES_DATA = startup.My_FIRECOVERS_SUB_CATEGORIES
                .Select(s => new MyFIRECOVERS_SUB_CATEGORIES_DATA { OFFER_LM7COVERS_ID = s.OFFER_LM7COVERS_ID, DEFAULT_AMOUNT = s.DEFAULT_AMOUNT }).ToList(),
        };
        // The first call inserts the offer, and its reply carries the new key.
        var reply = service.Edit_FireOffer(offer).My_Result;
        var id = reply.OFFER_LM7OFFERDATA_ID;
        var stored = service.Edit_FireOffer(reply); // sent again from its reply: the children stay as sent
        Assert.Equal("", stored.ExceptionMsg);
        // Both saves keep the same key.
        Assert.Equal(id, stored.My_Result.OFFER_LM7OFFERDATA_ID);
        var where = " WHERE OFFER_LM7OFFERDATA_ID=" + stored.My_Result.OFFER_LM7OFFERDATA_ID;
        Assert.Equal("Acme", Db.Scalar<string>("SELECT InsuredName FROM TBL_OFFER_LM7OFFERDATA" + where));
        // One cover per grid, in insertion order; a duplicated child would show up here twice.
        Assert.Equal("Fire and lightning,Third party liability,Workmen compensation",
            Db.Scalar<string>("SELECT string_agg(CoverDesc_EN, ',' ORDER BY OFFER_LM7COVERDATA_ID) FROM TBL_OFFER_LM7COVERDATA" + where));
        // Two clauses, premium 30 counted once despite two saves, and sub-category defaults
        // summing to 100000.
        Assert.Equal(2L, Db.Scalar<long>("SELECT count(*) FROM TBL_OFFER_DATACLAUSE" + where));
        Assert.Equal(30m, Db.Scalar<decimal>("SELECT sum(Premium) FROM TBL_OFFER_LM7COVERPREMIUM" + where));
        Assert.Equal(100000m, Db.Scalar<decimal>("SELECT sum(DEFAULT_AMOUNT) FROM TBL_FIRECOVERS_SUB_CATEGORIES_DATA" + where));
    }

    [Fact]
    public void PAOfferStoredThenUpdatedKeepsItsIdHolderAndCovers()
    {
        var startup = service.Get_PAOffer_Startup_Data(new Get_PAOffer_Startup_Data()).My_Result;
        // The seeded Carpenter occupation supplies both the occupation id and its class.
        var carpenter = startup.My_Professions.Find(p => p.OCCUPATION_DESC == "Carpenter");
        var cover = startup.My_PACovers[0];
        // The rate of the first cover for the carpenter's class.
        var rate = startup.My_PATARIF.Find(t => t.OFFER_PACOVERS_ID == cover.OFFER_PACOVERS_ID && t.OFFER_PACLASSES_ID == carpenter.OFFER_PACLASSES_ID).RATE;
        var offer = new OFFER_PAOFFERS
        {
            POLICY_HOLDER_NAME = "Holder Co", INSURED_NAME = "John Smith", PAOCCUPATIONS_ID = carpenter.PAOCCUPATIONS_ID, WORKERSNATIONALITY_ID = startup.My_Nationalities[0].WORKERSNATIONALITY_ID,
            TOTALPREMIUM = 50000 * rate,
            PACovers = new List<PACovers> { new PACovers { OFFER_PACOVERS_ID = cover.OFFER_PACOVERS_ID, CalculatedSumInsured = 50000, Rate = rate } },
        };
        var stored = service.Edit_PAOffer(offer).My_Result;
        Assert.True(stored.OFFER_PAOFFERS_ID > 0);
        Assert.Equal(100m, Db.Scalar<decimal>("SELECT TOTALPREMIUM FROM TBL_OFFER_PAOFFER WHERE OFFER_PAOFFERS_ID=" + stored.OFFER_PAOFFERS_ID));
        // Changing the premium and sharing must update the same row and set SHARED; if the row
        // were not marked, the query would return no value and the cast would fail.
        stored.TOTALPREMIUM = 150;
        var updated = service.Edit_PAOfferSharing(stored);
        Assert.Equal("", updated.ExceptionMsg);
        Assert.Equal(stored.OFFER_PAOFFERS_ID, updated.My_Result.OFFER_PAOFFERS_ID);
        Assert.Equal(150m, Db.Scalar<decimal>("SELECT TOTALPREMIUM FROM TBL_OFFER_PAOFFER WHERE SHARED AND OFFER_PAOFFERS_ID=" + stored.OFFER_PAOFFERS_ID));
        // The holder name stays as stored.
        Assert.Equal("Holder Co", Db.Scalar<string>("SELECT POLICY_HOLDER_NAME FROM TBL_OFFER_PAOFFER WHERE OFFER_PAOFFERS_ID=" + stored.OFFER_PAOFFERS_ID));
        // The single cover sent is stored once, even after the second save.
        Assert.Equal(1L, Db.Scalar<long>("SELECT count(*) FROM TBL_OFFER_PACOVERAGEDATA WHERE OFFER_PAOFFERS_ID=" + stored.OFFER_PAOFFERS_ID));
    }
}
