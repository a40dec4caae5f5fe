/*
 * Describes one schedule payment setting for a fleet, with a nullable percentage, a nullable day
 * count and an IsDeleted flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FRConfigSchedulePaymentRequest
    {
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public string FspId { get; set; }
        [DataMember]
        public decimal? Percent { get; set; }
        [DataMember]
        public int? NoOfDays { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
