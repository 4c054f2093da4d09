/*
 * Reads brokers' account movements and policies from two tables and, for the due-date screen,
 * writes the broker's decisions on policies to a third. Every query is built by splicing the
 * shared Account and Month conditions into the SQL text, while the values travel as named
 * parameters of anonymous objects. Totals are computed by the database with GROUP BY rather than
 * in C#. The ForShowing methods run their queries against one shared msg, throw if it is non-empty
 * and otherwise render HTML through Table and Report. The ForPrinting methods call ForShowing
 * first and mail only the finished report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Dapper;
using MobileDataAccess.ContainerClass;

// The insurer's core (COBOL) books as the brokers see them: their accounts' movements, the policies written through
// them and the decisions taken on the policies falling due; with the statement, production, score card and due dates.
namespace MobileDataAccess.CobolData
{
    // A movement of a broker's account: a debit (a premium due) or a credit (a payment), in its currency.
    public class TBL_COBOL_ACCOUNTMOVEMENT
    {
        public long COBOL_ACCOUNTMOVEMENTS_ID { get; set; }
        public long? ACCOUNTNUMBER { get; set; }
        public long? BROKERCODE { get; set; }
        public DateTime? MOVEMENTDATE { get; set; }
        public string REFERENCE { get; set; }
        public string DESCRIPTION { get; set; }
        public string CURRENCY { get; set; }
        public decimal? DEBIT { get; set; }
        public decimal? CREDIT { get; set; }
    }

    // A policy written through a broker's account on ISSUEDATE, new business or a renewal (RENEWED).
    public class TBL_COBOL_POLICy
    {
        public long COBOL_POLICIES_ID { get; set; }
        public long? ACCOUNTNUMBER { get; set; }
        public long? BROKERCODE { get; set; }
        public string POLICYNO { get; set; }
        public string PRODUCT { get; set; }
        public string CLIENTNAME { get; set; }
        public DateTime? ISSUEDATE { get; set; }
        public DateTime? EXPIRYDATE { get; set; }
        public decimal? PREMIUM { get; set; }
        public decimal? COMMISSION { get; set; }
        public bool? RENEWED { get; set; }
        public string PAYMENTTYPE { get; set; }
    }

    // The broker's decision on a policy falling due.
    public class TBL_COBOL_DUEDATESPOLICy
    {
        public long COBOL_DUEDATESPOLICIES_ID { get; set; }
        public long? COBOL_POLICIES_ID { get; set; }
        public bool ISRENEWAL { get; set; }
        public string POLICYNO { get; set; }
        public string CLIENTNAME { get; set; }
        public DateTime? EXPIRYDATE { get; set; }
        public bool ISCANCELLED { get; set; }
        public string CANCELLATIONREASON { get; set; }
        public string NOTEONPOLICY { get; set; }
        public string PAYMENTTYPE { get; set; }
    }

    public static class CobolDataDataAccess
    {
        /// <summary>
        /// Both parameters must be non-null to match anything: in SQL, a comparison with a NULL
        /// parameter is never true, so a missing account number or broker code yields no rows.
        /// </summary>
        const string Account = "ACCOUNTNUMBER=@accountNumber AND BROKERCODE=@brokerCode";
        /// <summary>
        /// Matching the year as well keeps, for example, month 3 from mixing March policies of
        /// every year; date_part is PostgreSQL's.
        /// </summary>
        const string Month = "date_part('month', ISSUEDATE)=@month AND date_part('year', ISSUEDATE)=@year";

        public static List<TBL_COBOL_ACCOUNTMOVEMENT> GetStatementOfAccount(DateTime from, DateTime to, long? accountNumber, long? brokerCode, string accountName, ref string msg)
        {
            // BETWEEN includes both dates; the ID breaks ties so movements of the same day keep a
            // stable order between calls.
            return MobileDbmlDataAccess.Query<TBL_COBOL_ACCOUNTMOVEMENT>($"SELECT * FROM TBL_COBOL_ACCOUNTMOVEMENT WHERE {Account} AND MOVEMENTDATE BETWEEN @from AND @to ORDER BY MOVEMENTDATE, COBOL_ACCOUNTMOVEMENTS_ID", ref msg, new { from, to, accountNumber, brokerCode });
        }

        // The movements' totals by currency.
        public static List<StatementSummary> GetSummaryStatementByAccountNo(DateTime from, DateTime to, long? accountNumber, long? brokerCode, string accountName, ref string msg)
        {
            // The totals cover the same rows as GetStatementOfAccount, grouped by currency.
            return Summary("MOVEMENTDATE BETWEEN @from AND @to", ref msg, new { from, to, accountNumber, brokerCode });
        }

        // The balance brought forward: the totals of the movements before the first date.
        public static List<StatementSummary> GetPreviousSummaryStatementOfAccount(DateTime from, DateTime to, long? accountNumber, long? brokerCode, string accountName, ref string msg)
        {
            // Only @from is named in this condition, so the argument object carries no to.
            return Summary("MOVEMENTDATE < @from", ref msg, new { from, accountNumber, brokerCode });
        }

        static List<StatementSummary> Summary(string condition, ref string msg, object args)
        {
            // Grouping by CURRENCY keeps amounts in different currencies from being added
            // together; BALANCE is each row's debit less credit, summed.
            return MobileDbmlDataAccess.Query<StatementSummary>($"SELECT CURRENCY, sum(DEBIT) AS DEBIT, sum(CREDIT) AS CREDIT, sum(DEBIT - CREDIT) AS BALANCE FROM TBL_COBOL_ACCOUNTMOVEMENT WHERE {Account} AND {condition} GROUP BY CURRENCY ORDER BY CURRENCY", ref msg, args);
        }

        public static string GetStatementOfAccountForShowing(DateTime from, DateTime to, long? accountNumber, long? brokerCode, string accountName, string email)
        {
            string msg = "";
            // All three queries run, and their tables are rendered, before msg is checked.
            string report = Report($"Statement of account {accountNumber} {accountName} from {from:dd/MM/yyyy} to {to:dd/MM/yyyy}",
                Table(GetStatementOfAccount(from, to, accountNumber, brokerCode, accountName, ref msg)),
                "<p>Brought forward</p>" + Table(GetPreviousSummaryStatementOfAccount(from, to, accountNumber, brokerCode, accountName, ref msg)),
                "<p>Totals</p>" + Table(GetSummaryStatementByAccountNo(from, to, accountNumber, brokerCode, accountName, ref msg)));
            // Any text left in msg by the queries aborts the whole report and becomes the
            // exception's message.
            if (msg != "") throw new Exception(msg);
            return report;
        }

        public static string GetStatementOfAccountForPrinting(DateTime from, DateTime to, long? accountNumber, long? brokerCode, string accountName, string email)
        {
            // If the report cannot be built, ForShowing throws first and no mail is sent.
            return Mail(email, "Statement of account", GetStatementOfAccountForShowing(from, to, accountNumber, brokerCode, accountName, email));
        }

        public static List<TBL_COBOL_POLICy> GetProduction(DateTime from, DateTime to, long? accountNumber, long? brokerCode, string accountName, ref string msg)
        {
            return MobileDbmlDataAccess.Query<TBL_COBOL_POLICy>($"SELECT * FROM TBL_COBOL_POLICy WHERE {Account} AND ISSUEDATE BETWEEN @from AND @to ORDER BY ISSUEDATE, COBOL_POLICIES_ID", ref msg, new { from, to, accountNumber, brokerCode });
        }

        public static List<ProductSummary> GetSummaryProduction(DateTime from, DateTime to, long? accountNumber, long? brokerCode, string accountName, ref string msg)
        {
            // Sum takes no msg, so this method's msg argument is left as it was and errors from
            // the totals query are not collected there.
            return Sum("ISSUEDATE BETWEEN @from AND @to", true, new { from, to, accountNumber, brokerCode });
        }

        public static string GetProductionForShowing(DateTime from, DateTime to, long? accountNumber, long? brokerCode, string accountName, string email)
        {
            string msg = "";
            string report = Report($"Production {accountNumber} {accountName} from {from:dd/MM/yyyy} to {to:dd/MM/yyyy}",
                Table(GetProduction(from, to, accountNumber, brokerCode, accountName, ref msg)),
                "<p>Totals</p>" + Table(GetSummaryProduction(from, to, accountNumber, brokerCode, accountName, ref msg)));
            if (msg != "") throw new Exception(msg);
            return report;
        }

        public static string GetProductionForPrinting(DateTime from, DateTime to, long? accountNumber, long? brokerCode, string accountName, string email)
        {
            return Mail(email, "Production", GetProductionForShowing(from, to, accountNumber, brokerCode, accountName, email));
        }

        public static List<ProductSummary> GetScoreCardProductNew(int month, int year, long? accountNumber, long? brokerCode, string accountName)
        {
            // A policy whose RENEWED is NULL satisfies neither NOT RENEWED nor RENEWED, so it
            // appears in neither score card list; it is still counted in GetScoreCardTotal.
            return Sum(Month + " AND NOT RENEWED", true, new { month, year, accountNumber, brokerCode });
        }

        public static List<ProductSummary> GetScoreCardProductReNew(int month, int year, long? accountNumber, long? brokerCode, string accountName)
        {
            return Sum(Month + " AND RENEWED", true, new { month, year, accountNumber, brokerCode });
        }

        public static List<ProductSummary> GetSummaryScoreCardNew(int month, int year, long? accountNumber, long? brokerCode, string accountName)
        {
            // With byProduct false the result is a single line for all products, with PRODUCT
            // null.
            return Sum(Month + " AND NOT RENEWED", false, new { month, year, accountNumber, brokerCode });
        }

        public static List<ProductSummary> GetSummaryScoreCardReNew(int month, int year, long? accountNumber, long? brokerCode, string accountName)
        {
            return Sum(Month + " AND RENEWED", false, new { month, year, accountNumber, brokerCode });
        }

        public static ProductSummary GetScoreCardTotal(int month, int year, long? accountNumber, long? brokerCode, string accountName)
        {
            // An aggregate query without GROUP BY returns one row even when no policy matches, so
            // [0] finds that row: 0 policies and, through COALESCE, 0 premium and commission.
            return Sum(Month, false, new { month, year, accountNumber, brokerCode })[0];
        }

        // The broker's policies that meet the condition, counted and summed up by product, or all together.
        static List<ProductSummary> Sum(string condition, bool byProduct, object args)
        {
            // byProduct switches both the PRODUCT column and the GROUP BY together. For example,
            // two policies of product X with premiums 100 and 50 give the row X, 2, 150. COALESCE
            // turns the NULL sum of an empty set into 0.
            return MobileDbmlDataAccess.Query<ProductSummary>($"SELECT {(byProduct ? "PRODUCT" : "NULL")} AS PRODUCT, count(*) AS NBPOLICIES, COALESCE(sum(PREMIUM), 0) AS PREMIUM, COALESCE(sum(COMMISSION), 0) AS COMMISSION FROM TBL_COBOL_POLICy WHERE {Account} AND {condition}{(byProduct ? " GROUP BY PRODUCT ORDER BY PRODUCT" : "")}", args);
        }

        // Stores the decision taken on each policy, in place of the one stored before for it.
        public static void SaveDueDatesPolicies(List<TBL_COBOL_DUEDATESPOLICy> policies)
        {
            // The lookups and saves share one connection and transaction; if an exception escapes
            // before Commit, disposing the uncommitted transaction rolls it back, so none of the
            // list is stored.
            using (var conn = MobileDbmlDataAccess.Open())
            using (var tx = conn.BeginTransaction())
            {
                foreach (var p in policies)
                {
                    // The rows read by GetDueDatesPolicies carry no COBOL_DUEDATESPOLICIES_ID, so
                    // the stored decision is looked up by its policy. QueryFirstOrDefault<long>
                    // gives 0 when the policy has no decision yet, and Save then receives either
                    // the existing key or 0.
                    p.COBOL_DUEDATESPOLICIES_ID = conn.QueryFirstOrDefault<long>("SELECT COBOL_DUEDATESPOLICIES_ID FROM TBL_COBOL_DUEDATESPOLICy WHERE COBOL_POLICIES_ID=@COBOL_POLICIES_ID", p);
                    MobileDbmlDataAccess.Save(conn, p, "COBOL_DUEDATESPOLICIES_ID");
                }
                tx.Commit();
            }
        }

        // A report: its title over its tables, in HTML.
        static string Report(string title, params string[] tables)
        {
            // Only the title is encoded here; the tables arrive already built, with their cells
            // encoded by Table.
            return "<html><body><h3>" + WebUtility.HtmlEncode(title) + "</h3>" + string.Concat(tables) + "</body></html>";
        }

        // The rows in an HTML table, a column a property.
        static string Table<T>(IEnumerable<T> rows)
        {
            // The columns are the row type's public properties in reflection order, and their
            // names are used unencoded as the headers.
            var columns = typeof(T).GetProperties();
            // A DateTime? value is boxed either as a DateTime or as null, so the pattern also
            // formats nullable dates as dd/MM/yyyy. Convert.ToString turns null into an empty
            // cell.
            return "<table border=\"1\"><tr>" + string.Concat(columns.Select(c => "<th>" + c.Name + "</th>")) + "</tr>"
                + string.Concat(rows.Select(r => "<tr>" + string.Concat(columns.Select(c => "<td>" + WebUtility.HtmlEncode(c.GetValue(r) is DateTime d ? d.ToString("dd/MM/yyyy") : Convert.ToString(c.GetValue(r))) + "</td>")) + "</tr>"))
                + "</table>";
        }

        // Mails the report to the address given, and hands it back.
        static string Mail(string email, string subject, string report)
        {
            new Service().SendMailMessage("no-reply@insurer.example", email, "", "", subject, report, "");
            // The same HTML is returned so the printing operation can also show what was mailed.
            return report;
        }
    }

    public static class PolicyCoverageDataAccess
    {
        // The broker's policies expiring in the month, with the decision stored on each, if any.
        public static List<PoliciesRenewed> GetDueDatesPolicies(int month, int year, long? accountNumber, long? brokerCode, string accountName)
        {
            // The LEFT JOIN keeps policies that have no stored decision; COALESCE then supplies
            // false, false and an empty note for them, and the policy's own payment type.
            // CANCELLATIONREASON stays null, and the decision's ID is not selected. The filter is
            // on EXPIRYDATE, not ISSUEDATE.
            return MobileDbmlDataAccess.Query<PoliciesRenewed>("SELECT p.COBOL_POLICIES_ID, p.POLICYNO, p.CLIENTNAME, p.EXPIRYDATE, COALESCE(d.PAYMENTTYPE, p.PAYMENTTYPE) AS PAYMENTTYPE, "
                + "COALESCE(d.ISRENEWAL, FALSE) AS ISRENEWAL, COALESCE(d.ISCANCELLED, FALSE) AS ISCANCELLED, d.CANCELLATIONREASON, COALESCE(d.NOTEONPOLICY, '') AS NOTEONPOLICY "
                + "FROM TBL_COBOL_POLICy p LEFT JOIN TBL_COBOL_DUEDATESPOLICy d ON d.COBOL_POLICIES_ID=p.COBOL_POLICIES_ID "
                + "WHERE p.ACCOUNTNUMBER=@accountNumber AND p.BROKERCODE=@brokerCode AND date_part('month', p.EXPIRYDATE)=@month AND date_part('year', p.EXPIRYDATE)=@year ORDER BY p.EXPIRYDATE, p.COBOL_POLICIES_ID",
                new { month, year, accountNumber, brokerCode });
        }
    }
}
