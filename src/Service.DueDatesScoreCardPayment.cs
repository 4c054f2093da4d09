/*
 * Exposes three service operations: saving due-date policy selections, building a score card from
 * several data-access queries, and validating a payment against either a policy description or an
 * account. Each operation first runs the same optional ticket gate, then calls the data-access
 * layer. None of them throws to the caller: any exception, including parse failures and the ticket
 * gate's own "Invalid Ticket", is caught and its message placed in ExceptionMsg. An empty
 * ExceptionMsg is what marks success.
 */
using System;
using System.Configuration;
using System.Security.Principal;
using System.Web;
using System.Collections.Generic;
using System.ServiceModel;
using MobileDataAccess;
using Tools;
using MobileDataAccess.ContainerClass;
using MobileDataAccess.CobolData;
using System.Data.OleDb;
using Crypto;
using System.Data.SqlClient;
using ContainerClass = MobileDataAccess.ContainerClass;

public partial class Service : IService
{



    /// <summary>
    /// Copies the flagged entries of c.MySelectedPolicies into TBL_COBOL_DUEDATESPOLICy rows, saves
    /// them in one call, and echoes c back unchanged as the result.
    /// </summary>
    public ContainerClassObj<ContainerClass.SaveDueDatesPolicies> SaveDueDatesPolicies(ContainerClass.SaveDueDatesPolicies c)
    {
        ContainerClassObj<ContainerClass.SaveDueDatesPolicies> retObj = new ContainerClassObj<ContainerClass.SaveDueDatesPolicies>();
        try
        {
            // The ticket is checked only when ENABLE_TICKET is exactly "1"; any other value or a
            // missing key skips the check. A missing or empty Ticket query value then fails the
            // whole call.
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (HttpContext.Current.Request.QueryString["Ticket"] != null && HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    throw new Exception("Invalid Ticket");
                }
            }
            
            retObj.ExceptionMsg = "";
            List<TBL_COBOL_DUEDATESPOLICy> r = new List<TBL_COBOL_DUEDATESPOLICy>();
            TBL_COBOL_DUEDATESPOLICy o;
            foreach (PoliciesRenewed p in c.MySelectedPolicies)
            {
                o = new TBL_COBOL_DUEDATESPOLICy(); 
                // Only policies that are renewed, cancelled or carry a non-blank note are saved.
                // Short-circuiting means NOTEONPOLICY is trimmed only when both flags are false,
                // so a null note on such a policy throws and nothing is saved.
                if (p.ISRENEWAL ||p.ISCANCELLED  ||p.NOTEONPOLICY.Trim()!="")
                {
                    o.COBOL_POLICIES_ID = p.COBOL_POLICIES_ID;
                    o.ISRENEWAL = p.ISRENEWAL;
                    o.POLICYNO = p.POLICYNO;
                    o.CLIENTNAME = p.CLIENTNAME;
                    o.EXPIRYDATE = p.EXPIRYDATE;
                    o.ISCANCELLED = p.ISCANCELLED;
                    o.CANCELLATIONREASON = p.CANCELLATIONREASON;
                    o.NOTEONPOLICY = p.NOTEONPOLICY;
                    o.PAYMENTTYPE = p.PAYMENTTYPE;
                    r.Add(o);
                }
            }
            // This still runs when no policy passed the filter, with an empty list.
            CobolDataDataAccess.SaveDueDatesPolicies(r);
            retObj.My_Result= c;
            retObj.ExceptionMsg = "";
        }
        catch (Exception e)
        {
            retObj.ExceptionMsg = e.Message;
        }
        return retObj;
    }
    /// <summary>
    /// Builds one GetScoreCardResult from five data-access queries that all receive the same month,
    /// year, account number, broker code and account name.
    /// </summary>
    public ContainerClassObj<ContainerClass.GetScoreCardResult> GetScoreCardResult(ContainerClass.GetScoreCardResult t)
    {
        ContainerClass.GetScoreCardResult _ContainerClass_GetScoreCardResult1 = new ContainerClass.GetScoreCardResult();
        ContainerClassObj<ContainerClass.GetScoreCardResult> retObj = new ContainerClassObj<ContainerClass.GetScoreCardResult>();
        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (HttpContext.Current.Request.QueryString["Ticket"] != null && HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    throw new Exception("Invalid Ticket");
                }
            }
           
            // The inputs are reparsed for each query. A non-numeric FromMonth, FromYear or
            // BROKERCODE throws, and My_Result stays unset because the container is assigned only
            // after all five queries succeed.
            _ContainerClass_GetScoreCardResult1.My_ScoreCardProductNew = CobolDataDataAccess.GetScoreCardProductNew(int.Parse(t.FromMonth), int.Parse(t.FromYear), t.ACCOUNTNUMBER, long.Parse(t.BROKERCODE.ToString()), t.ACCOUNTNAME);
            _ContainerClass_GetScoreCardResult1.My_ScoreCardProductReNew = CobolDataDataAccess.GetScoreCardProductReNew(int.Parse(t.FromMonth), int.Parse(t.FromYear), t.ACCOUNTNUMBER, long.Parse(t.BROKERCODE.ToString()), t.ACCOUNTNAME);
            _ContainerClass_GetScoreCardResult1.My_SummaryScoreCardProductReNew = CobolDataDataAccess.GetSummaryScoreCardReNew(int.Parse(t.FromMonth), int.Parse(t.FromYear), t.ACCOUNTNUMBER, long.Parse(t.BROKERCODE.ToString()), t.ACCOUNTNAME);
            _ContainerClass_GetScoreCardResult1.My_SummaryScoreCardProductNew = CobolDataDataAccess.GetSummaryScoreCardNew(int.Parse(t.FromMonth), int.Parse(t.FromYear), t.ACCOUNTNUMBER, long.Parse(t.BROKERCODE.ToString()), t.ACCOUNTNAME);
            _ContainerClass_GetScoreCardResult1.My_ScoreCardTotal = CobolDataDataAccess.GetScoreCardTotal(int.Parse(t.FromMonth), int.Parse(t.FromYear), t.ACCOUNTNUMBER, long.Parse(t.BROKERCODE.ToString()), t.ACCOUNTNAME);
            retObj.My_Result = _ContainerClass_GetScoreCardResult1;
            retObj.ExceptionMsg = "";
        }
        catch (Exception e)
        {
            retObj.ExceptionMsg = e.Message;
        }
        return retObj;
    }
    /// <summary>
    /// Validates a payment by policy when POILCYDESC is anything other than the literal "02/",
    /// otherwise by account when an account number and insured name are present.
    /// </summary>
    public ContainerClass<ValidatePayment> ValidatePayment(ContainerClass.Params_VerifyPolicy p)
    {
        string msg = "";
        ContainerClass<ValidatePayment> retObj = new ContainerClass<ValidatePayment>();
        try
        {
            if (ConfigurationManager.AppSettings["ENABLE_TICKET"] != null && ConfigurationManager.AppSettings["ENABLE_TICKET"] == "1")
            {
                if (HttpContext.Current.Request.QueryString["Ticket"] != null && HttpContext.Current.Request.QueryString["Ticket"].ToString() != "")
                {
                    CheckTicket(HttpContext.Current.Request.QueryString["Ticket"].ToString());
                }
                else
                {
                    throw new Exception("Invalid Ticket");
                }
            }
           
            if (p.POILCYDESC != "02/")
            {
                // The description needs at least five slash-separated parts; fewer throws and is
                // reported. For example, "a/B/c/123/4" gives code "B", number 123 and endorsement
                // 4.
                p.POLICY_CODE = p.POILCYDESC.Split('/')[1];
                p.POLICY_NO = Convert.ToInt64(p.POILCYDESC.Split('/')[3].ToString());
                p.ENDORSEMENT = Convert.ToInt32(p.POILCYDESC.Split('/')[4].ToString());
                retObj.My_Result = MobileDbmlDataAccess.ValidatePaymentOnPolicy(p.POLICY_CODE, p.POLICY_NO, p.ENDORSEMENT, p.ACCOUNTNUMBER, p.INSUREDNAME, p.INSNAME, out msg);
            }
            else if (p.ACCOUNTNUMBER > 0 && p.INSUREDNAME != "")
            {
                // This branch uses POLICY_CODE, POLICY_NO and ENDORSEMENT exactly as the caller
                // sent them. If neither branch applies, My_Result stays unset and ExceptionMsg
                // ends up empty.
                retObj.My_Result = MobileDbmlDataAccess.ValidatePaymentOnAccount(p.POLICY_CODE, p.POLICY_NO, p.ENDORSEMENT, p.ACCOUNTNUMBER, p.INSUREDNAME, out msg);
            }
            // A non-empty message from either validation call is turned into an exception, so it
            // is reported through ExceptionMsg.
            if (msg != "") throw new Exception(msg);
            retObj.ExceptionMsg = "";
        }
        catch (Exception e)
        {
            retObj.ExceptionMsg = e.Message;
        }
        return retObj;
    }

}
