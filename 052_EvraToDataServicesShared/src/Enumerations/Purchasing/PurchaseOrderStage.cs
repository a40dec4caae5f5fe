using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    /// <summary>
    /// Each stage lists the statuses allowed within it through PurchaseStatus, along with a short
    /// code. OnHold and OrderCancelled appear under every stage.
    /// </summary>
    public enum PurchaseOrderStage
    {
        [EnumValueData(Name = "Requisition", KeyValue = "Requisition")]
        [PurchaseStatus(PurchaseOrderStatus.DraftOfRequisition, PurchaseOrderStatus.Requisition, PurchaseOrderStatus.OnHold, PurchaseOrderStatus.OrderCancelled)]
        [ShortCode(ShortCode = "REQ")]
        Requisition,

        [EnumValueData(Name = "Enquiry", KeyValue = "Enquiry")]
        [PurchaseStatus(PurchaseOrderStatus.EnquiryOutstanding, PurchaseOrderStatus.EnquiryInProgress, PurchaseOrderStatus.TenderAwaitingAuthorisation, PurchaseOrderStatus.TenderAwaitingReview, PurchaseOrderStatus.OnHold, PurchaseOrderStatus.OrderCancelled)]
        [ShortCode(ShortCode = "ENQ")]
        Enquiry,

        [EnumValueData(Name = "Authorised Enquiry", KeyValue = "Authorised Enquiry")]
        [PurchaseStatus(PurchaseOrderStatus.TenderReadyForOrder, PurchaseOrderStatus.OnHold, PurchaseOrderStatus.OrderCancelled)]
        [ShortCode(ShortCode = "Auth ENQ")]
        AuthorisedEnquiry,

        /// <summary>
        /// This stage takes the widest status list, covering issue, delivery, receipt and pro-forma
        /// invoice statuses.
        /// </summary>
        [EnumValueData(Name = "Purchase Order", KeyValue = "Purchase Order")]
        [PurchaseStatus(PurchaseOrderStatus.OrderIssued,PurchaseOrderStatus.OrderReadyEx_Works, PurchaseOrderStatus.DeliveryToAgent,
PurchaseOrderStatus.DeliveryToVessel,PurchaseOrderStatus.DeliveryToWarehouse,PurchaseOrderStatus.StoredAtWarehouse, PurchaseOrderStatus.ReceivedByAgent,PurchaseOrderStatus.ReceivedInTransit,PurchaseOrderStatus.ReceivedByVessel,PurchaseOrderStatus.ProFormaInvoiceReceived,PurchaseOrderStatus.PartOrderReceivedByVessel, PurchaseOrderStatus.OnHold , PurchaseOrderStatus.OrderCancelled)]
        [ShortCode(ShortCode = "PO")]
        PurchaseOrder,

        /// <summary>
        /// FreightOrder here names a member of PurchaseOrderStatus, which has no counterpart among
        /// the EntityPurchaseOrderStatus members.
        /// </summary>
        [EnumValueData(Name = "Freight Order", KeyValue = "Freight Order")]
        [PurchaseStatus(PurchaseOrderStatus.FreightOrder, PurchaseOrderStatus.OnHold, PurchaseOrderStatus.OrderCancelled)]
        [ShortCode(ShortCode = "FO")]
        FreightOrder,

    }
}
