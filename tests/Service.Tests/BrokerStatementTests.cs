/*
 * Runs the broker reporting operations of Service end to end against the seeded database and
 * asserts exact figures for account 1001 of broker 501. Each test builds its requests with dates
 * as strings, checks the My_Result lists, and expects an empty ExceptionMsg on success. The report
 * tests also compare the HTML produced for printing, showing and mail, and the due-date test reads
 * saved rows back through Db.
 */
using System;
using System.Linq;
using MobileDataAccess.ContainerClass;
using Xunit;

// Brokers' statements, production, due dates, score card and the payment check (src/Service.BrokerReports.cs and
// src/Service.DueDatesScoreCardPayment.cs), against account 1001 of broker 501 in db/seed.sql.
public class BrokerStatementTests
{
    /// <summary>
    /// xUnit creates a new instance of the class for each test, so each test gets its own Service.
    /// </summary>
    readonly Service service = new Service();

    [Fact]
    public void StatementOfAccountGivesTheLinesTotalsAndBalanceBroughtForwardAndMailsItsReport()
    {
        // Dates are sent as dd/MM/yyyy strings.
        var statement = service.GetStatementOfAccount(new GetStatementOfAccount { FromDate = "01/11/2026", ToDate = "30/11/2026", ACCOUNTNUMBER = 1001, BROKERCODE = 501 });
        Assert.Equal("", statement.ExceptionMsg);
        // The lines come in this order and mix policy descriptions with a receipt reference.
        Assert.Equal(new[] { "02/TR/2026/9/0", "RC/104", "02/MD/2026/3/0" }, statement.My_Result.My_StatementOfAccount.Select(l => l.REFERENCE));
        // The USD balance over the period is -150, and the balance brought forward from before the
        // period is 500.
        Assert.Equal(-150m, statement.My_Result.My_SummaryStatementOfAccount.Single(s => s.CURRENCY == "USD").BALANCE);
        Assert.Equal(500m, statement.My_Result.My_PreviousSummaryStatementOfAccount.Single().BALANCE);
        // A unique address, so Mailbox.Find matches only the mail sent in this run.
        var email = Guid.NewGuid().ToString("N") + "@broker.example";
        var printed = service.GetStatementOfAccountForPrinting(new GetStatementOfAccountForPrinting { FromDate = "01/11/2026", ToDate = "30/11/2026", ACCOUNTNUMBER = 1001, BROKERCODE = 501, ACCOUNTNAME = "First Broker", Email = email });
        Assert.Contains("<td>RC/104</td>", printed.My_Result.My_StatementOfAccount);
        Assert.Contains("<td>RC/104</td>", Mailbox.Find("To: " + email));
        // Showing must give the same HTML as printing for the same account and period.
        Assert.Equal(printed.My_Result.My_StatementOfAccount, service.GetStatementOfAccountForShowing(new GetStatementOfAccountForPrinting { FromDate = "01/11/2026", ToDate = "30/11/2026", ACCOUNTNUMBER = 1001, BROKERCODE = 501, ACCOUNTNAME = "First Broker" }).My_Result.My_StatementOfAccount);
    }

    [Fact]
    public void ProductionBetweenDatesWrittenWithDashesGivesThePoliciesAndTheirTotalsByProduct()
    {
        // The same dates written with dashes are accepted too.
        var production = service.GetProduction(new GetProduction { FromDate = "01-11-2026", ToDate = "30-11-2026", ACCOUNTNUMBER = 1001, BROKERCODE = 501 }).My_Result;
        Assert.Equal(3, production.My_Production.Count);
        // The summaries are ordered by product, so index 1 is MD, whose commission is 60.
        Assert.Equal(new[] { "MC", "MD", "TR" }, production.My_SummaryProduction.Select(s => s.PRODUCT));
        Assert.Equal(60m, production.My_SummaryProduction[1].COMMISSION);
        var shown = service.GetProductionForShowing(new GetProductionForPrinting { FromDate = "01-11-2026", ToDate = "30-11-2026", ACCOUNTNUMBER = 1001, BROKERCODE = 501 });
        Assert.Contains("<td>Acme Trading</td>", shown.My_Result.My_Production);
    }

