/*
 * Delivery and status view of a purchase order summary: the delivering company, the expected,
 * received and confirmation dates, the ports, and the current and previous order status. SetStatus
 * and SetPreviousStatus turn the enum values into text through EnumsHelper.GetDescription. Nothing
 * keeps that text in step with the enums, so each method must be called after its enum is
 * assigned.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class PurchaseOrderSummaryDeliveryDetail
    {
        [DataMember]
        public CompanyDetails CompanyDetail { get; set; }

        [DataMember]
        public DateTime? ExpectedDate { get; set; }

        [DataMember]
        public DateTime? ReceivedDate { get; set; }

        [DataMember]
        public string PortId { get; set; }

        [DataMember]
        public string PortName { get; set; }

        [DataMember]
        public int? ExWorksDays { get; set; }

        [DataMember]
        public DateTime? PoConfirmationDate { get; set; }

        [DataMember]
        public PurchaseOrderStatus OrderStatus { get; set; }

        [DataMember]
        public string Status { get; set; }

        public void SetStatus()
        {
            Status = EnumsHelper.GetDescription(OrderStatus);
        }

        [DataMember]
        public PurchaseOrderStatus? OrderPreviousStatus { get; set; }

        /// <summary>
        /// This is not a data member, so data contract serialization drops it, and
        /// SetPreviousStatus must rebuild it after deserializing.
        /// </summary>
        public string PreviousStatus { get; set; }

        /// <summary>
        /// When OrderPreviousStatus is null, PreviousStatus keeps whatever it held, which is null
        /// on a new object.
        /// </summary>
        public void SetPreviousStatus()
        {
            if (OrderPreviousStatus.HasValue)
            {
                PreviousStatus = EnumsHelper.GetDescription(OrderPreviousStatus.Value);
            }
        }

        [DataMember]
        public DateTime? OrderDate { get; set; }

        [DataMember]
        public DateTime? SupplierDeliveredDate { get; set; }

        [DataMember]
        public int? AccessoryWorkAttributeValue { get; set; }

        [DataMember]
        public string PoSupConfirmationRef { get; set; }

        [DataMember]
        public string RecPortName { get; set; }
    }
}
