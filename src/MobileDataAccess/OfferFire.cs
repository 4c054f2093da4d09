/*
 * Maps the fire offer tables and reads and writes them through MobileDbmlDataAccess. The Get_All
 * methods read a look-up table whole, or only the rows of one insurance class, each in a fixed
 * order. They hold no state and may be called in any order. Edit_FireOffer writes a whole offer on
 * one connection inside one transaction that is committed last. It saves the offer row, removes
 * children not sent again, then saves each cover, clause, premium and sub-category stamped with
 * the offer's id. Edit_FireOfferShare runs that same write and then calls MarkShared on the offer
 * row.
 */
using System;
using System.Collections.Generic;
using System.Linq;

// Fire offers (LM7, with their TPL and WC covers): the look-ups that price them, and the offers stored with
// their covers, clauses, premiums and cover sub-categories.
namespace MobileDataAccess.OfferFire
{
    /// <summary>
    /// Look-up rows, each a description with its RATE, read whole by Get_AllWCClasseRate.
    /// </summary>
    public class TBL_OFFER_WCCLASSESRATE
    {
        public long OFFER_WCCLASSESRATE_ID { get; set; }
        public string WCCLASS_DESC { get; set; }
        public decimal? RATE { get; set; }
    }

    public class TBL_OFFER_ARCHITECTDEBRI
    {
        public long OFFER_ARCHITECTDEBRIS_ID { get; set; }
        public string ARCHITECTDEBRIS_DESC { get; set; }
        public decimal? RATE { get; set; }
    }

    /// <summary>
    /// Holds only amounts; Get_AllWCClassSumInsured returns them sorted by SUMINSURED, smallest
    /// first, not by id.
    /// </summary>
    public class TBL_OFFER_WCCLASSESSUMINSURED
    {
        public long OFFER_WCCLASSESSUMINSURED_ID { get; set; }
        public decimal? SUMINSURED { get; set; }
    }

    /// <summary>
    /// One premium per elevator count; Get_AllElevatorPrem sorts by ELEVATORS, so rows come in
    /// ascending count.
    /// </summary>
    public class TBL_OFFER_ELEVATORPREM
    {
        public long OFFER_ELEVATORPREM_ID { get; set; }
        public int? ELEVATORS { get; set; }
        public decimal? PREMIUM { get; set; }
    }

    public class TBL_OFFER_PARKINGPREM
    {
        public long OFFER_PARKINGPREM_ID { get; set; }
        public string PARKING_DESC { get; set; }
        public decimal? PREMIUM { get; set; }
    }

    /// <summary>
    /// The insurance classes that the class-filtered reads below take as classId.
    /// </summary>
    public class TBL_OFFER_INSURANCECLASS
    {
        public long OFFER_INSURANCECLASSES_ID { get; set; }
        public string CLASS_DESC { get; set; }
    }

    public class TBL_FIRE_BUILDING_TYPE
    {
        public long FIRE_BUILDING_TYPE_ID { get; set; }
        public string BUILDING_TYPE_DESC { get; set; }
        public decimal? RATE { get; set; }
    }

    /// <summary>
    /// Sub-categories tied to a cover and a class, each with a DEFAULT_AMOUNT.
    /// TBL_FIRECOVERS_SUB_CATEGORIES_DATA below has the same columns plus the offer id they are
    /// saved under.
    /// </summary>
    public class TBL_FIRECOVERS_SUB_CATEGORy
    {
        public long FIRECOVERS_SUB_CATEGORIES_ID { get; set; }
        public long? OFFER_LM7COVERS_ID { get; set; }
        public long? OFFER_INSURANCECLASSES_ID { get; set; }
        public string SUB_CATEGORY_DESC_EN { get; set; }
        public string SUB_CATEGORY_DESC_AR { get; set; }
        public decimal? DEFAULT_AMOUNT { get; set; }
    }

    /// <summary>
    /// Holds only amounts, read by Get_AllWorkerMinPremium in id order.
    /// </summary>
    public class TBL_OFFER_WORKMENMINPREM
    {
        public long OFFER_WORKMENMINPREM_ID { get; set; }
        public decimal? MINPREMIUM { get; set; }
    }

    /// <summary>
    /// Clauses of a class, each text held in an _EN and an _AR column. An offer refers to the ones
    /// it keeps only by id, through TBL_OFFER_DATACLAUSE.
    /// </summary>
    public class TBL_OFFER_FIRECLAUSE
    {
        public long OFFER_FIRECLAUSES_ID { get; set; }
        public long? OFFER_INSURANCECLASSES_ID { get; set; }
        public string CLAUSE_DESC_EN { get; set; }
        public string CLAUSE_DESC_AR { get; set; }
    }

