/*
 * Serializable audit-log row for an order line. It carries ids, event and action text, port and
 * receiver details, a nullable received date, and integer quantities for the ordered, received and
 * damaged amounts.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class OrderlineAuditLogResponse
    {
        [DataMember]
        public string OalId { get; set; }
        [DataMember]
        public string OalEvent { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string OchId { get; set; }
        [DataMember]
        public string OalAction { get; set; }
        /// <summary>
        /// Here AetId is a plain string, unlike the enum-typed AetId in OrderTrackerDetail, so
        /// values pass through without any enum checking.
        /// </summary>
        [DataMember]
        public string AetId { get; set; }
        [DataMember]
        public string OalSourceId { get; set; }
        [DataMember]
        public string MlaIdSource { get; set; }
        /// <summary>
        /// Integer quantities read back as zero when missing, so zero cannot be told apart from a
        /// value that was not sent.
        /// </summary>
        [DataMember]
        public int OalReceivedQuantity { get; set; }
        [DataMember]
        public int OrderQuantity { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string ReceivedById { get; set; }
        [DataMember]
        public string ReceivedBy { get; set; }
        [DataMember]
        public DateTime? OalReceivedDate { get; set; }
        [DataMember]
        public int DamagedQty { get; set; }
        [DataMember]
        public string DamagedReason { get; set; }
    }
}
