/*
 * Returns one delivery record with the order, vessel, receiving port and received date, serialized
 * as a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class VesselDeliveryFeedbackDetailResponse
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ReceivedPort { get; set; }
        /// <summary>
        /// Null when no received date is recorded.
        /// </summary>
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
    }
}
