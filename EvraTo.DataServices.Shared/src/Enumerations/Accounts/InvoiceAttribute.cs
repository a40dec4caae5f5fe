namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    /// <summary>
    /// The kinds of invoice an invoice row's Attribute value marks.
    /// </summary>
    public enum InvoiceAttribute
    {
        INVOICE
    }
}
