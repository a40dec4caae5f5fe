namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    /// <summary>
    /// Whether an invoice is raised by the company (outgoing) or received by it (incoming).
    /// </summary>
    public enum InvoiceDirection
    {
        Incoming,
        Outgoing
    }
}
