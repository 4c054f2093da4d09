/*
 * Reads and writes the service's PostgreSQL tables through Dapper, and most methods open a
 * connection of their own with Open and dispose it when done. Look-ups go through the two Query
 * overloads. The overload that takes msg turns any failure into an empty list and puts the
 * exception text in msg. Edits that span several tables run in one transaction: they call Save on
 * the parent first, copy the new key into each child, and call RemoveOthers before saving a list
 * of children. Passwords are stored and checked through HashPassword, and tickets are kept in
 * TBL_TICKET between SaveTicket and IsTicketValid.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Security.Cryptography;
using Dapper;
using MobileDataAccess.ContainerClass;
using MobileDataAccess.OfferPA;
using Npgsql;

// The data layer of the service, on PostgreSQL (connection string "MobileDb" of Web.config).
namespace MobileDataAccess
{
    public static partial class MobileDbmlDataAccess
    {
        /// <summary>
        /// Hands back a connection that is already open; the caller owns it and must dispose it,
        /// which every method here does with using. If there is no MobileDb entry, the indexer
        /// returns null and the ConnectionString access throws before any connection is made.
        /// </summary>
        internal static NpgsqlConnection Open()
        {
            var conn = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["MobileDb"].ConnectionString);
            conn.Open();
            return conn;
        }

        internal static List<T> Query<T>(string sql, object args = null)
        {
            using (var conn = Open())
                return conn.Query<T>(sql, args).ToList();
        }

        // A look-up whose failure is handed back in msg, as its callers expect, with no rows.
        internal static List<T> Query<T>(string sql, ref string msg, object args = null)
        {
            // msg is written only on failure, so a caller must clear it first to tell success from
            // failure; the out-parameter methods below set it to an empty string before calling.
            try
            {
                return Query<T>(sql, args);
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return new List<T>();
            }
        }

        // Inserts the row when its key is 0, and writes the new key back into it; else updates it.
        internal static void Save<T>(NpgsqlConnection conn, T row, string key)
        {
            // The columns are every property except the key, limited to value types (nullable ones
            // included) and strings, so list-valued child collections are left out; the table name
            // is the type's name. For a type with ID, NAME and a List property, saved with key
            // "ID", the only column is NAME.
            var columns = typeof(T).GetProperties().Where(p => p.Name != key && (p.PropertyType.IsValueType || p.PropertyType == typeof(string))).Select(p => p.Name).ToList();
            var id = typeof(T).GetProperty(key);
            // A key of 0, or a null key since Convert.ToInt64 maps null to 0, marks a new row. The
            // INSERT returns the generated key, which is converted to the key property's type and
            // written back so callers can copy it into children. Any other key overwrites every
            // column of the row with that key.
            if (Convert.ToInt64(id.GetValue(row)) == 0)
                id.SetValue(row, Convert.ChangeType(conn.ExecuteScalar($"INSERT INTO {typeof(T).Name} ({string.Join(",", columns)}) VALUES ({string.Join(",", columns.Select(c => "@" + c))}) RETURNING {key}", row), id.PropertyType));
            else
                conn.Execute($"UPDATE {typeof(T).Name} SET {string.Join(",", columns.Select(c => c + "=@" + c))} WHERE {key}=@{key}", row);
        }

        // Removes the rows stored against the parent that are not among the rows sent, so that those saved next are exactly its children.
        internal static void RemoveOthers<T>(NpgsqlConnection conn, IEnumerable<T> rows, string key, string parentKey, long parentId)
        {
            var id = typeof(T).GetProperty(key);
            // The keys of the rows sent are kept, and a new row's key of 0 matches no stored row.
            // With no rows sent, <> ALL over an empty array is true, so every child of the parent
            // is deleted. This must run before new children are inserted, because their fresh keys
            // are not in the kept list and would be deleted too.
            conn.Execute($"DELETE FROM {typeof(T).Name} WHERE {parentKey}=@parentId AND {key} <> ALL(@kept)", new { parentId, kept = rows.Select(r => Convert.ToInt64(id.GetValue(r))).ToArray() });
        }

        // A password as stored: its PBKDF2 hash, with a new salt or with the salt of the stored password given, as "salt:hash" in Base64.
        internal static string HashPassword(string password, string stored = null)
        {
            // A new password gets a fresh 16-byte random salt. When checking, the salt is read
            // back from the part of stored before the colon; Base64 never contains a colon, so
            // that split is unambiguous.
            byte[] salt = new byte[16];
            if (stored == null)
                using (var random = RandomNumberGenerator.Create())
                    random.GetBytes(salt);
            else
                salt = Convert.FromBase64String(stored.Split(':')[0]);
            // PBKDF2 with 10000 iterations gives 20 bytes, and a null password is hashed as an
            // empty one. The output repeats the salt, so hashing the right password with a stored
            // value reproduces that value exactly, which PasswordMatches relies on.
            using (var kdf = new Rfc2898DeriveBytes(password ?? "", salt, 10000))
                return Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(kdf.GetBytes(20));
        }

        // Whether the password is the one stored hashed.
        static bool PasswordMatches(string password, string stored)
        {
            // A null stored password never matches.
            return stored != null && HashPassword(password, stored) == stored;
        }

        public static TBL_USER VerifyUser(string userName, string password, ref string userId)
        {
            // Every row with that user name is fetched, and the first whose hash matches wins, so
            // duplicate names can each log in with their own password. userId is set only on
            // success, and database errors propagate.
            var user = Query<TBL_USER>("SELECT * FROM TBL_USER WHERE USERNAME=@userName", new { userName }).FirstOrDefault(u => PasswordMatches(password, u.PASSWORD));
            if (user != null)
                userId = user.USER_ID.ToString();
            return user;
        }

        /// <summary>
        /// The same check as VerifyUser, run against garages and reporting GARAGE_ID.
        /// </summary>
        public static TBL_GARAGE VerifyGarage(string userName, string password, ref string userId)
        {
            var garage = Query<TBL_GARAGE>("SELECT * FROM TBL_GARAGE WHERE USERNAME=@userName", new { userName }).FirstOrDefault(g => PasswordMatches(password, g.PASSWORD));
            if (garage != null)
                userId = garage.GARAGE_ID.ToString();
            return garage;
        }

        public static List<Params_Get_ForgetPasswordInfo> GetAllUsers(ref string msg)
        {
            return Query<Params_Get_ForgetPasswordInfo>("SELECT USER_ID, USERNAME, EMAIL FROM TBL_USER ORDER BY USER_ID", ref msg);
        }

        public static void Update_ResetPassword(Params_Get_ForgetPasswordInfo c)
        {
            // The new password is hashed with a fresh salt before it is stored; no other column of
            // c is written.
            using (var conn = Open())
                conn.Execute("UPDATE TBL_USER SET PASSWORD=@PASSWORD WHERE USER_ID=@USER_ID", new { PASSWORD = HashPassword(c.PASSWORD), c.USER_ID });
        }

        public static List<TBL_COUNTRy> RetrieveAllCountries(ref string msg)
        {
            return Query<TBL_COUNTRy>("SELECT * FROM TBL_COUNTRy ORDER BY COUNTRY_NAME", ref msg);
        }

        public static List<TBL_COVER> Get_MarineCovers(ref string msg)
        {
            return Query<TBL_COVER>("SELECT * FROM TBL_COVER ORDER BY COVERS_ID", ref msg);
        }

        public static List<TBL_COVERS_USERS_MINPREMIUM> Get_COVERS_USERS_MINPREMIUM(ref string msg)
        {
            return Query<TBL_COVERS_USERS_MINPREMIUM>("SELECT * FROM TBL_COVERS_USERS_MINPREMIUM ORDER BY COVERS_USERS_MINPREMIUM_ID", ref msg);
        }

        public static List<TBL_GOODSTYPE> Get_GoodsType(ref string msg)
        {
            return Query<TBL_GOODSTYPE>("SELECT * FROM TBL_GOODSTYPE ORDER BY GOODSTYPE_ID", ref msg);
        }

        public static List<TBL_REGION> Get_Regions(ref string msg)
        {
            return Query<TBL_REGION>("SELECT * FROM TBL_REGION ORDER BY REGIONS_ID", ref msg);
        }

        // The broker's own rate for the cover, when he has one.
        public static TBL_BROKERSCOEF Get_CoverRateCoef_By_Cover_ID(Params_Get_CoverRate_By_Cover_ID p)
        {
            // Parameters bind by name from p's properties. If that broker has no row for that
            // cover, the result is null rather than a failure.
            return Query<TBL_BROKERSCOEF>("SELECT * FROM TBL_BROKERSCOEF WHERE USER_ID=@USER_ID AND COVERS_ID=@COVERS_ID", p).FirstOrDefault();
        }

        // The plan's rate for the route from SOURCE to DEST, the goods type and the cover.
        public static TBL_MPLAN Get_CoverRateAux_By_Cover_ID(Params_Get_CoverRate_By_Cover_ID p)
        {
            // When several plan rows match, the first one comes back in no set order; when none
            // match, the result is null.
            return Query<TBL_MPLAN>("SELECT * FROM TBL_MPLAN WHERE SOURCE_REGIONS_ID=@SOURCE_REGIONS_ID AND DEST_REGIONS_ID=@DEST_REGIONS_ID AND GOODSTYPE_ID=@GOODSTYPE_ID AND COVERS_ID=@COVERS_ID", p).FirstOrDefault();
        }

        // Stores the insured, then the offer for him, then its marine details against the offer.
        public static void Edit_MarineOffer(TBL_OFFER offer, TBL_INSURED insured, TBL_OFFERS_MARINE marine)
        {
            // One connection and one transaction cover all three saves. If any save throws, tx is
            // disposed without Commit and nothing is kept. The order is fixed: the offer needs the
            // insured's key and the marine row needs the offer's, and Save fills both in on
            // insert.
            using (var conn = Open())
            using (var tx = conn.BeginTransaction())
            {
                Save(conn, insured, "INSURED_ID");
                offer.INSURED_ID = insured.INSURED_ID;
                Save(conn, offer, "OFFERS_ID");
                marine.OFFERS_ID = offer.OFFERS_ID;
                Save(conn, marine, "OFFERS_MARINE_ID");
                tx.Commit();
            }
        }

        public static void Edit_MarineOfferSharing(TBL_OFFER offer, TBL_INSURED insured, TBL_OFFERS_MARINE marine)
        {
            Edit_MarineOffer(offer, insured, marine);
            // Runs on its own connection after the commit and uses the key Save wrote into offer,
            // so it also works for a new offer.
            MarkShared("TBL_OFFER", "OFFERS_ID", offer.OFFERS_ID);
        }

        // Records that the stored row was shared.
        internal static void MarkShared(string table, string key, long id)
        {
            // table and key are spliced into the SQL text, so callers pass fixed names; only id is
            // a parameter.
            using (var conn = Open())
                conn.Execute($"UPDATE {table} SET SHARED=TRUE WHERE {key}=@id", new { id });
        }

        public static void Update_QuotationData(TQuotation c)
        {
            // Dapper binds each @ name to the property of c with that name.
            using (var conn = Open())
                conn.Execute("INSERT INTO TBL_QUOTATION (QUOTATIONSUBJECT, FULLNAME, EMAIL, PHONE, SUMINSURED, BIRTHDATE, DETAILS, OTHERINFO) VALUES (@QuotationSubject, @FullName, @Email, @Phone, @SumInsured, @BirthDate, @Details, @OtherInfo)", c);
        }

        // The plans of the policy code, one row a plan code, age band and number of persons.
        public static List<TPlansH> RetrieveAllTravelPlans(long? entryUserId, string policyCode, out string msg)
        {
            msg = "";
            return Query<TPlansH>("SELECT * FROM TBL_PLANSH WHERE POLICY_CODE=@policyCode ORDER BY PLANSH_ID", ref msg, new { policyCode });
        }

        public static List<TBL_WORKERSNATIONALITy> RetrieveAllNationalities(out string msg)
        {
            msg = "";
            return OfferPADataAccess.Get_WorkersNationalities(ref msg);
        }

        public static List<TBL_PRODUCT> RetrieveAllProducts(out string msg)
        {
            msg = "";
            return Query<TBL_PRODUCT>("SELECT * FROM TBL_PRODUCT ORDER BY PRODUCTS_ID", ref msg);
        }

        // Stores the insured, then the policy (a new one gets the next number of its code, one policy of a code at a time, and
        // its description 02/code/year/number/endorsement), then the members against both, in place of those stored before.
        public static void Edit_Travel(TBL_POLICy policy, TBL_INSUREDTRAVEL insured, List<TBL_INSUREDTRAVEL_MEMBER> members)
        {
            using (var conn = Open())
            using (var tx = conn.BeginTransaction())
            {
                Save(conn, insured, "INSUREDTRAVEL_ID");
                policy.INSURED_ID = insured.INSUREDTRAVEL_ID;
                // Only a new policy gets a number. The advisory lock is keyed by the hash of the
                // policy code and held until the transaction ends, so two new policies of one code
                // cannot read the same MAX; codes whose hashes collide just wait for each other.
                // For example, if code TR has numbers up to 8 stored and no endorsement is given,
                // the policy becomes number 9 with the description 02/TR/<current year>/9/0.
                if (policy.POLICIES_ID == 0)
                {
                    conn.Execute("SELECT pg_advisory_xact_lock(hashtext(@POLICY_CODE))", policy);
                    policy.POLICY_NO = conn.ExecuteScalar<long>("SELECT COALESCE(MAX(POLICY_NO), 0) + 1 FROM TBL_POLICy WHERE POLICY_CODE=@POLICY_CODE", policy);
                    policy.POLICY_DESC = $"02/{policy.POLICY_CODE}/{DateTime.Now.Year}/{policy.POLICY_NO}/{policy.ENDORSEMENT ?? 0}";
                }
                Save(conn, policy, "POLICIES_ID");
                // Stored members of this policy that are not in the list are deleted before the
                // list is saved.
                RemoveOthers(conn, members, "INSUREDTRAVEL_MEMBERS_ID", "POLICIES_ID", policy.POLICIES_ID);
                foreach (var member in members)
                {
                    // Each member is tied to both the insured and the policy, whose keys are set
                    // by now even when both were new.
                    member.INSUREDTRAVEL_ID = insured.INSUREDTRAVEL_ID;
                    member.POLICIES_ID = policy.POLICIES_ID;
                    Save(conn, member, "INSUREDTRAVEL_MEMBERS_ID");
                }
                tx.Commit();
            }
        }

        public static void Edit_MedicalOffer(TBL_OFFER_MEDICALOFFER offer, List<TBL_OFFER_MEDICALOFFER_DETAIL> members)
        {
            using (var conn = Open())
            using (var tx = conn.BeginTransaction())
            {
                // Follows the same pattern as Edit_Travel: the offer row first, then the stale
                // details removed, then each detail saved with the offer's key.
                Save(conn, offer, "OFFER_MEDICALOFFER_ID");
                RemoveOthers(conn, members, "OFFER_MEDICALOFFER_DETAILS_ID", "OFFER_MEDICALOFFER_ID", offer.OFFER_MEDICALOFFER_ID);
                foreach (var member in members)
                {
                    member.OFFER_MEDICALOFFER_ID = offer.OFFER_MEDICALOFFER_ID;
                    Save(conn, member, "OFFER_MEDICALOFFER_DETAILS_ID");
                }
                tx.Commit();
            }
        }

        public static void Edit_MedicalSharing(TBL_OFFER_MEDICALOFFER offer, List<TBL_OFFER_MEDICALOFFER_DETAIL> members)
        {
            Edit_MedicalOffer(offer, members);
            // As with marine sharing, the row is marked on a separate connection after the offer's
            // transaction commits.
            MarkShared("TBL_OFFER_MEDICALOFFER", "OFFER_MEDICALOFFER_ID", offer.OFFER_MEDICALOFFER_ID);
        }

        public static void Edit_PayToBriretix(TBL_RECEIPT receipt)
        {
            // A single save, without a transaction.
            using (var conn = Open())
                Save(conn, receipt, "RECEIPTS_ID");
        }

        public static IEnumerable<TMechanicalCalculator> GetMechanicalCalculator(int plateNo, string plateSuffix, int horsePowerId, int yearOfMakeId, out string msg)
        {
            msg = "";
            // The plate number and suffix are only echoed back in each row, not looked up. The fee
            // row is chosen by horsepower and year of make alone, so an unmatched pair gives an
            // empty result. Failures propagate, and msg stays empty.
            return Query<TMechanicalCalculator>("SELECT CAST(@plateNo AS text) AS PLateNo, @plateSuffix AS PlateSuffixDesc, HORSEPOWER_ID AS HorsePowerID, YEAROFMAKE_ID AS YearOfMakeID, MECHANICAL_FEE FROM TBL_MECHANICALFEE WHERE HORSEPOWER_ID=@horsePowerId AND YEAROFMAKE_ID=@yearOfMakeId",
                new { plateNo, plateSuffix, horsePowerId, yearOfMakeId });
        }

        public static List<TBodyType> RetrieveAllBodyType(ref string msg)
        {
            return Query<TBodyType>("SELECT * FROM TBL_BODYTYPE ORDER BY Code", ref msg);
        }

        public static List<TCarsMake> RetrieveAllCarMarks(ref string msg)
        {
            return Query<TCarsMake>("SELECT * FROM TBL_CARSMAKE ORDER BY Description", ref msg);
        }

        public static List<TBranch> GetBranchesListCriteria(ref string msg)
        {
            return Query<TBranch>("SELECT * FROM TBL_BRANCH ORDER BY BranchName", ref msg);
        }

        // The all-risk plans of the car's make and year of make: its value at the plan's rate, less the franchise's
        // part of the rate, plus the reparation's rate, then the hold-up and replacement car premiums when chosen.
        public static List<TAllRisksRate> GetPlansHToAllRisk(int yearId, long carsMakeId, decimal carValue, bool franchise100, bool franchise150, bool holdUp, bool replacement, bool reparation, ref string msg)
        {
            // If both franchises are chosen, the 100 franchise wins, because CASE takes the first
            // match. Example: car value 10000, RATE 0.03, franchise 100 at 0.005, reparation at
            // 0.002 and a hold-up premium of 50 give 10000 × (0.03 − 0.005 + 0.002) + 50 = 320.
            return Query<TAllRisksRate>("SELECT AllRisksRateID, PlanName, RATE, @carValue * (RATE - CASE WHEN @franchise100 THEN Franchise100Rate WHEN @franchise150 THEN Franchise150Rate ELSE 0 END"
                + " + CASE WHEN @reparation THEN ReparationRate ELSE 0 END) + CASE WHEN @holdUp THEN HoldUpPremium ELSE 0 END + CASE WHEN @replacement THEN ReplacementPremium ELSE 0 END AS TOTALPREMIUM"
                + " FROM TBL_ALLRISKSRATE WHERE pkCarsMakeID=@carsMakeId AND YearID=@yearId ORDER BY AllRisksRateID",
                new { yearId, carsMakeId, carValue, franchise100, franchise150, holdUp, replacement, reparation });
        }

        public static List<TBL_OFFER_MEDICALPROGCODE> Get_AllMEDICALPROGCODE(ref string msg)
        {
            return Query<TBL_OFFER_MEDICALPROGCODE>("SELECT * FROM TBL_OFFER_MEDICALPROGCODE ORDER BY OFFER_MEDICALPROGCODE_ID", ref msg);
        }

        public static List<TBL_OFFER_MEDICALPROGCLASS> Get_AllMEDICALPROGCLASS(ref string msg)
        {
            return Query<TBL_OFFER_MEDICALPROGCLASS>("SELECT * FROM TBL_OFFER_MEDICALPROGCLASS ORDER BY OFFER_MEDICALPROGCLASS_ID", ref msg);
        }

        // The classes of the Ajial programme (code AJIAL).
        public static List<TBL_OFFER_MEDICALPROGCLASS> Get_AllAjialPROGCLASS(ref string msg)
        {
            // USING joins on the shared OFFER_MEDICALPROGCODE_ID column, and only classes of the
            // programme whose ProgCode is AJIAL are returned.
            return Query<TBL_OFFER_MEDICALPROGCLASS>("SELECT c.* FROM TBL_OFFER_MEDICALPROGCLASS c JOIN TBL_OFFER_MEDICALPROGCODE USING (OFFER_MEDICALPROGCODE_ID) WHERE ProgCode='AJIAL' ORDER BY OFFER_MEDICALPROGCLASS_ID", ref msg);
        }

        public static List<TBL_OFFER_MEDICALPROGCLASS> GetMedicalClassesByProgCode(int? progCodeId, ref string msg)
        {
            // A null progCodeId compares as unknown in SQL, so it returns no rows.
            return Query<TBL_OFFER_MEDICALPROGCLASS>("SELECT * FROM TBL_OFFER_MEDICALPROGCLASS WHERE OFFER_MEDICALPROGCODE_ID=@progCodeId ORDER BY OFFER_MEDICALPROGCLASS_ID", ref msg, new { progCodeId });
        }

        // The tariff of each of the first insNo members, by the age he reaches this year, in the programme, class and CNSS code.
        public static List<TMedicalTarif> GetMedicalTarifByUserCriteria(int? progCodeId, string classDesc, string cnss, int insNo, int? dob1, int? dob2, int? dob3, int? dob4, int? dob5, int? dob6, int? dob7, ref string msg)
        {
            var tarif = new List<TMedicalTarif>();
            // Take(insNo) uses the first insNo values, at most seven, and none when insNo is zero
            // or less. Each value is taken as a birth year: a member born 40 years before the
            // current year has age 40 and matches a band with FromAge 36 and ToAge 45. A null
            // value gives a null age, which matches no band. There is one query per member, so two
            // members of the same age each get their own rows.
            foreach (var dob in new[] { dob1, dob2, dob3, dob4, dob5, dob6, dob7 }.Take(insNo))
                tarif.AddRange(Query<TMedicalTarif>("SELECT *, @dob AS MEMBER_BIRTHDATE FROM TBL_MEDICALTARIF WHERE OFFER_MEDICALPROGCODE_ID=@progCodeId AND ClassDesc=@classDesc AND Cnss=@cnss AND @age BETWEEN FromAge AND ToAge",
                    new { dob, age = DateTime.Now.Year - dob, progCodeId, classDesc, cnss }));
            // Rows come back in member order, each carrying its member's value in
            // MEMBER_BIRTHDATE.
            return tarif;
        }

        public static List<TMapLocation> RetrieveAllOfficesDetails(ref string msg)
        {
            return Query<TMapLocation>("SELECT * FROM TBL_OFFICE ORDER BY OfficeName", ref msg);
        }

        // The app's latest version.
        public static string GetVersionNo(ref string msg)
        {
            // The row with the highest MOBILEVERSION_ID wins; an empty table gives null.
            using (var conn = Open())
                return conn.ExecuteScalar<string>("SELECT VERSION_NO FROM TBL_MOBILEVERSION ORDER BY MOBILEVERSION_ID DESC LIMIT 1");
        }

        // Keeps the ticket issued, until it expires; those expired go.
        public static void SaveTicket(string ticket, DateTime expires)
        {
            // Expired tickets are purged in the same command every time a ticket is saved. Both
            // comparisons use this process's local clock.
            using (var conn = Open())
                conn.Execute("DELETE FROM TBL_TICKET WHERE EXPIRES < @now; INSERT INTO TBL_TICKET (TICKET, EXPIRES) VALUES (@ticket, @expires)", new { ticket, expires, now = DateTime.Now });
        }

        // Whether the ticket was issued and has not expired.
        public static bool IsTicketValid(string ticket)
        {
            // The comparison is strict, so a ticket is no longer valid at its expiry instant.
            using (var conn = Open())
                return conn.ExecuteScalar<bool>("SELECT EXISTS (SELECT 1 FROM TBL_TICKET WHERE TICKET=@ticket AND EXPIRES > @now)", new { ticket, now = DateTime.Now });
        }

        public static void Update_ClaimData(TClaim claim)
        {
            // Saves to the table named after the type, TClaim, keyed by ClaimID; a ClaimID of 0
            // inserts a new row.
            using (var conn = Open())
                Save(conn, claim, "ClaimID");
        }

        // The policy of that code, number and endorsement, with its insured and its premium, when it exists.
        public static List<ValidatePayment> ValidatePaymentOnPolicy(string policyCode, long? policyNo, int? endorsement, long? accountNumber, string insuredName, string insName, out string msg)
        {
            msg = "";
            // COALESCE on both sides lets a null endorsement match a stored null or 0. The LEFT
            // JOIN keeps a policy that has no insured row, with a null name.
            return Query<ValidatePayment>("SELECT p.POLICY_DESC AS POILCYDESC, i.INSURED_NAME AS INSUREDNAME, p.TOTALPREMIUM AS TOTALPREMIUMUSD FROM TBL_POLICy p LEFT JOIN TBL_INSUREDTRAVEL i ON i.INSUREDTRAVEL_ID=p.INSURED_ID "
                + "WHERE p.POLICY_CODE=@policyCode AND p.POLICY_NO=@policyNo AND COALESCE(p.ENDORSEMENT, 0)=COALESCE(@endorsement, 0)", ref msg, new { policyCode, policyNo, endorsement });
        }

        // What the broker's account owes in USD (its debits less its credits), under the name given, when the account has movements.
        public static List<ValidatePayment> ValidatePaymentOnAccount(string policyCode, long? policyNo, int? endorsement, long? accountNumber, string insuredName, out string msg)
        {
            msg = "";
            // Without GROUP BY, the sum yields one row even when there are no movements; HAVING
            // count(*) > 0 drops that row, so an account with no USD movements gives an empty
            // list. For example, debits of 500 and credits of 150 give 350. The name given is
            // echoed back as INSUREDNAME.
            return Query<ValidatePayment>("SELECT CAST(@insuredName AS text) AS INSUREDNAME, sum(DEBIT - CREDIT) AS TOTALPREMIUMUSD FROM TBL_COBOL_ACCOUNTMOVEMENT WHERE ACCOUNTNUMBER=@accountNumber AND CURRENCY='USD' HAVING count(*) > 0",
                ref msg, new { insuredName, accountNumber });
        }
    }
}