    /// <summary>
    /// Conditions of a class, read by Get_AllParticularConditionsByClasseID; the offer row stores
    /// its own ParticularConditions text.
    /// </summary>
    public class TBL_OFFER_INSCLASSESCOND
    {
        public long OFFER_INSCLASSESCOND_ID { get; set; }
        public long? OFFER_INSURANCECLASSES_ID { get; set; }
        public string COND_DESC_EN { get; set; }
        public string COND_DESC_AR { get; set; }
    }

    // A cover a class offers, and how the offer screen shows it (LM7Grid, TPLGrid or WCGrid).
    public class TBL_OFFER_LM7COVER
    {
        public long OFFER_LM7COVERS_ID { get; set; }
        public long? OFFER_INSURANCECLASSES_ID { get; set; }
        public string CoverDesc_EN { get; set; }
        public string CoverDesc_AR { get; set; }
        public string Deductible_EN { get; set; }
        public string Deductible_AR { get; set; }
        public string ToolTipDesc_EN { get; set; }
        public string ToolTipDesc_AR { get; set; }
        public bool? EnableHelp { get; set; }
        /// <summary>
        /// IsCoverGroupID, GroupCoverID and CovRelatedCover relate covers to one another by id.
        /// They are kept as the table holds them, with no rule enforced here.
        /// </summary>
        public bool? IsCoverGroupID { get; set; }
        public long? GroupCoverID { get; set; }
        public long? CovRelatedCover { get; set; }
        public bool? IsRequired { get; set; }
        public bool? IsEnabled { get; set; }
        public bool? IsIncluded { get; set; }
        /// <summary>
        /// Min, max and default amounts and the default premium rate are all nullable, and nothing
        /// here checks that the default lies between the limits.
        /// </summary>
        public decimal? MinCoverAmount { get; set; }
        public decimal? MaxCoverAmount { get; set; }
        public decimal? DefaultCoverAmount { get; set; }
        public decimal? DefaultCoverPremiumRate { get; set; }
        public bool? LM7Grid { get; set; }
        public bool? WCGrid { get; set; }
        public bool? TPLGrid { get; set; }
        public bool? IsAddedToSumIns { get; set; }
    }

    public class TBL_OFFER_LM7PREMIUMDESC
    {
        public long OFFER_LM7PREMIUMDESC_ID { get; set; }
        public long? OFFER_INSURANCECLASSES_ID { get; set; }
        public string LM7Policy_EN { get; set; }
        public string LM7Policy_AR { get; set; }
    }

    /// <summary>
    /// The offer row; its id becomes OFFER_LM7OFFERDATA_ID on every child row Edit_FireOffer saves.
    /// </summary>
    public class TBL_OFFER_LM7OFFERDATA
    {
        public long OFFER_LM7OFFERDATA_ID { get; set; }
        public string OfferCode { get; set; }
        public string InsuredName { get; set; }
        public string InsuredAddress { get; set; }
        public string FirstMobile { get; set; }
        public string SecondMobile { get; set; }
        public string InsuredMail { get; set; }
        public string SubjectDesc { get; set; }
        public long? OFFER_INSURANCECLASSES_ID { get; set; }
        public long? BrokerCode { get; set; }
        public long? AgentCode { get; set; }
        public DateTime? OfferDate { get; set; }
        public int? OfferPeriod { get; set; }
        public decimal? TotRiders { get; set; }
        public decimal? TotOptCovers { get; set; }
        public string ToBrokerName { get; set; }
        public string ParticularConditions { get; set; }
        public long? ENTRY_USER_ID { get; set; }
        public long? SUBUSERS_ID { get; set; }
    }

