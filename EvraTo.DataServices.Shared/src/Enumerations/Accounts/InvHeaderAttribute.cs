namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    /// <summary>
    /// Flags of an invoice header's Attribute value as the invoice editors set and test it.
    /// </summary>
    public enum InvHeaderAttribute
    {
        SendForApprovalOT
    }
}