    [Fact]
    public void DueDatesAreSavedOnlyForThePoliciesThatCarryADecision()
    {
        var due = service.GetDueDatesPolicies(new GetDueDatesPolicies { FromMonth = "12", FromYear = "2026", ACCOUNTNUMBER = 1001, BROKERCODE = 501 }).My_Result.My_DueDates;
        // Two policies fall due in that month.
        Assert.Equal(new[] { "02/MC/2025/2/0", "02/TR/2025/8/0" }, due.Select(p => p.POLICYNO));
        due[0].ISRENEWAL = true;
        due[0].NOTEONPOLICY = "Renew at the same terms";
        // Only the first policy carries a decision, a renewal and a note; the second is sent with
        // none.
        Assert.Equal("", service.SaveDueDatesPolicies(new SaveDueDatesPolicies { MySelectedPolicies = due }).ExceptionMsg);
        // The first policy is stored as a renewal, and the second leaves no row at all.
        Assert.Equal(1L, Db.Scalar<long>($"SELECT count(*) FROM TBL_COBOL_DUEDATESPOLICy WHERE COBOL_POLICIES_ID={due[0].COBOL_POLICIES_ID} AND ISRENEWAL"));
        Assert.Equal(0L, Db.Scalar<long>($"SELECT count(*) FROM TBL_COBOL_DUEDATESPOLICy WHERE COBOL_POLICIES_ID={due[1].COBOL_POLICIES_ID}"));
    }

    [Fact]
    public void ScoreCardSplitsTheMonthsNewAndRenewedBusiness()
    {
        var card = service.GetScoreCardResult(new GetScoreCardResult { FromMonth = "11", FromYear = "2026", ACCOUNTNUMBER = 1001, BROKERCODE = 501 }).My_Result;
        Assert.Equal(new[] { "MC", "MD" }, card.My_ScoreCardProductNew.Select(s => s.PRODUCT));
        Assert.Equal("TR", card.My_ScoreCardProductReNew.Single().PRODUCT);
        // New business totals 1100 over MC and MD, renewals total 300 on TR, and there are three
        // policies in all.
        Assert.Equal(1100m, card.My_SummaryScoreCardProductNew.Single().PREMIUM);
        Assert.Equal(300m, card.My_SummaryScoreCardProductReNew.Single().PREMIUM);
        Assert.Equal(3L, card.My_ScoreCardTotal.NBPOLICIES);
        // A month that is not a number answers the error.
        Assert.NotEqual("", service.GetScoreCardResult(new GetScoreCardResult { FromMonth = "Nov", FromYear = "2026", ACCOUNTNUMBER = 1001, BROKERCODE = 501 }).ExceptionMsg);
    }

    [Fact]
    public void PaymentIsValidatedOnAPolicyAndOnAnAccount()
    {
        // A full policy description is checked against that policy.
        var policy = service.ValidatePayment(new Params_VerifyPolicy { POILCYDESC = "02/TR/2026/1/0" });
        Assert.Equal("", policy.ExceptionMsg);
        Assert.Equal("Jo Doe", policy.My_Result.Single().INSUREDNAME);
        Assert.Equal(150.6m, policy.My_Result[0].TOTALPREMIUMUSD);
        // A description with no number, sent with an account, is expected to be checked against
        // the account, with the name given echoed back.
        var account = service.ValidatePayment(new Params_VerifyPolicy { POILCYDESC = "02/", ACCOUNTNUMBER = 1001, INSUREDNAME = "First Broker" }).My_Result.Single();
        Assert.Equal(350m, account.TOTALPREMIUMUSD);
        Assert.Equal("First Broker", account.INSUREDNAME);
    }
}