    // One cover of an offer, of any of the three kinds.
    public class TBL_OFFER_LM7COVERDATA
    {
        /// <summary>
        /// Holds its own copy of the cover's texts, flags, limits and grid kind next to
        /// OFFER_LM7COVERS_ID, so a saved offer reads them from its own row. It adds the amounts
        /// and premium calculated for that offer.
        /// </summary>
        public long OFFER_LM7COVERDATA_ID { get; set; }
        /// <summary>
        /// OfferCode sits on each child row beside OFFER_LM7OFFERDATA_ID. Edit_FireOffer sets only
        /// the id, so OfferCode is saved as the caller filled it.
        /// </summary>
        public string OfferCode { get; set; }
        public decimal? CoverSumInsRate { get; set; }
        public decimal? CoverPremiumRate { get; set; }
        public long? OFFER_LM7OFFERDATA_ID { get; set; }
        public long? OFFER_LM7COVERS_ID { get; set; }
        public string CoverDesc_EN { get; set; }
        public string CoverDesc_AR { get; set; }
        public decimal? CalculatedAmount { get; set; }
        public decimal? CalculatedCoverAmount { get; set; }
        public decimal? CalculatedRiders { get; set; }
        public string Deductible_EN { get; set; }
        public string Deductible_AR { get; set; }
        public bool? IsCoverGroupID { get; set; }
        public bool? IsRequired { get; set; }
        public bool? IsEnabled { get; set; }
        public bool? IsIncluded { get; set; }
        public long? CovRelatedCover { get; set; }
        public string ToolTipDesc_EN { get; set; }
        public string ToolTipDesc_AR { get; set; }
        public bool? EnableHelp { get; set; }
        public long? GroupCoverID { get; set; }
        public decimal? CalculatedWCCLass { get; set; }
        public decimal? CalculatedTPLCLass { get; set; }
        public decimal? MinCoverAmount { get; set; }
        public decimal? MaxCoverAmount { get; set; }
        public decimal? DefaultCoverAmount { get; set; }
        public decimal? DefaultCoverPremiumRate { get; set; }
        /// <summary>
        /// The grid flags say which list a cover belongs to. Edit_FireOffer does not read them,
        /// since it takes covers already split into three lists.
        /// </summary>
        public bool? LM7Grid { get; set; }
        public bool? WCGrid { get; set; }
        public bool? TPLGrid { get; set; }
        public decimal? CalculatedPrem { get; set; }
        public bool? IsAddedToSumIns { get; set; }
    }

    /// <summary>
    /// Links an offer to a chosen TBL_OFFER_FIRECLAUSE by id only, so it holds no clause text of
    /// its own.
    /// </summary>
    public class TBL_OFFER_DATACLAUSE
    {
        public long OFFER_DATACLAUSES_ID { get; set; }
        public string OfferCode { get; set; }
        public long? OFFER_LM7OFFERDATA_ID { get; set; }
        public long? OFFER_FIRECLAUSES_ID { get; set; }
    }

    /// <summary>
    /// Copies the premium description texts of TBL_OFFER_LM7PREMIUMDESC and adds TotalUS, Rate and
    /// Premium for the offer.
    /// </summary>
    public class TBL_OFFER_LM7COVERPREMIUM
    {
        public long OFFER_LM7COVERPREMIUM_ID { get; set; }
        public string OfferCode { get; set; }
        public long? OFFER_LM7OFFERDATA_ID { get; set; }
        public string LM7Policy_EN { get; set; }
        public string LM7Policy_AR { get; set; }
        public decimal? TotalUS { get; set; }
        public decimal? Rate { get; set; }
        public decimal? Premium { get; set; }
    }

    public class TBL_FIRECOVERS_SUB_CATEGORIES_DATA
    {
        public long FIRECOVERS_SUB_CATEGORIES_DATA_ID { get; set; }
        public long? OFFER_LM7COVERS_ID { get; set; }
        public long? OFFER_INSURANCECLASSES_ID { get; set; }
        public string SUB_CATEGORY_DESC_EN { get; set; }
        public string SUB_CATEGORY_DESC_AR { get; set; }
        public decimal? DEFAULT_AMOUNT { get; set; }
        public long? OFFER_LM7OFFERDATA_ID { get; set; }
    }

    public static class OfferFireDataAccess
    {
        /// <summary>
        /// Each look-up read with msg takes it by ref and passes it to Query, so a message set
        /// there reaches the caller. Ordering by id keeps the list in the same order between calls.
        /// </summary>
        public static List<TBL_OFFER_WCCLASSESRATE> Get_AllWCClasseRate(ref string msg)
        {
            return MobileDbmlDataAccess.Query<TBL_OFFER_WCCLASSESRATE>("SELECT * FROM TBL_OFFER_WCCLASSESRATE ORDER BY OFFER_WCCLASSESRATE_ID", ref msg);
        }

        public static List<TBL_OFFER_ARCHITECTDEBRI> Get_AllArchitectDebris(ref string msg)
        {
            return MobileDbmlDataAccess.Query<TBL_OFFER_ARCHITECTDEBRI>("SELECT * FROM TBL_OFFER_ARCHITECTDEBRI ORDER BY OFFER_ARCHITECTDEBRIS_ID", ref msg);
        }

        public static List<TBL_OFFER_WCCLASSESSUMINSURED> Get_AllWCClassSumInsured(ref string msg)
        {
            return MobileDbmlDataAccess.Query<TBL_OFFER_WCCLASSESSUMINSURED>("SELECT * FROM TBL_OFFER_WCCLASSESSUMINSURED ORDER BY SUMINSURED", ref msg);
        }

