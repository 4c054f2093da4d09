using System;
using MobileDataAccess;

// The ticket check of the operations: the Ticket of the query string must be one that GetVersionNo issued, within
// its session period.
public partial class Service
{
    /// <summary>
    /// Throws unless the ticket exists in the store and has not yet expired.
    /// </summary>
    static void CheckTicket(string ticket)
    {
        if (!MobileDbmlDataAccess.IsTicketValid(ticket))
            throw new Exception("Invalid Ticket");
    }
}
