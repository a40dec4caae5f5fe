/*
 * Requests delivery feedback details for a CmpId over an optional date range; either end may be
 * null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class VesselDeliveryFeedbackDetailRequest
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
    }
}