        public static List<TBL_OFFER_ELEVATORPREM> Get_AllElevatorPrem(ref string msg)
        {
            return MobileDbmlDataAccess.Query<TBL_OFFER_ELEVATORPREM>("SELECT * FROM TBL_OFFER_ELEVATORPREM ORDER BY ELEVATORS", ref msg);
        }

        public static List<TBL_OFFER_PARKINGPREM> Get_AllParkingPrem(ref string msg)
        {
            return MobileDbmlDataAccess.Query<TBL_OFFER_PARKINGPREM>("SELECT * FROM TBL_OFFER_PARKINGPREM ORDER BY OFFER_PARKINGPREM_ID", ref msg);
        }

        public static List<TBL_OFFER_INSURANCECLASS> Get_AllInsuranceClasses(ref string msg)
        {
            return MobileDbmlDataAccess.Query<TBL_OFFER_INSURANCECLASS>("SELECT * FROM TBL_OFFER_INSURANCECLASS ORDER BY OFFER_INSURANCECLASSES_ID", ref msg);
        }

        public static List<TBL_FIRE_BUILDING_TYPE> Get_AllFIREBUILDINGTYPE(ref string msg)
        {
            return MobileDbmlDataAccess.Query<TBL_FIRE_BUILDING_TYPE>("SELECT * FROM TBL_FIRE_BUILDING_TYPE ORDER BY FIRE_BUILDING_TYPE_ID", ref msg);
        }

        public static List<TBL_FIRECOVERS_SUB_CATEGORy> Get_AllFIRECOVERSSUBCATEGORIES(ref string msg)
        {
            return MobileDbmlDataAccess.Query<TBL_FIRECOVERS_SUB_CATEGORy>("SELECT * FROM TBL_FIRECOVERS_SUB_CATEGORy ORDER BY FIRECOVERS_SUB_CATEGORIES_ID", ref msg);
        }

        /// <summary>
        /// Unlike the reads above, it takes no msg and calls the Query overload without one, so its
        /// caller gets no message back.
        /// </summary>
        public static List<TBL_OFFER_WORKMENMINPREM> Get_AllWorkerMinPremium()
        {
            return MobileDbmlDataAccess.Query<TBL_OFFER_WORKMENMINPREM>("SELECT * FROM TBL_OFFER_WORKMENMINPREM ORDER BY OFFER_WORKMENMINPREM_ID");
        }

        public static List<TBL_OFFER_FIRECLAUSE> Get_AllClausesByClasseID(long? classId)
        {
            return MobileDbmlDataAccess.Query<TBL_OFFER_FIRECLAUSE>("SELECT * FROM TBL_OFFER_FIRECLAUSE WHERE OFFER_INSURANCECLASSES_ID=@classId ORDER BY OFFER_FIRECLAUSES_ID", new { classId });
        }

        public static List<TBL_OFFER_INSCLASSESCOND> Get_AllParticularConditionsByClasseID(long? classId)
        {
            return MobileDbmlDataAccess.Query<TBL_OFFER_INSCLASSESCOND>("SELECT * FROM TBL_OFFER_INSCLASSESCOND WHERE OFFER_INSURANCECLASSES_ID=@classId ORDER BY OFFER_INSCLASSESCOND_ID", new { classId });
        }

        public static List<TBL_OFFER_LM7COVER> Get_AllCoverDataByClasseID(long? classId)
        {
            return MobileDbmlDataAccess.Query<TBL_OFFER_LM7COVER>("SELECT * FROM TBL_OFFER_LM7COVER WHERE OFFER_INSURANCECLASSES_ID=@classId ORDER BY OFFER_LM7COVERS_ID", new { classId });
        }

        /// <summary>
        /// Filtered by class despite its name, like the three reads above it.
        /// </summary>
        public static List<TBL_OFFER_LM7PREMIUMDESC> Get_AllPremiumDesc(long? classId)
        {
            return MobileDbmlDataAccess.Query<TBL_OFFER_LM7PREMIUMDESC>("SELECT * FROM TBL_OFFER_LM7PREMIUMDESC WHERE OFFER_INSURANCECLASSES_ID=@classId ORDER BY OFFER_LM7PREMIUMDESC_ID", new { classId });
        }

