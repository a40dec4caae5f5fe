/*
 * Request contract for historical parameter readings on a work order and vessel, keyed by CjpId
 * and CtvId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CmtParameterReadingHistoryRequest
    {
        [DataMember]
        public string CjpId { get; set; }
        [DataMember]
        public string CtvId { get; set; }
        /// <summary>
        /// A plain int count, so it arrives as zero when unset.
        /// </summary>
        [DataMember]
        public int NumberOfHistoricalReading { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
    }
}
