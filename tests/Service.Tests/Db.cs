/*
 * Runs one SQL statement on a new MobileDb connection and casts its first value to T.
 */
using System.Configuration;
using Npgsql;

// Reads back what an operation stored.
static class Db
{
    public static T Scalar<T>(string sql)
    {
        using (var conn = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["MobileDb"].ConnectionString))
        {
            conn.Open();
            return (T)new NpgsqlCommand(sql, conn).ExecuteScalar();
        }
    }
}
