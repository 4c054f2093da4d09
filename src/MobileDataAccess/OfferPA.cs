/*
 * Reads the personal accident look-up tables and stores offers together with their cover rows.
 * Each reader runs one fixed SELECT through MobileDbmlDataAccess.Query, returning the rows in a
 * set order and passing msg on by reference. The tables link through their ids: an occupation
 * carries a class id, and a tariff row pairs a cover id with a class id to give a rate. Writes go
 * through Edit_PAOffer, which saves the offer and then its coverage rows inside one transaction.
 * Edit_PAOfferSharing runs the same save and then marks the offer shared.
 */
using System;
using System.Collections.Generic;

// Personal accident offers: the look-ups that price them (a profession's class and the covers' tariff by class),
// and the offers stored with their covers.
namespace MobileDataAccess.OfferPA
{
    public class TBL_WORKERSNATIONALITy
    {
        public long WORKERSNATIONALITY_ID { get; set; }
        public string NATIONALITY_DESC { get; set; }
    }

    public class TBL_OFFER_PACLASS
    {
        public long OFFER_PACLASSES_ID { get; set; }
        public string CLASS_DESC { get; set; }
    }

    public class TBL_PAOCCUPATION
    {
        public long PAOCCUPATIONS_ID { get; set; }
        public string OCCUPATION_DESC { get; set; }
        /// <summary>
        /// Nullable, so an occupation may have no class; when set, it is the value
        /// TBL_OFFER_PATARIF.OFFER_PACLASSES_ID is matched against to find a rate.
        /// </summary>
        public long? OFFER_PACLASSES_ID { get; set; }
    }

    public class TBL_OFFER_PACOVER
    {
        public long OFFER_PACOVERS_ID { get; set; }
        public string CoverDesc_EN { get; set; }
        public string CoverDesc_AR { get; set; }
        public string DeductibleDesc_EN { get; set; }
        public string DeductibleDesc_AR { get; set; }
        public bool? BasicCover { get; set; }
        public long? RelatedCover { get; set; }
        public bool? AdditionalSumInsured { get; set; }
    }

    // The sums insured a cover may be taken for.
    public class TBL_OFFER_PACOVERAGESUMINSURED
    {
        public long OFFER_PACOVERAGESUMINSURED_ID { get; set; }
        /// <summary>
        /// Several rows can share one cover id, one for each sum insured allowed for that cover.
        /// </summary>
        public long? OFFER_PACOVERS_ID { get; set; }
        public decimal? SUMINSURED { get; set; }
    }

    // A cover's rate for a class.
    public class TBL_OFFER_PATARIF
    {
        public long OFFER_PATARIF_ID { get; set; }
        /// <summary>
        /// Together with OFFER_PACLASSES_ID this names the cover and class that RATE applies to.
        /// </summary>
        public long? OFFER_PACOVERS_ID { get; set; }
        public long? OFFER_PACLASSES_ID { get; set; }
        public decimal? RATE { get; set; }
    }

    public class TBL_OFFER_PAOFFER
    {
        public long OFFER_PAOFFERS_ID { get; set; }
        public string OFFER_CODE { get; set; }
        public int? OFFER_SERIAL { get; set; }
        public string POLICY_HOLDER_TITLE { get; set; }
        public string POLICY_HOLDER_NAME { get; set; }
        public string POLICY_HOLDER_ADDRESS { get; set; }
        public string POLICY_HOLDER_TELEPHONE { get; set; }
        public string POLICY_HOLDER_GENDER { get; set; }
        public string POLICY_HOLDER_EMAIL { get; set; }
        public string POLICY_HOLDER_POBOX { get; set; }
        public string INSURED_NAME { get; set; }
        public DateTime? INSURED_BIRTHDATE { get; set; }
        public long? WORKERSNATIONALITY_ID { get; set; }
        public string INSURED_IDCARD { get; set; }
        public string INSURED_GENDER { get; set; }
        /// <summary>
        /// Links the insured to a TBL_PAOCCUPATION row and, through it, to a class.
        /// </summary>
        public long? PAOCCUPATIONS_ID { get; set; }
        public string EMPLOYEE_STATUS { get; set; }
        public decimal? TOTALPREMIUM { get; set; }
        public long? ENTRY_USER_ID { get; set; }
        public long? SUBUSERS_ID { get; set; }
    }

