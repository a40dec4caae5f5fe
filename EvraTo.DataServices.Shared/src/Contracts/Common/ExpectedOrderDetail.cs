/*
 * Carries one purchase order that is expected for delivery. It holds the order's ids, number and
 * title, the supplier and port, the air waybill and external requisition numbers, and the ordered
 * and expected delivery dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class ExpectedOrderDetail
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        /// <summary>
        /// Both dates are nullable, so a missing date is sent as null instead of DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? OrderedDate { get; set; }
        [DataMember]
        public DateTime? ExpectedDeliveryDate { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string AirWayBillNumber { get; set; }
        [DataMember]
        public string ExternalRequisitionNumber { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string PortName { get; set; }
    }
}