        // Stores the offer, then its covers of the three kinds, clauses, premiums and cover sub-categories against it: those stored before and not sent again are removed.
        public static void Edit_FireOffer(TBL_OFFER_LM7OFFERDATA offer, List<TBL_OFFER_LM7COVERDATA> lm7Covers, List<TBL_OFFER_LM7COVERDATA> tplCovers, List<TBL_OFFER_LM7COVERDATA> wcCovers,
            List<TBL_OFFER_DATACLAUSE> clauses, List<TBL_OFFER_LM7COVERPREMIUM> premiums, List<TBL_FIRECOVERS_SUB_CATEGORIES_DATA> subCategories)
        {
            // Everything below runs on this one connection and transaction. If any step throws,
            // Commit is never reached and the transaction is disposed uncommitted.
            using (var conn = MobileDbmlDataAccess.Open())
            using (var tx = conn.BeginTransaction())
            {
                // Saved first, because every later step reads offer.OFFER_LM7OFFERDATA_ID after
                // this call and ties the children to it.
                MobileDbmlDataAccess.Save(conn, offer, "OFFER_LM7OFFERDATA_ID");
                // All three cover lists go to the removal step as one sequence, lm7 then tpl then
                // wc, so it sees covers of every kind at once. A null list makes Concat throw
                // here, after the offer row is saved but before Commit.
                MobileDbmlDataAccess.RemoveOthers(conn, lm7Covers.Concat(tplCovers).Concat(wcCovers), "OFFER_LM7COVERDATA_ID", "OFFER_LM7OFFERDATA_ID", offer.OFFER_LM7OFFERDATA_ID);
                // Every removal runs before any child is saved, so the removal steps only see rows
                // stored before this call, never the ones it adds.
                MobileDbmlDataAccess.RemoveOthers(conn, clauses, "OFFER_DATACLAUSES_ID", "OFFER_LM7OFFERDATA_ID", offer.OFFER_LM7OFFERDATA_ID);
                MobileDbmlDataAccess.RemoveOthers(conn, premiums, "OFFER_LM7COVERPREMIUM_ID", "OFFER_LM7OFFERDATA_ID", offer.OFFER_LM7OFFERDATA_ID);
                MobileDbmlDataAccess.RemoveOthers(conn, subCategories, "FIRECOVERS_SUB_CATEGORIES_DATA_ID", "OFFER_LM7OFFERDATA_ID", offer.OFFER_LM7OFFERDATA_ID);
                // Each child gets the offer's id before it is saved, replacing any id the caller
                // sent, and the caller's objects keep that change. An empty list is fine, since
                // its loop then does nothing.
                foreach (var cover in lm7Covers.Concat(tplCovers).Concat(wcCovers))
                {
                    cover.OFFER_LM7OFFERDATA_ID = offer.OFFER_LM7OFFERDATA_ID;
                    MobileDbmlDataAccess.Save(conn, cover, "OFFER_LM7COVERDATA_ID");
                }
                foreach (var clause in clauses)
                {
                    clause.OFFER_LM7OFFERDATA_ID = offer.OFFER_LM7OFFERDATA_ID;
                    MobileDbmlDataAccess.Save(conn, clause, "OFFER_DATACLAUSES_ID");
                }
                foreach (var premium in premiums)
                {
                    premium.OFFER_LM7OFFERDATA_ID = offer.OFFER_LM7OFFERDATA_ID;
                    MobileDbmlDataAccess.Save(conn, premium, "OFFER_LM7COVERPREMIUM_ID");
                }
                foreach (var subCategory in subCategories)
                {
                    subCategory.OFFER_LM7OFFERDATA_ID = offer.OFFER_LM7OFFERDATA_ID;
                    MobileDbmlDataAccess.Save(conn, subCategory, "FIRECOVERS_SUB_CATEGORIES_DATA_ID");
                }
                // The only Commit, after the last save; nothing in this method commits earlier.
                tx.Commit();
            }
        }

        public static void Edit_FireOfferShare(TBL_OFFER_LM7OFFERDATA offer, List<TBL_OFFER_LM7COVERDATA> lm7Covers, List<TBL_OFFER_LM7COVERDATA> tplCovers, List<TBL_OFFER_LM7COVERDATA> wcCovers,
            List<TBL_OFFER_DATACLAUSE> clauses, List<TBL_OFFER_LM7COVERPREMIUM> premiums, List<TBL_FIRECOVERS_SUB_CATEGORIES_DATA> subCategories)
        {
            // Runs the whole write and its commit first. MarkShared then runs outside that
            // transaction, so if it throws, the offer Edit_FireOffer already committed is not
            // undone.
            Edit_FireOffer(offer, lm7Covers, tplCovers, wcCovers, clauses, premiums, subCategories);
            MobileDbmlDataAccess.MarkShared("TBL_OFFER_LM7OFFERDATA", "OFFER_LM7OFFERDATA_ID", offer.OFFER_LM7OFFERDATA_ID);
        }
    }
}
