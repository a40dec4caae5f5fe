/*
 * Audit log event kinds: authorisation levels 1 to 3 as 0 to 2, then VN_Invoice_Approve levels as
 * 3 to 5.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum InvoiceAuditLogEventType
    {
        AuthorisationLevel1,
        AuthorisationLevel2,
        AuthorisationLevel3,
        VN_Invoice_Approve_Level1,
        VN_Invoice_Approve_Level2,
        VN_Invoice_Approve_Level3,
    }
}
