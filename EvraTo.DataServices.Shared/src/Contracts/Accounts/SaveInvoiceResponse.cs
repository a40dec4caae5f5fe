using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    /// <summary>
    /// Server reply to a save. IsCreatedInInvoiceHeader is a plain bool, so if omitted it reads as
    /// false. The identifier strings may be null.
    /// </summary>
    [DataContract] 
    public class SaveInvoiceResponse
    {
        /// <summary>
        /// Gets or sets Invoice Identifier
        /// </summary>
        [DataMember] public string InvoiceIdentifier { get; set; }
        /// <summary>
        /// Gets or Sets Is Created In InvoiceHeader or InvoiceHeaderCpc
        /// </summary>
        [DataMember] public bool IsCreatedInInvoiceHeader { get; set; }
        /// <summary>
        /// Gets or sets Invoice Document Identifier
        /// </summary>
        [DataMember] public string InvoiceDocumentIdentifier { get; set; }
        /// <summary>
        /// Gets or sets Voucher Number
        /// </summary>
        [DataMember] public string VoucherNumber { get; set; }
    }
}
