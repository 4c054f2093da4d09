using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Dapper;
using MobileDataAccess.ContainerClass;
using Npgsql;

// The data layer of the service, on PostgreSQL (connection string "MobileDb" of Web.config).
namespace MobileDataAccess
{
    public static partial class MobileDbmlDataAccess
    {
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

        // A look-up whose failure is handed back in msg, as its callers expect.
        internal static List<T> Query<T>(string sql, ref string msg)
        {
            try
            {
                return Query<T>(sql);
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return null;
            }
        }

        // Inserts the row when its key is 0, and writes the new key back into it; else updates it.
        internal static void Save<T>(NpgsqlConnection conn, T row, string key)
        {
            var columns = typeof(T).GetProperties().Where(p => p.Name != key && (p.PropertyType.IsValueType || p.PropertyType == typeof(string))).Select(p => p.Name).ToList();
            var id = typeof(T).GetProperty(key);
            if (Convert.ToInt64(id.GetValue(row)) == 0)
                id.SetValue(row, conn.ExecuteScalar<long>($"INSERT INTO {typeof(T).Name} ({string.Join(",", columns)}) VALUES ({string.Join(",", columns.Select(c => "@" + c))}) RETURNING {key}", row));
            else
                conn.Execute($"UPDATE {typeof(T).Name} SET {string.Join(",", columns.Select(c => c + "=@" + c))} WHERE {key}=@{key}", row);
        }

        public static TBL_USER VerifyUser(string userName, string password, ref string userId)
        {
            var user = Query<TBL_USER>("SELECT * FROM TBL_USER WHERE USERNAME=@userName AND PASSWORD=@password", new { userName, password }).FirstOrDefault();
            if (user != null)
                userId = user.USER_ID.ToString();
            return user;
        }

        public static TBL_GARAGE VerifyGarage(string userName, string password, ref string userId)
        {
            var garage = Query<TBL_GARAGE>("SELECT * FROM TBL_GARAGE WHERE USERNAME=@userName AND PASSWORD=@password", new { userName, password }).FirstOrDefault();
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
            using (var conn = Open())
                conn.Execute("UPDATE TBL_USER SET PASSWORD=@PASSWORD WHERE USER_ID=@USER_ID", c);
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
            return Query<TBL_BROKERSCOEF>("SELECT * FROM TBL_BROKERSCOEF WHERE USER_ID=@USER_ID AND COVERS_ID=@COVERS_ID", p).FirstOrDefault();
        }

        // The plan's rate for the route from SOURCE to DEST, the goods type and the cover.
        public static TBL_MPLAN Get_CoverRateAux_By_Cover_ID(Params_Get_CoverRate_By_Cover_ID p)
        {
            return Query<TBL_MPLAN>("SELECT * FROM TBL_MPLAN WHERE SOURCE_REGIONS_ID=@SOURCE_REGIONS_ID AND DEST_REGIONS_ID=@DEST_REGIONS_ID AND GOODSTYPE_ID=@GOODSTYPE_ID AND COVERS_ID=@COVERS_ID", p).FirstOrDefault();
        }

        // Stores the insured, then the offer for him, then its marine details against the offer.
        public static void Edit_MarineOffer(TBL_OFFER offer, TBL_INSURED insured, TBL_OFFERS_MARINE marine)
        {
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
            MarkShared(offer.OFFERS_ID);
        }

        internal static void MarkShared(long offersId)
        {
            using (var conn = Open())
                conn.Execute("UPDATE TBL_OFFER SET SHARED=TRUE WHERE OFFERS_ID=@offersId", new { offersId });
        }
    }
}
