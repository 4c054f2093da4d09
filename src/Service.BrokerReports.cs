/*
 * Serves broker reports on the partial Service class: statements of account, production figures
 * and policy due dates, each returned inside a ContainerClassObj wrapper. Each operation follows
 * one path: a ticket gate driven by the ENABLE_TICKET app setting and the request's Ticket
 * query-string value, then (except for due dates) reordering of the request's day-first dates,
 * parsing of numeric identifiers, and a call into CobolDataDataAccess or PolicyCoverageDataAccess.
 * Exceptions never leave these methods: the catch block copies the message into ExceptionMsg,
 * while success sets My_Result and sets ExceptionMsg to an empty string. Nothing is shared between
 * calls beyond the app settings and the current HTTP request.
 */
using MobileDataAccess.ContainerClass;
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.ServiceModel.Activation;
using MobileDataAccess.CobolData;

public partial class Service : IService
{
    /// <summary>
    /// Fills three lists for one account and date range: detailed statement lines, the summary for
    /// the period and the previous summary. All three data-access calls get the same converted
    /// dates, account number, broker code and account name, so they describe the same account and
    /// range.
    /// </summary>
    public ContainerClassObj<GetStatementOfAccount> GetStatementOfAccount(GetStatementOfAccount t)
    {
        // Error text from the data layer. It is passed by ref to all three calls and checked once,
        // after the last one.
        string ERR_MSG = "";
        GetStatementOfAccount cls = new GetStatementOfAccount();

        // Poopulate ret
        ContainerClassObj<GetStatementOfAccount> ret = new ContainerClassObj<GetStatementOfAccount>();
        // Any exception in this block, whether from the ticket gate, date reformatting, number
        // parsing or the data layer, is caught below and turned into ExceptionMsg instead of
        // reaching the caller.
        try
        {
            // The ticket gate is active only when the setting exists and equals exactly "1". A
            // missing setting or any other value, such as "0" or "true", skips the check entirely.
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                // The ticket comes from the request's query string rather than from the request
                // body `t`. A missing or empty value goes to the else branch.
                if (HttpContext.Current.Request.QueryString["Ticket"] != null
                           && HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    // The message "Invalid Ticket" reaches the caller through ExceptionMsg,
                    // because the catch below handles this exception.
                    throw new System.Exception("Invalid Ticket");
                }
            }                
            // Splits the date text on '/' or '-' and joins the parts in reverse order with '-'.
            // For example, "15/03/2024" becomes ["15","03","2024"] and then "2024-03-15", which
            // DateTime.Parse reads as year-month-day. Text with fewer than three parts makes index
            // [2] throw, and that exception is caught below.
            string FromDate = t.FromDate.ToString().Split('/', '-')[2] + '-' + t.FromDate.ToString().Split('/', '-')[1] + '-' + t.FromDate.ToString().Split('/', '-')[0];
            string ToDate = t.ToDate.ToString().Split('/', '-')[2] + '-' + t.ToDate.ToString().Split('/', '-')[1] + '-' + t.ToDate.ToString().Split('/', '-')[0];

            // The account number is converted to text and then parsed as a long. Non-numeric or
            // out-of-range text throws before any data-access call is made. ToList materialises
            // the returned sequence.
            cls.My_StatementOfAccount = CobolDataDataAccess.GetStatementOfAccount(
                                                                            DateTime.Parse(FromDate), DateTime.Parse(ToDate),
                                                                            long.Parse(t.ACCOUNTNUMBER.ToString()), t.BROKERCODE, t.ACCOUNTNAME, ref ERR_MSG).ToList();

            // The same arguments as the detail call go to the summary for the period, and ERR_MSG
            // is passed by ref again.
            cls.My_SummaryStatementOfAccount = CobolDataDataAccess.GetSummaryStatementByAccountNo(
                                                                            DateTime.Parse(FromDate), DateTime.Parse(ToDate),
                                                                            long.Parse(t.ACCOUNTNUMBER.ToString()), t.BROKERCODE, t.ACCOUNTNAME, ref ERR_MSG).ToList();

            // The third call also receives the same from/to range. Which earlier period it reports
            // is decided inside the data layer.
            cls.My_PreviousSummaryStatementOfAccount = CobolDataDataAccess.GetPreviousSummaryStatementOfAccount(
                                                                            DateTime.Parse(FromDate), DateTime.Parse(ToDate),
                                                                            long.Parse(t.ACCOUNTNUMBER.ToString()), t.BROKERCODE, t.ACCOUNTNAME, ref ERR_MSG).ToList();
            // A non-empty error after all three calls aborts the method, so My_Result is not set
            // even though the three lists were filled on cls.
            if (ERR_MSG != "") throw new Exception(ERR_MSG);
            ret.My_Result = cls;
            // On success ExceptionMsg is an empty string rather than null, so callers can test it
            // against "".
            ret.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            // Only the message is kept. The exception type and stack trace are dropped, and
            // My_Result is not assigned on this path.
            ret.ExceptionMsg = ex.Message;
        }
        return ret;
    }
    /// <summary>
    /// Returns the statement prepared for printing. This method passes t.Email, has no ERR_MSG
    /// check and no ToList, and assigns whatever GetStatementOfAccountForPrinting returns directly.
    /// </summary>
    public ContainerClassObj<GetStatementOfAccountForPrinting> GetStatementOfAccountForPrinting(GetStatementOfAccountForPrinting t)
    {
        GetStatementOfAccountForPrinting cls = new GetStatementOfAccountForPrinting();

        // Poopulate ret
        ContainerClassObj<GetStatementOfAccountForPrinting> ret = new ContainerClassObj<GetStatementOfAccountForPrinting>();
        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (HttpContext.Current.Request.QueryString["Ticket"] != null
                           && HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    throw new System.Exception("Invalid Ticket");
                }
            }
            // The date reordering is the same as in GetStatementOfAccount: "01-12-2023" becomes
            // "2023-12-01".
            string FromDate = t.FromDate.ToString().Split('/', '-')[2] + '-' + t.FromDate.ToString().Split('/', '-')[1] + '-' + t.FromDate.ToString().Split('/', '-')[0];
            string ToDate = t.ToDate.ToString().Split('/', '-')[2] + '-' + t.ToDate.ToString().Split('/', '-')[1] + '-' + t.ToDate.ToString().Split('/', '-')[0];


            // Calling ToString on the reordered strings returns the same text, so parsing matches
            // the other methods. Any error from this call has to arrive as an exception, because
            // no error string is passed in.
            cls.My_StatementOfAccount = CobolDataDataAccess.GetStatementOfAccountForPrinting(
                                                                            DateTime.Parse(FromDate.ToString()), DateTime.Parse(ToDate.ToString()),
                                                                            long.Parse(t.ACCOUNTNUMBER.ToString()), t.BROKERCODE, t.ACCOUNTNAME, t.Email);
            ret.My_Result = cls;
            ret.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            ret.ExceptionMsg = ex.Message;
        }
        return ret;
    }

    /// <summary>
    /// Uses the same request and result types as the printing method but calls
    /// GetStatementOfAccountForShowing. The ticket gate and date handling are otherwise identical.
    /// </summary>
    public ContainerClassObj<GetStatementOfAccountForPrinting> GetStatementOfAccountForShowing(GetStatementOfAccountForPrinting t)
    {
        GetStatementOfAccountForPrinting cls = new GetStatementOfAccountForPrinting();

        // Poopulate ret
        ContainerClassObj<GetStatementOfAccountForPrinting> ret = new ContainerClassObj<GetStatementOfAccountForPrinting>();
        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (HttpContext.Current.Request.QueryString["Ticket"] != null
                           && HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    throw new System.Exception("Invalid Ticket");
                }
            }
            string FromDate = t.FromDate.ToString().Split('/', '-')[2] + '-' + t.FromDate.ToString().Split('/', '-')[1] + '-' + t.FromDate.ToString().Split('/', '-')[0];
            string ToDate = t.ToDate.ToString().Split('/', '-')[2] + '-' + t.ToDate.ToString().Split('/', '-')[1] + '-' + t.ToDate.ToString().Split('/', '-')[0];

            // Takes the same arguments as the printing call, including t.Email, in the same order.
            cls.My_StatementOfAccount = CobolDataDataAccess.GetStatementOfAccountForShowing(
                                                                            DateTime.Parse(FromDate.ToString()), DateTime.Parse(ToDate.ToString()),
                                                                            long.Parse(t.ACCOUNTNUMBER.ToString()), t.BROKERCODE, t.ACCOUNTNAME, t.Email);
            ret.My_Result = cls;
            ret.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            ret.ExceptionMsg = ex.Message;
        }
        return ret;
    }

    /// <summary>
    /// Its body is the same as GetStatementOfAccountForShowing: it also calls
    /// GetStatementOfAccountForShowing, so both methods return the same data for the same request.
    /// </summary>
    public ContainerClassObj<GetStatementOfAccountForPrinting> GetStatementOfAccountForSharing(GetStatementOfAccountForPrinting t)
    {
        GetStatementOfAccountForPrinting cls = new GetStatementOfAccountForPrinting();

        // Poopulate ret
        ContainerClassObj<GetStatementOfAccountForPrinting> ret = new ContainerClassObj<GetStatementOfAccountForPrinting>();
        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (HttpContext.Current.Request.QueryString["Ticket"] != null
                           && HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    throw new System.Exception("Invalid Ticket");
                }
            }
            string FromDate = t.FromDate.ToString().Split('/', '-')[2] + '-' + t.FromDate.ToString().Split('/', '-')[1] + '-' + t.FromDate.ToString().Split('/', '-')[0];
            string ToDate = t.ToDate.ToString().Split('/', '-')[2] + '-' + t.ToDate.ToString().Split('/', '-')[1] + '-' + t.ToDate.ToString().Split('/', '-')[0];

            // The call target is GetStatementOfAccountForShowing, with the same argument list as
            // the showing method.
            cls.My_StatementOfAccount = CobolDataDataAccess.GetStatementOfAccountForShowing(
                                                                            DateTime.Parse(FromDate.ToString()), DateTime.Parse(ToDate.ToString()),
                                                                            long.Parse(t.ACCOUNTNUMBER.ToString()), t.BROKERCODE, t.ACCOUNTNAME, t.Email);
            ret.My_Result = cls;
            ret.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            ret.ExceptionMsg = ex.Message;
        }
        return ret;
    }

    /// <summary>
    /// Fills the detailed production list and the production summary for one broker and date range.
    /// The parsing is reversed compared with the statement methods: ACCOUNTNUMBER is passed as it
    /// is, and BROKERCODE is parsed as a long.
    /// </summary>
    public ContainerClassObj<GetProduction> GetProduction(GetProduction t)
    {
        string ERR_MSG = "";
        GetProduction cls = new GetProduction();

        // Poopulate ret
        ContainerClassObj<GetProduction> ret = new ContainerClassObj<GetProduction>();
        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (HttpContext.Current.Request.QueryString["Ticket"] != null
                           && HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    throw new System.Exception("Invalid Ticket");
                }
            }
            string FromDate = t.FromDate.ToString().Split('/', '-')[2] + '-' + t.FromDate.ToString().Split('/', '-')[1] + '-' + t.FromDate.ToString().Split('/', '-')[0];
            string ToDate = t.ToDate.ToString().Split('/', '-')[2] + '-' + t.ToDate.ToString().Split('/', '-')[1] + '-' + t.ToDate.ToString().Split('/', '-')[0];

            // A broker code that is not a valid long throws here, and the exception is caught
            // below. ERR_MSG is passed by ref so the data layer can report a problem without
            // throwing.
            cls.My_Production = CobolDataDataAccess.GetProduction(
                                                                            DateTime.Parse(FromDate), DateTime.Parse(ToDate),
                                                                            t.ACCOUNTNUMBER, long.Parse(t.BROKERCODE.ToString()), t.ACCOUNTNAME, ref ERR_MSG).ToList();

            // Takes the same arguments as the detail call, so the summary covers the same broker,
            // account and range.
            cls.My_SummaryProduction = CobolDataDataAccess.GetSummaryProduction(
                                                                            DateTime.Parse(FromDate), DateTime.Parse(ToDate),
                                                                            t.ACCOUNTNUMBER, long.Parse(t.BROKERCODE.ToString()), t.ACCOUNTNAME, ref ERR_MSG).ToList();
            // Checked only after both calls, so both run even when the first one has written an
            // error. A non-empty message leaves My_Result unset.
            if (ERR_MSG != "") throw new Exception(ERR_MSG);
            ret.My_Result = cls;
            ret.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            ret.ExceptionMsg = ex.Message;
        }
        return ret;
    }
    /// <summary>
    /// Returns production data prepared for printing. Like the other printing variant, it passes
    /// t.Email and has no error-string channel.
    /// </summary>
    public ContainerClassObj<GetProductionForPrinting> GetProductionForPrinting(GetProductionForPrinting t)
    {
        GetProductionForPrinting cls = new GetProductionForPrinting();

        // Poopulate ret
        ContainerClassObj<GetProductionForPrinting> ret = new ContainerClassObj<GetProductionForPrinting>();
        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (HttpContext.Current.Request.QueryString["Ticket"] != null
                           && HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    throw new System.Exception("Invalid Ticket");
                }
            }
            string FromDate = t.FromDate.ToString().Split('/', '-')[2] + '-' + t.FromDate.ToString().Split('/', '-')[1] + '-' + t.FromDate.ToString().Split('/', '-')[0];
            string ToDate = t.ToDate.ToString().Split('/', '-')[2] + '-' + t.ToDate.ToString().Split('/', '-')[1] + '-' + t.ToDate.ToString().Split('/', '-')[0];


            // The broker code is parsed as a long here too. Non-numeric text throws and ends up in
            // ExceptionMsg.
            cls.My_Production = CobolDataDataAccess.GetProductionForPrinting(
                                                                            DateTime.Parse(FromDate.ToString()), DateTime.Parse(ToDate.ToString()),
                                                                            t.ACCOUNTNUMBER, long.Parse(t.BROKERCODE.ToString()), t.ACCOUNTNAME, t.Email);
            ret.My_Result = cls;
            ret.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            ret.ExceptionMsg = ex.Message;
        }
        return ret;
    }
    /// <summary>
    /// Shares the request and result types with GetProductionForPrinting but calls
    /// GetProductionForShowing with the same arguments.
    /// </summary>
    public ContainerClassObj<GetProductionForPrinting> GetProductionForShowing(GetProductionForPrinting t)
    {
        GetProductionForPrinting cls = new GetProductionForPrinting();

        // Poopulate ret
        ContainerClassObj<GetProductionForPrinting> ret = new ContainerClassObj<GetProductionForPrinting>();
        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (HttpContext.Current.Request.QueryString["Ticket"] != null
                           && HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    throw new System.Exception("Invalid Ticket");
                }
            }
            string FromDate = t.FromDate.ToString().Split('/', '-')[2] + '-' + t.FromDate.ToString().Split('/', '-')[1] + '-' + t.FromDate.ToString().Split('/', '-')[0];
            string ToDate = t.ToDate.ToString().Split('/', '-')[2] + '-' + t.ToDate.ToString().Split('/', '-')[1] + '-' + t.ToDate.ToString().Split('/', '-')[0];

            // Takes the same arguments as the printing call: converted dates, raw account number,
            // parsed broker code, account name and email.
            cls.My_Production = CobolDataDataAccess.GetProductionForShowing(
                                                                            DateTime.Parse(FromDate.ToString()), DateTime.Parse(ToDate.ToString()),
                                                                            t.ACCOUNTNUMBER, long.Parse(t.BROKERCODE.ToString()), t.ACCOUNTNAME, t.Email);
            ret.My_Result = cls;
            ret.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            ret.ExceptionMsg = ex.Message;
        }
        return ret;
    }

    /// <summary>
    /// Its body is the same as GetProductionForShowing: it also calls GetProductionForShowing, so
    /// the two methods return the same data for the same request.
    /// </summary>
    public ContainerClassObj<GetProductionForPrinting> GetProductionForSharing(GetProductionForPrinting t)
    {
        GetProductionForPrinting cls = new GetProductionForPrinting();

        // Poopulate ret
        ContainerClassObj<GetProductionForPrinting> ret = new ContainerClassObj<GetProductionForPrinting>();
        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (HttpContext.Current.Request.QueryString["Ticket"] != null
                           && HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    throw new System.Exception("Invalid Ticket");
                }
            }
            string FromDate = t.FromDate.ToString().Split('/', '-')[2] + '-' + t.FromDate.ToString().Split('/', '-')[1] + '-' + t.FromDate.ToString().Split('/', '-')[0];
            string ToDate = t.ToDate.ToString().Split('/', '-')[2] + '-' + t.ToDate.ToString().Split('/', '-')[1] + '-' + t.ToDate.ToString().Split('/', '-')[0];

            // The target is GetProductionForShowing, the same call that GetProductionForShowing
            // makes.
            cls.My_Production = CobolDataDataAccess.GetProductionForShowing(
                                                                            DateTime.Parse(FromDate.ToString()), DateTime.Parse(ToDate.ToString()),
                                                                            t.ACCOUNTNUMBER, long.Parse(t.BROKERCODE.ToString()), t.ACCOUNTNAME, t.Email);
            ret.My_Result = cls;
            ret.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            ret.ExceptionMsg = ex.Message;
        }
        return ret;
    }

    /// <summary>
    /// Returns policies with due dates for a month and year, read from PolicyCoverageDataAccess
    /// rather than CobolDataDataAccess. This is the one method here with no date-string reordering.
    /// </summary>
    public ContainerClassObj<GetDueDatesPolicies> GetDueDatesPolicies(GetDueDatesPolicies t)
    {
        GetDueDatesPolicies cls = new GetDueDatesPolicies();

        // Poopulate ret
        ContainerClassObj<GetDueDatesPolicies> ret = new ContainerClassObj<GetDueDatesPolicies>();
        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (HttpContext.Current.Request.QueryString["Ticket"] != null
                           && HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    throw new System.Exception("Invalid Ticket");
                }
            }
            // FromMonth and FromYear must be integer text, for example "3" and "2024". Empty or
            // non-numeric text makes int.Parse throw. The range is not checked here, so a value
            // like "13" is passed on unchanged. BROKERCODE is parsed as a long, as in the
            // production methods.
            cls.My_DueDates = PolicyCoverageDataAccess.GetDueDatesPolicies(
                                                                         int.Parse(t.FromMonth), int.Parse(t.FromYear),
                                                                         t.ACCOUNTNUMBER, long.Parse(t.BROKERCODE.ToString()), t.ACCOUNTNAME);
            ret.My_Result = cls;
            ret.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            // As in every method here, a parse failure, a ticket failure or a data-layer exception
            // all end up as this message with My_Result left unassigned.
            ret.ExceptionMsg = ex.Message;
        }
        return ret;
    }
}
