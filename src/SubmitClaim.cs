/*
 * Builds an HTML mail body for a claim and sends it with SendMailMessage to the claims address,
 * copying the CC address; both addresses are read from appSettings. Each field becomes a row with
 * a bold label and its HTML-encoded value, so text typed in the app cannot add markup.
 */
using System.Configuration;
using System.Net;
using MobileDataAccess.ContainerClass;

// Mails a claim filed from the app to the claims department, as SubmitRegistration mails a registration to IT.
public partial class Service
{
    void SubmitClaim(ClaimFormClass c)
    {
        string mailSubject = "Claim Request for: " + c.PolicyDesc;
        string strMessage = "<table style=\"width: 100%;font-family: Arial; font-size: 12px;text-align: justify;\">";
        strMessage = strMessage + "<tr><td style=\"text-align: left\"><b>Dear All,</b></td></tr><tr><td><br /></td></tr>";
        // Each row is a label and its value. A null ClaimDate gives a null value, which adds
        // nothing after its label.
        string[,] fields =
        {
            { "Policy", c.PolicyDesc }, { "Claim Date", c.ClaimDate?.ToString("dd/MM/yyyy") }, { "Claim Place", c.ClaimPlace },
            { "Region", c.RegionID.ToString() }, { "Expert", c.ExpertRegionDetailsID.ToString() }, { "Third Party", c.ClaimThirdParty },
            { "Other", c.ClaimOther }, { "Details", c.ClaimDetails }, { "Images (" + c.ClaimImagesNo + ")", c.ClaimImages },
        };
        for (int i = 0; i < fields.GetLength(0); i++)
        {
            strMessage = strMessage + "<tr><td style=\"text-align: left\"><b>" + fields[i, 0] + ":&nbsp;</b>" + WebUtility.HtmlEncode(fields[i, 1]) + "</td></tr><tr><td><br /></td></tr>";
        }
        strMessage = strMessage + "<tr><td style=\"text-align: left\"><b>Claim Request  From Mobile App</b><br /></td></tr></table>";
        // Both ToClaimsEmail and CCClaimsEmail must be set, because ToString on a missing setting
        // throws.
        SendMailMessage("no-reply@company.example", ConfigurationManager.AppSettings["ToClaimsEmail"].ToString(), "", ConfigurationManager.AppSettings["CCClaimsEmail"].ToString(), mailSubject, strMessage, "");
    }
}
