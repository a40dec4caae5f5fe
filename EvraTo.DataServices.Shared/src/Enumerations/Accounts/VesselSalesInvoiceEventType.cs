/*
 * Names the vessel sales invoice events, each with a Name message and a GLAS KeyValue numbered 1
 * to 9 in declaration order, so each code's number is the enum value plus one, as InvoiceCreated
 * is 0 with GLAS00000001.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
  public enum VesselSalesInvoiceEventType
  {
    [EnumValueData(Name = "Invoice Created.", KeyValue = "GLAS00000001")]
    InvoiceCreated,
    [EnumValueData(Name = "Invoice Requested For Approval.", KeyValue = "GLAS00000002")]
    InvoiceRequestedForApproval,
    [EnumValueData(Name = "Invoice Approved.", KeyValue = "GLAS00000003")]
    InvoiceApproved,
    [EnumValueData(Name = "Invoice Rejected.", KeyValue = "GLAS00000004")]
    InvoiceRejected,
    [EnumValueData(Name = "Invoice Issued.", KeyValue = "GLAS00000005")]
    InvoiceIssued,
    [EnumValueData(Name = "Memo Created.", KeyValue = "GLAS00000006")]
    MemoCreated,
    /// <summary>
    /// From here the Names have no closing full stop, unlike the six above.
    /// </summary>
    [EnumValueData(Name = "Attachment Added", KeyValue = "GLAS00000007")]
    AttachmentAdded,
    [EnumValueData(Name = "Invoice Header Updated", KeyValue = "GLAS00000008")]
    InvoiceHeaderUpdated,
    [EnumValueData(Name = "Invoice Line Updated", KeyValue = "GLAS00000009")]
    InvoiceLineUpdated
  }
}