    public class TBL_OFFER_PACOVERAGEDATA
    {
        public long OFFER_PACOVERAGEDATA_ID { get; set; }
        public string CoverDesc_EN { get; set; }
        public string CoverDesc_AR { get; set; }
        public decimal? CalculatedSumInsured { get; set; }
        public string DeductibleDesc_EN { get; set; }
        public string DeductibleDesc_AR { get; set; }
        public decimal? CalculatedPrem { get; set; }
        /// <summary>
        /// Whatever the caller sets here, Edit_PAOffer overwrites it with the saved offer's id
        /// before storing the row.
        /// </summary>
        public long? OFFER_PAOFFERS_ID { get; set; }
        public bool? BasicCover { get; set; }
        public long? OFFER_PACOVERS_ID { get; set; }
        public long? RelatedCover { get; set; }
        public long? CoverRelatedCover { get; set; }
        public bool? AdditionalSumInsured { get; set; }
        public bool? IsChecked { get; set; }
        public decimal? Rate { get; set; }
    }

    public static class OfferPADataAccess
    {
        public static List<TBL_WORKERSNATIONALITy> Get_WorkersNationalities(ref string msg)
        {
            return MobileDbmlDataAccess.Query<TBL_WORKERSNATIONALITy>("SELECT * FROM TBL_WORKERSNATIONALITy ORDER BY NATIONALITY_DESC", ref msg);
        }

        public static List<TBL_PAOCCUPATION> Get_PAProfessions(ref string msg)
        {
            return MobileDbmlDataAccess.Query<TBL_PAOCCUPATION>("SELECT * FROM TBL_PAOCCUPATION ORDER BY OCCUPATION_DESC", ref msg);
        }

        public static List<TBL_OFFER_PACOVER> Get_AllPACovers(ref string msg)
        {
            return MobileDbmlDataAccess.Query<TBL_OFFER_PACOVER>("SELECT * FROM TBL_OFFER_PACOVER ORDER BY OFFER_PACOVERS_ID", ref msg);
        }

        public static List<TBL_OFFER_PACOVERAGESUMINSURED> Get_AllPACoverageSumInsured(ref string msg)
        {
            // Sorting by cover and then by sum places each cover's allowed sums together and in
            // ascending order.
            return MobileDbmlDataAccess.Query<TBL_OFFER_PACOVERAGESUMINSURED>("SELECT * FROM TBL_OFFER_PACOVERAGESUMINSURED ORDER BY OFFER_PACOVERS_ID, SUMINSURED", ref msg);
        }

        public static List<TBL_OFFER_PATARIF> Get_AllPATarif(ref string msg)
        {
            return MobileDbmlDataAccess.Query<TBL_OFFER_PATARIF>("SELECT * FROM TBL_OFFER_PATARIF ORDER BY OFFER_PATARIF_ID", ref msg);
        }

        public static List<TBL_OFFER_PACLASS> Get_AllPAClasses(ref string msg)
        {
            return MobileDbmlDataAccess.Query<TBL_OFFER_PACLASS>("SELECT * FROM TBL_OFFER_PACLASS ORDER BY OFFER_PACLASSES_ID", ref msg);
        }

        // Stores the offer, then its covers against it: those stored before and not sent again are removed.
        public static void Edit_PAOffer(TBL_OFFER_PAOFFER offer, List<TBL_OFFER_PACOVERAGEDATA> covers)
        {
            using (var conn = MobileDbmlDataAccess.Open())
            using (var tx = conn.BeginTransaction())
            {
                // The offer is saved first, and its id is only read after this call, so the
                // removal and every cover below use that value.
                MobileDbmlDataAccess.Save(conn, offer, "OFFER_PAOFFERS_ID");
                // This runs before the loop sets each cover's OFFER_PAOFFERS_ID, so it receives
                // the list exactly as the caller sent it.
                MobileDbmlDataAccess.RemoveOthers(conn, covers, "OFFER_PACOVERAGEDATA_ID", "OFFER_PAOFFERS_ID", offer.OFFER_PAOFFERS_ID);
                foreach (var cover in covers)
                {
                    // Ties each cover to the offer just saved, even if the caller left the id
                    // empty or set it to another offer.
                    cover.OFFER_PAOFFERS_ID = offer.OFFER_PAOFFERS_ID;
                    MobileDbmlDataAccess.Save(conn, cover, "OFFER_PACOVERAGEDATA_ID");
                }
                // Commit is reached only if the offer save, the removal and every cover save
                // return without throwing.
                tx.Commit();
            }
        }

        public static void Edit_PAOfferSharing(TBL_OFFER_PAOFFER offer, List<TBL_OFFER_PACOVERAGEDATA> covers)
        {
            Edit_PAOffer(offer, covers);
            // This runs after the transaction in Edit_PAOffer has committed, outside it, and is
            // skipped if that save throws.
            MobileDbmlDataAccess.MarkShared("TBL_OFFER_PAOFFER", "OFFER_PAOFFERS_ID", offer.OFFER_PAOFFERS_ID);
        }
    }
}
