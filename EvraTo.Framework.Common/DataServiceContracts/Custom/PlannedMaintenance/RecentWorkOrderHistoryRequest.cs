/*
 * Request contract with string keys PjiId, PprId and PtrId, a vessel and a reading date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RecentWorkOrderHistoryRequest
    {
        [DataMember]
        public string PjiId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Non-nullable, so an unset reading date arrives as DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime CounterHistoryReadingDate { get; set; }
        [DataMember]
        public string PprId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
    }
}
