/*
 * Accepts requests from a mobile client, saves quotation, travel-policy, medical-offer and
 * payment-receipt data through the static MobileDbmlDataAccess layer, and answers with a container
 * whose ExceptionMsg is empty on success or holds the caught exception's message. Each public
 * operation follows the same path: an optional check of a query-string value controlled by the
 * ENABLE_TICKET app setting, a copy of the incoming object into data-access entity objects, one
 * data-access call, then a copy of selected values back into the incoming object. The shared state
 * is read only: configuration AppSettings and the current HttpContext request. SubmitQuotation and
 * SendMailMessage turn a saved quotation into an HTML email sent over SMTP.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Web;

using MobileDataAccess;
using MobileDataAccess.ContainerClass;

using Crypto;

using System.ServiceModel;


public partial class Service : IService
{
    #region QUOTATION DEMAND

    /// <summary>
    /// Saves the quotation first and then emails it. My_Result is never set, so the caller learns
    /// the outcome only from ExceptionMsg. A mail failure still reports an error even though the
    /// save has already happened.
    /// </summary>
    public ContainerClass<TQuotation> Update_LifeEquilibriumQuotationData(TQuotation c)
    {

        ContainerClass<TQuotation> ToReturn = new ContainerClass<TQuotation>();
        string LogMessage = string.Empty;

        try
        {
            // The check runs only when the setting is exactly "1", and a missing setting or any
            // other value skips it. When the check runs, a missing or empty Ticket query value
            // becomes the message "Invalid Ticket". Anything CheckTicket throws lands in the same
            // catch.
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

            // Set before the work so the success path returns an empty string. The catch
            // overwrites it on any failure.
            ToReturn.ExceptionMsg = "";




            // Runs before SubmitQuotation, so data reaches storage even when the mail step then
            // throws.
            MobileDbmlDataAccess.Update_QuotationData(c);

            SubmitQuotation(c);


        }
        catch (Exception ex)
        {
            // Only the message text crosses back to the client. The exception type and stack are
            // dropped, and the method never throws to its caller.
            ToReturn.ExceptionMsg = ex.Message;
        }

        return ToReturn;
    }

    /// <summary>
    /// Builds an HTML table in which each labelled field row is followed by a spacer row, then
    /// sends it to the configured recipients. Every field is read with ToString(), so a null field
    /// raises NullReferenceException, which the calling method's catch reports as ExceptionMsg.
    /// </summary>
    private void SubmitQuotation(TQuotation c)
    {


        string Subject = null;

        string[] Recepients = null;

        // Index 0 becomes the To address and index 1 the CC address. A missing CCQuotationEmail
        // setting yields null, which SendMailMessage skips. A missing ToQuotationEmail makes the
        // MailAddress constructor throw.
        Recepients = new string[] { ConfigurationManager.AppSettings["ToQuotationEmail"], ConfigurationManager.AppSettings["CCQuotationEmail"] };

        // Inserted without HTML encoding, since the subject line is not rendered as HTML.
        Subject = "Quotation Request for: " + c.QuotationSubject.ToString();

        string Body = null;

        Body = "<table style=\"width: 100%;font-family: Arial; font-size: 12px;text-align: justify;\">";


        Body += "<tr>";
        Body += "<td style=\"text-align: left\">";
        Body += "<b>Dear All,</b>";
        Body += "</td>";
        Body += "</tr>";


        Body += "<tr>";
        Body += "<td>";
        Body += "<br />";
        Body += "</td>";
        Body += "</tr>";


        Body += "<tr>";
        Body += "<td style=\"text-align: left\">";
        // HtmlEncode makes user text show as text rather than markup. For example, a name "A<b>"
        // becomes "A&lt;b&gt;" and "A&B" becomes "A&amp;B".
        Body += "<b>Full Name:&nbsp;</b>" + WebUtility.HtmlEncode(c.FullName.ToString());

        Body += "</td>";
        Body += "</tr>";




        Body += "<tr>";
        Body += "<td>";
        Body += "<br /></br>";
        Body += "</td>";
        Body += "</tr>";






        Body += "<tr>";
        Body += "<td style=\"text-align: left\">";
        Body += "<b>My Email:&nbsp;</b>" + WebUtility.HtmlEncode(c.Email.ToString());
        Body += "</td>";
        Body += "</tr>";


        Body += "<tr>";
        Body += "<td>";
        Body += "<br />";
        Body += "</td>";
        Body += "</tr>";


        Body += "<tr>";
        Body += "<td style=\"text-align: left\">";
        Body += "<b>My Phone:&nbsp;</b>" + WebUtility.HtmlEncode(c.Phone.ToString());
        Body += "</td>";
        Body += "</tr>";


        Body += "<tr>";
        Body += "<td>";
        Body += "<br />";
        Body += "</td>";
        Body += "</tr>";


        Body += "<tr>";
        Body += "<td style=\"text-align: left\">";
        Body += "<b>Sum Insured:&nbsp;</b>" + WebUtility.HtmlEncode(c.SumInsured.ToString());
        Body += "</td>";
        Body += "</tr>";


        Body += "<tr>";
        Body += "<td>";
        Body += "<br />";
        Body += "</td>";
        Body += "</tr>";


        Body += "<tr>";
        Body += "<td style=\"text-align: left\">";
        Body += "<b>My Birthdate :&nbsp;</b>" + WebUtility.HtmlEncode(c.BirthDate.ToString());
        Body += "</td>";
        Body += "</tr>";

        Body += "<tr>";
        Body += "<td>";
        Body += "<br />";
        Body += "</td>";
        Body += "</tr>";


        Body += "<tr>";
        Body += "<td style=\"text-align: left\">";
        // Details is free text from the client, so the encoding here matters most. Any markup
        // typed into the message is shown literally.
        Body += "<b>Message:&nbsp;</b>" + WebUtility.HtmlEncode(c.Details.ToString());
        Body += "</td>";
        Body += "</tr>";








        Body += "<td style=\"text-align: left\">";
        Body += "<b>Quotation Request  From Mobile App</b>";
        Body += "<br />";
        Body += "</td>";
        Body += "</tr>";

        Body += "</table>";

        // Passes empty strings for BCC and attachment path, which SendMailMessage treats as
        // "none".
        SendMailMessage("no-reply@insurer.example", Recepients[0], "", Recepients[1], Subject, Body, "");
    }

    /// <summary>
    /// Wraps one message and one SMTP send in using blocks, so the message, its attachment and the
    /// client are disposed even when Send throws. Exceptions are not caught here and reach the
    /// caller.
    /// </summary>
    public void SendMailMessage(string from, string recepient, string bcc, string cc, string subject, string body, string FilePath)
    {


        using (MailMessage mm = new MailMessage())
        {


            mm.From = new MailAddress(from);
            // The recipient must be a single well-formed address. Text such as two addresses
            // joined by a comma makes MailAddress throw FormatException.
            mm.To.Add(new MailAddress(recepient));

            // Null and empty are both treated as absent, so callers may pass either.
            if (bcc != null && bcc != string.Empty)
            {
                mm.Bcc.Add(new MailAddress(bcc));
            }
            if (cc != null && cc != string.Empty)
            {
                mm.CC.Add(new MailAddress(cc));
            }

            mm.Subject = subject;
            mm.Body = body;


            // The Attachment constructor opens the file at this path and throws if it cannot be
            // read. Disposing mm releases the file again.
            if (FilePath != null && FilePath != string.Empty)
            {
                Attachment attachment = new Attachment(FilePath);
                mm.Attachments.Add(attachment);
            }

            // Required for the table markup built by SubmitQuotation to render rather than appear
            // as raw tags.
            mm.IsBodyHtml = true;
            mm.Priority = MailPriority.Normal;


            // Uses a fixed host on port 25 without TLS. The login name is the sender address
            // passed in as from.
            using (SmtpClient smtp = new SmtpClient("mail.insurer.example"))
            {


                NetworkCredential nc = new NetworkCredential(from, "<SMTP_PASSWORD>");


                smtp.Port = 25;


                smtp.EnableSsl = false;


                smtp.Credentials = nc;

                // Sends synchronously, so the request waits for the SMTP server. Connection or
                // rejection errors surface as SmtpException to the caller's catch.
                smtp.Send(mm);
            }



        }


    }
    #endregion

    #region TRAVEL

    /// <summary>
    /// Copies a travel policy, its insured person and its members into three entity shapes, saves
    /// them in one data-access call, and rebuilds the response from those same entities. Values are
    /// read back from the objects handed to Edit_Travel, so whatever that call leaves in them is
    /// what the client receives.
    /// </summary>
    public ContainerClassObj<TravelPolicy> Edit_Travel(TravelPolicy c)
    {
        ContainerClassObj<TravelPolicy> ToReturn = new ContainerClassObj<TravelPolicy>();
        string LogMessage = string.Empty;

        try
        {
            // Same gate as in Update_LifeEquilibriumQuotationData.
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

            ToReturn.ExceptionMsg = "";

            // Most fields pass straight through, but SUBUSERS_ID is always cleared and ISCANCELLED
            // is always false, whatever the client sent.
            TBL_POLICy MPolicy = new TBL_POLICy();
            MPolicy.POLICIES_ID = c.POLICIES_ID;
            MPolicy.POLICY_CODE = c.POLICY_CODE;
            MPolicy.POLICY_NO = c.POLICY_NO;
            MPolicy.ENDORSEMENT = c.ENDORSEMENT;
            MPolicy.POLICY_DESC = c.POLICY_DESC;
            MPolicy.SHEET_NO = c.SHEET_NO;
            MPolicy.MPLANS_ID = c.MPLANS_ID;
            MPolicy.PLANSTYPE = c.PLANSTYPE;
            MPolicy.ENTRY_USER_ID = c.ENTRY_USER_ID;
            MPolicy.INSURED_ID = c.INSURED_ID;
            MPolicy.SUBJECTASSURED_ID = c.SUBJECTASSURED_ID;
            MPolicy.OPRDATE = c.OPRDATE;
            MPolicy.STARTDATE = c.STARTDATE;
            MPolicy.EXPIRYDATE = c.EXPIRYDATE;
            MPolicy.CURRENCY_ID = c.CURRENCY_ID;
            MPolicy.RATE = c.RATE;
            MPolicy.SUMINSURED = c.SUMINSURED;
            MPolicy.NETPREMIUM = c.NETPREMIUM;
            MPolicy.RECEIVEDPREMIUM = c.RECEIVEDPREMIUM;
            MPolicy.ACCESSORIES = c.ACCESSORIES;
            MPolicy.POLICY_COST = c.POLICY_COST;
            MPolicy.FIXEDSTAMPS = c.FIXEDSTAMPS;
            MPolicy.PROPSTAMPS = c.PROPSTAMPS;
            MPolicy.MUNITAX = c.MUNITAX;
            MPolicy.TOTALPREMIUM = c.TOTALPREMIUM;
            MPolicy.PRINTCOUNT = c.PRINTCOUNT;
            MPolicy.CREATIONDATE = c.CREATIONDATE;
            MPolicy.MODIFICATIONDATE = c.MODIFICATIONDATE;
            MPolicy.SYNCED = c.SYNCED;
            MPolicy.SUBUSERS_ID = null;
            MPolicy.CANCELLATIONDATE = c.CANCELLATIONDATE;
            MPolicy.CANCELLATIONREASON = c.CANCELLATIONREASON;
            MPolicy.OWNER_ID = c.OWNER_ID;
            MPolicy.ISCANCELLED = false;

            // Throws NullReferenceException when Travel_INSURED is null, which the catch reports
            // as the message.
            TBL_INSUREDTRAVEL MITRAVEL = new TBL_INSUREDTRAVEL();
            MITRAVEL.INSUREDTRAVEL_ID = c.Travel_INSURED.INSUREDTRAVEL_ID;
            MITRAVEL.ENTRY_USER_ID = c.Travel_INSURED.ENTRY_USER_ID;
            MITRAVEL.INSURED_NAME = c.Travel_INSURED.INSURED_NAME;
            MITRAVEL.INSURED_ADDRESS = c.Travel_INSURED.INSURED_ADDRESS;
            // Goes through text. A value whose text is not an integer makes int.Parse throw
            // FormatException.
            MITRAVEL.COUNTRIES_ID = int.Parse(c.Travel_INSURED.COUNTRIES_ID.ToString());
            MITRAVEL.WORKERSNATIONALITY_ID = c.Travel_INSURED.WORKERSNATIONALITY_ID;
            MITRAVEL.TELEPHONE = c.Travel_INSURED.TELEPHONE;
            MITRAVEL.POBOX = c.Travel_INSURED.POBOX;
            MITRAVEL.EMAIL = c.Travel_INSURED.EMAIL;
            MITRAVEL.GENDER = c.Travel_INSURED.GENDER;
            MITRAVEL.PASSPORT = c.Travel_INSURED.PASSPORT;
            MITRAVEL.BIRTHDATE = c.Travel_INSURED.BIRTHDATE;
            MITRAVEL.TITLE = c.Travel_INSURED.TITLE;
            MITRAVEL.OWNER_ID = c.Travel_INSURED.OWNER_ID;
            
            // The insured-level premium figures are copied from the policy-level ones. As a
            // result, the insured record and the policy carry identical totals.
            MITRAVEL.INSURED_NETPREMIUM = c.NETPREMIUM;
            MITRAVEL.INSURED_ACCESSORIES = c.ACCESSORIES;
            MITRAVEL.INSURED_POLICY_COST = c.POLICY_COST;
            MITRAVEL.INSURED_FIXEDSTAMPS = c.FIXEDSTAMPS;
            MITRAVEL.INSURED_PROPSTAMPS = c.PROPSTAMPS;
            MITRAVEL.INSURED_MUNITAX = c.MUNITAX;
            MITRAVEL.INSURED_TOTALPREMIUM = c.TOTALPREMIUM;

            List<TBL_INSUREDTRAVEL_MEMBER> MTMEMBERS = new List<TBL_INSUREDTRAVEL_MEMBER>();
            TBL_INSUREDTRAVEL_MEMBER MITRAVELMEMBER;
            // A null My_Members list throws here, before anything is saved.
            foreach (INSUREDTRAVELMEMBERS AITRAVEL in c.My_Members)
            {
                MITRAVELMEMBER = new TBL_INSUREDTRAVEL_MEMBER();

                MITRAVELMEMBER.INSUREDTRAVEL_MEMBERS_ID = AITRAVEL.INSUREDTRAVEL_MEMBERS_ID;
                MITRAVELMEMBER.MEMBER_NAME = AITRAVEL.MEMBER_NAME;
                MITRAVELMEMBER.MEMBER_BIRTHDATE = AITRAVEL.MEMBER_BIRTHDATE;
                MITRAVELMEMBER.MEMBER_GENDER = AITRAVEL.MEMBER_GENDER;
                MITRAVELMEMBER.MEMBER_PASSPORT = AITRAVEL.MEMBER_PASSPORT;
                MITRAVELMEMBER.MEMBER_PREMIUM = AITRAVEL.MEMBER_PREMIUM;
                MITRAVELMEMBER.INSUREDTRAVEL_ID = AITRAVEL.INSUREDTRAVEL_ID;
                MITRAVELMEMBER.POLICIES_ID = AITRAVEL.POLICIES_ID;
                MITRAVELMEMBER.MEMBER_PREMIUM = AITRAVEL.MEMBER_PREMIUM;

                MITRAVELMEMBER.MEMBER_NETPREMIUM = AITRAVEL.MEMBER_NETPREMIUM;
                MITRAVELMEMBER.MEMBER_ACCESSORIES = AITRAVEL.MEMBER_ACCESSORIES;
                MITRAVELMEMBER.MEMBER_POLICY_COST = AITRAVEL.MEMBER_POLICY_COST;
                MITRAVELMEMBER.MEMBER_FIXEDSTAMPS = AITRAVEL.MEMBER_FIXEDSTAMPS;
                MITRAVELMEMBER.MEMBER_PROPSTAMPS = AITRAVEL.MEMBER_PROPSTAMPS;
                MITRAVELMEMBER.MEMBER_MUNITAX = AITRAVEL.MEMBER_MUNITAX;
                MTMEMBERS.Add(MITRAVELMEMBER);
            }

            // Receives the policy, the insured person and the member list together. It is the only
            // write in this method.
            MobileDbmlDataAccess.Edit_Travel(MPolicy, MITRAVEL, MTMEMBERS);

            // Only these policy fields and the insured ID are read back. Every other field of c is
            // returned as the client sent it.
            c.POLICIES_ID = MPolicy.POLICIES_ID;
            c.POLICY_DESC = MPolicy.POLICY_DESC;
            // The ToString and Parse round trip throws FormatException when the value has no
            // numeric text. By this point the save has already run.
            c.POLICY_NO = long.Parse(MPolicy.POLICY_NO.ToString());
            c.NETPREMIUM = decimal.Parse(MPolicy.NETPREMIUM.ToString());
            c.TOTALPREMIUM = decimal.Parse(MPolicy.TOTALPREMIUM.ToString());
            c.INSURED_ID = MITRAVEL.INSUREDTRAVEL_ID;
            c.Travel_INSURED.INSUREDTRAVEL_ID = MITRAVEL.INSUREDTRAVEL_ID;

            // The client's member list is replaced in the same order as MTMEMBERS. Only the
            // identifying fields, MEMBER_PREMIUM and the two foreign keys are copied back, so the
            // per-member net premium, accessories, cost, stamps and tax fields come back at their
            // defaults.
            c.My_Members.Clear();
            INSUREDTRAVELMEMBERS ITM;
            foreach (TBL_INSUREDTRAVEL_MEMBER MTM in MTMEMBERS)
            {
                ITM = new INSUREDTRAVELMEMBERS();

                ITM.INSUREDTRAVEL_MEMBERS_ID = MTM.INSUREDTRAVEL_MEMBERS_ID;
                ITM.MEMBER_NAME = MTM.MEMBER_NAME;
                ITM.MEMBER_BIRTHDATE = MTM.MEMBER_BIRTHDATE;
                ITM.MEMBER_GENDER = MTM.MEMBER_GENDER;
                ITM.MEMBER_PASSPORT = MTM.MEMBER_PASSPORT;
                // Parsed through the current culture's text form, so an absent premium throws and
                // the whole call reports an error.
                ITM.MEMBER_PREMIUM = decimal.Parse(MTM.MEMBER_PREMIUM.ToString());
                
                ITM.INSUREDTRAVEL_ID = MTM.INSUREDTRAVEL_ID;
                ITM.POLICIES_ID = int.Parse(MTM.POLICIES_ID.ToString());
                
                c.My_Members.Add(ITM);
            }
           
            // My_Result is set only on this success path. After a failure the container carries
            // just the message.
            ToReturn.My_Result = c;
            ToReturn.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            ToReturn.ExceptionMsg = ex.Message;
        }

        return ToReturn;
    }

    #endregion

    #region MEDICAL

    /// <summary>
    /// Maps a medical offer header and its member rows into entities, saves them through
    /// Edit_MedicalOffer, and rebuilds the member list from the saved rows. Edit_MedicalSharing
    /// repeats this mapping line for line, so a field added here must be added there too.
    /// </summary>
    public ContainerClassObj<OFFER_MEDICALOFFER> Edit_Medical(OFFER_MEDICALOFFER c)
    {
        ContainerClassObj<OFFER_MEDICALOFFER> ToReturn = new ContainerClassObj<OFFER_MEDICALOFFER>();
        string LogMessage = string.Empty;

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

            ToReturn.ExceptionMsg = "";

            // The client's Class property is stored in the entity's classDesc field. Every other
            // header field keeps its name.
            TBL_OFFER_MEDICALOFFER MMEDICALOFFER = new TBL_OFFER_MEDICALOFFER();
            MMEDICALOFFER.OFFER_MEDICALOFFER_ID = c.OFFER_MEDICALOFFER_ID;
            MMEDICALOFFER.OfferCode = c.OfferCode;
            MMEDICALOFFER.OfferSerial = c.OfferSerial;
            MMEDICALOFFER.ProposerName = c.ProposerName;
            MMEDICALOFFER.OFFER_MEDICALPROGCODE_ID = c.OFFER_MEDICALPROGCODE_ID;
            MMEDICALOFFER.classDesc = c.Class;
            MMEDICALOFFER.NbPersons = c.NbPersons;
            MMEDICALOFFER.Cnss = c.Cnss;
            MMEDICALOFFER.BrokerCode = c.BrokerCode;
            MMEDICALOFFER.AgentCode = c.AgentCode;
            MMEDICALOFFER.OfferDate = c.OfferDate;
            MMEDICALOFFER.Address = c.Address;
            MMEDICALOFFER.Phone = c.Phone;
            MMEDICALOFFER.Email = c.Email;
            MMEDICALOFFER.ENTRY_USER_ID = c.ENTRY_USER_ID;
            MMEDICALOFFER.SUBUSERS_ID = c.SUBUSERS_ID;
            MMEDICALOFFER.OFFER_MEDICALPROGCLASS_ID = c.OFFER_MEDICALPROGCLASS_ID;

            List<TBL_OFFER_MEDICALOFFER_DETAIL> MMEMBERS = new List<TBL_OFFER_MEDICALOFFER_DETAIL>();
            TBL_OFFER_MEDICALOFFER_DETAIL MMEMBER ;
            // Each detail row is copied one-to-one. The list order is kept and carried into the
            // rebuilt response list.
            foreach (OFFER_MEDICALOFFER_DETAILS AMember in c.My_Members)
            {
                MMEMBER = new TBL_OFFER_MEDICALOFFER_DETAIL();

                MMEMBER.OFFER_MEDICALOFFER_DETAILS_ID = AMember.OFFER_MEDICALOFFER_DETAILS_ID;
                MMEMBER.MEMBER_NAME = AMember.MEMBER_NAME;
                MMEMBER.MEMBER_BIRTHDATE = AMember.MEMBER_BIRTHDATE;
                MMEMBER.MEMBER_GENDER = AMember.MEMBER_GENDER;
                MMEMBER.MEMBER_RELATION = AMember.MEMBER_RELATION;
                MMEMBER.OFFER_MEDICALOFFER_ID = AMember.OFFER_MEDICALOFFER_ID;
                MMEMBER.Premium = AMember.Premium;
                MMEMBER.Deduct300 = AMember.Deduct300;
                MMEMBER.Deduct500 = AMember.Deduct500;
                MMEMBER.Deduct1000 = AMember.Deduct1000;
                MMEMBER.Ambulatory = AMember.Ambulatory;
                MMEMBER.Medecine = AMember.Medecine;
                MMEMBER.DoctorVisit = AMember.DoctorVisit;
                MMEMBER.AmbulatoryLimited = AMember.AmbulatoryLimited;

                MMEMBERS.Add(MMEMBER);
            }

            // The header and all member rows go in one call. The entities passed in are then read
            // back.
            MobileDbmlDataAccess.Edit_MedicalOffer(MMEDICALOFFER, MMEMBERS);

            // Only the offer ID is refreshed from the header. The other header fields return
            // exactly as received.
            c.OFFER_MEDICALOFFER_ID = MMEDICALOFFER.OFFER_MEDICALOFFER_ID;
            c.My_Members.Clear();

            OFFER_MEDICALOFFER_DETAILS ITM;
            foreach (TBL_OFFER_MEDICALOFFER_DETAIL MTM in MMEMBERS)
            {
                ITM = new OFFER_MEDICALOFFER_DETAILS();

                ITM.OFFER_MEDICALOFFER_DETAILS_ID = MTM.OFFER_MEDICALOFFER_DETAILS_ID;
                ITM.MEMBER_NAME = MTM.MEMBER_NAME;
                // Birthdate and offer ID pass through int.Parse of their text, so a value with no
                // integer text throws FormatException after the save has run.
                ITM.MEMBER_BIRTHDATE = int.Parse(MTM.MEMBER_BIRTHDATE.ToString());
                ITM.MEMBER_GENDER = MTM.MEMBER_GENDER;
                ITM.MEMBER_RELATION = MTM.MEMBER_RELATION;
                ITM.OFFER_MEDICALOFFER_ID = int.Parse(MTM.OFFER_MEDICALOFFER_ID.ToString());
                // The eight money fields are each parsed from text. A single absent value fails
                // the whole response, even though every other field is present.
                ITM.Premium = decimal.Parse(MTM.Premium.ToString());
                ITM.Deduct300 = decimal.Parse(MTM.Deduct300.ToString());
                ITM.Deduct500 = decimal.Parse(MTM.Deduct500.ToString());
                ITM.Deduct1000 = decimal.Parse(MTM.Deduct1000.ToString());
                ITM.Ambulatory = decimal.Parse(MTM.Ambulatory.ToString());
                ITM.Medecine = decimal.Parse(MTM.Medecine.ToString());
                ITM.DoctorVisit = decimal.Parse(MTM.DoctorVisit.ToString());
                ITM.AmbulatoryLimited = decimal.Parse(MTM.AmbulatoryLimited.ToString());
                     
                c.My_Members.Add(ITM);
            }

            ToReturn.My_Result = c;
            ToReturn.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            ToReturn.ExceptionMsg = ex.Message;
        }

        return ToReturn;
    }

    /// <summary>
    /// Identical mapping and read-back to Edit_Medical. The only difference is the data-access
    /// method called, Edit_MedicalSharing.
    /// </summary>
    public ContainerClassObj<OFFER_MEDICALOFFER> Edit_MedicalSharing(OFFER_MEDICALOFFER c)
    {
        ContainerClassObj<OFFER_MEDICALOFFER> ToReturn = new ContainerClassObj<OFFER_MEDICALOFFER>();
        string LogMessage = string.Empty;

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

            ToReturn.ExceptionMsg = "";

            TBL_OFFER_MEDICALOFFER MMEDICALOFFER = new TBL_OFFER_MEDICALOFFER();
            MMEDICALOFFER.OFFER_MEDICALOFFER_ID = c.OFFER_MEDICALOFFER_ID;
            MMEDICALOFFER.OfferCode = c.OfferCode;
            MMEDICALOFFER.OfferSerial = c.OfferSerial;
            MMEDICALOFFER.ProposerName = c.ProposerName;
            MMEDICALOFFER.OFFER_MEDICALPROGCODE_ID = c.OFFER_MEDICALPROGCODE_ID;
            MMEDICALOFFER.classDesc = c.Class;
            MMEDICALOFFER.NbPersons = c.NbPersons;
            MMEDICALOFFER.Cnss = c.Cnss;
            MMEDICALOFFER.BrokerCode = c.BrokerCode;
            MMEDICALOFFER.AgentCode = c.AgentCode;
            MMEDICALOFFER.OfferDate = c.OfferDate;
            MMEDICALOFFER.Address = c.Address;
            MMEDICALOFFER.Phone = c.Phone;
            MMEDICALOFFER.Email = c.Email;
            MMEDICALOFFER.ENTRY_USER_ID = c.ENTRY_USER_ID;
            MMEDICALOFFER.SUBUSERS_ID = c.SUBUSERS_ID;
            MMEDICALOFFER.OFFER_MEDICALPROGCLASS_ID = c.OFFER_MEDICALPROGCLASS_ID;

            List<TBL_OFFER_MEDICALOFFER_DETAIL> MMEMBERS = new List<TBL_OFFER_MEDICALOFFER_DETAIL>();
            TBL_OFFER_MEDICALOFFER_DETAIL MMEMBER;
            foreach (OFFER_MEDICALOFFER_DETAILS AMember in c.My_Members)
            {
                MMEMBER = new TBL_OFFER_MEDICALOFFER_DETAIL();

                MMEMBER.OFFER_MEDICALOFFER_DETAILS_ID = AMember.OFFER_MEDICALOFFER_DETAILS_ID;
                MMEMBER.MEMBER_NAME = AMember.MEMBER_NAME;
                MMEMBER.MEMBER_BIRTHDATE = AMember.MEMBER_BIRTHDATE;
                MMEMBER.MEMBER_GENDER = AMember.MEMBER_GENDER;
                MMEMBER.MEMBER_RELATION = AMember.MEMBER_RELATION;
                MMEMBER.OFFER_MEDICALOFFER_ID = AMember.OFFER_MEDICALOFFER_ID;
                MMEMBER.Premium = AMember.Premium;
                MMEMBER.Deduct300 = AMember.Deduct300;
                MMEMBER.Deduct500 = AMember.Deduct500;
                MMEMBER.Deduct1000 = AMember.Deduct1000;
                MMEMBER.Ambulatory = AMember.Ambulatory;
                MMEMBER.Medecine = AMember.Medecine;
                MMEMBER.DoctorVisit = AMember.DoctorVisit;
                MMEMBER.AmbulatoryLimited = AMember.AmbulatoryLimited;
                 
                MMEMBERS.Add(MMEMBER);
            }

            // Same entities and member list as in Edit_Medical, but written through the sharing
            // variant of the data-access call.
            MobileDbmlDataAccess.Edit_MedicalSharing(MMEDICALOFFER, MMEMBERS);

            c.OFFER_MEDICALOFFER_ID = MMEDICALOFFER.OFFER_MEDICALOFFER_ID;
            // The rebuilt list keeps the order of MMEMBERS, so position i in the response matches
            // position i in the request.
            c.My_Members.Clear();

            OFFER_MEDICALOFFER_DETAILS ITM;
            foreach (TBL_OFFER_MEDICALOFFER_DETAIL MTM in MMEMBERS)
            {
                ITM = new OFFER_MEDICALOFFER_DETAILS();

                ITM.OFFER_MEDICALOFFER_DETAILS_ID = MTM.OFFER_MEDICALOFFER_DETAILS_ID;
                ITM.MEMBER_NAME = MTM.MEMBER_NAME;
                ITM.MEMBER_BIRTHDATE = int.Parse(MTM.MEMBER_BIRTHDATE.ToString());
                ITM.MEMBER_GENDER = MTM.MEMBER_GENDER;
                ITM.MEMBER_RELATION = MTM.MEMBER_RELATION;
                ITM.OFFER_MEDICALOFFER_ID = int.Parse(MTM.OFFER_MEDICALOFFER_ID.ToString());
                ITM.Premium = decimal.Parse(MTM.Premium.ToString());
                ITM.Deduct300 = decimal.Parse(MTM.Deduct300.ToString());
                ITM.Deduct500 = decimal.Parse(MTM.Deduct500.ToString());
                ITM.Deduct1000 = decimal.Parse(MTM.Deduct1000.ToString());
                ITM.Ambulatory = decimal.Parse(MTM.Ambulatory.ToString());
                ITM.Medecine = decimal.Parse(MTM.Medecine.ToString());
                ITM.DoctorVisit = decimal.Parse(MTM.DoctorVisit.ToString());
                ITM.AmbulatoryLimited = decimal.Parse(MTM.AmbulatoryLimited.ToString());

                c.My_Members.Add(ITM);
            }

            ToReturn.My_Result = c;
            ToReturn.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            ToReturn.ExceptionMsg = ex.Message;
        }

        return ToReturn;
    }
    #endregion


    /// <summary>
    /// Turns a payment request for one or more policies into a receipt entity, saves it, and
    /// returns the request with the receipt ID filled in.
    /// </summary>
    public ContainerClassObj<Params_VerifyPolicy> Edit_PayPoliciesToBriretix(Params_VerifyPolicy c)
    {
        ContainerClassObj<Params_VerifyPolicy> ToReturn = new ContainerClassObj<Params_VerifyPolicy>();
        string LogMessage = string.Empty;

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

            ToReturn.ExceptionMsg = "";

            // Each new receipt starts with a fixed DESIGNATION, REFERENCE set to "RC/" and ISPAID
            // false. Payer and policy fields come from the request.
            TBL_RECEIPT MRECEIPT = new TBL_RECEIPT();

            MRECEIPT.RECEIPTS_ID = c.RECEIPTS_ID;
            MRECEIPT.POLICY_NO = c.POLICY_NO;
            MRECEIPT.POLICY_CODE = c.POLICY_CODE;
            MRECEIPT.ENDORSEMENT = c.ENDORSEMENT;
            MRECEIPT.POLICIES_ID = c.POLICIES_ID;
            MRECEIPT.INSUREDNAME = c.INSUREDNAME;

            MRECEIPT.PAYER_NAME = c.PAYER_NAME;
            MRECEIPT.PAYER_ADDRESS = c.PAYER_ADDRESS;
            MRECEIPT.PAYER_EMAIL = c.PAYER_EMAIL;
            MRECEIPT.PAYER_MOBILE = c.PAYER_MOBILE;
            MRECEIPT.PAYER_COUNTRY = c.PAYER_COUNTRY;
            MRECEIPT.PAYER_CITY = c.PAYER_CITY;
            MRECEIPT.PAYMENT_TYPE = c.PAYMENT_TYPE;
            MRECEIPT.CURRENCY_CODE = c.CURRENCY_CODE;
            MRECEIPT.DESIGNATION = "NetCommerce";
            MRECEIPT.REFERENCE = "RC/";
            MRECEIPT.ISPAID = false;
            MRECEIPT.ACCOUNTNUMBER = c.ACCOUNTNUMBER;


            // CURRID is compared as text, and both matching values round the amount the same way.
            // Any other CURRID leaves AMOUNT at the entity's default.
            if (c.CURRID.ToString() == "840")
            {
                // Math.Round on a decimal with no mode rounds to the nearest whole number, with
                // halves going to the even neighbour. For example, 12.5 becomes 12, 13.5 becomes
                // 14, and 12.49 becomes 12.
                MRECEIPT.AMOUNT = Math.Round(decimal.Parse(c.AMOUNT.ToString()));
            }
            else if (c.CURRID.ToString() == "422")
            {
                MRECEIPT.AMOUNT = Math.Round(decimal.Parse(c.AMOUNT.ToString()));
            }


            // Appends one "description:name:premium" segment per policy, each followed by "~". Two
            // policies A/John/100 and B/Mary/50 give "A:John:100~B:Mary:50~", with a trailing
            // separator. An empty list leaves the field as the new receipt had it.
            foreach (My_PoliciesDetails MT in c.My_Policies)
            {
                MRECEIPT.POLICYDETAILS += MT.POILCYDESC + ":" + MT.INSUREDNAME + ":" + MT.TOTALPREMIUMUSD;
                MRECEIPT.POLICYDETAILS += "~";
            }

            // The single write for the receipt. The receipt ID is read back from the same entity
            // afterwards.
            MobileDbmlDataAccess.Edit_PayToBriretix(MRECEIPT);

            // Only the receipt ID is copied back. The rounded amount and the built policy details
            // stay on the entity and are not returned.
            c.RECEIPTS_ID = MRECEIPT.RECEIPTS_ID;

            ToReturn.My_Result = c;
            ToReturn.ExceptionMsg = "";
        }
        catch (Exception ex)
        {
            ToReturn.ExceptionMsg = ex.Message;
        }

        return ToReturn;
    }
}
