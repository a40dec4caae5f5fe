/*
 * One bulk adjustment row of any adjustment type: type id and name, a nullable amount, reason,
 * crew name, PCN, rank and service period, vessel, movement type, SetId, PpcId, an extra crew flag
 * and an ErrorMessage; ImportBulkAdjustmentMultiTypeRequest sends lists of these rows.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class ImportBulkAdjustmentMultiTypeResponse
    {
        [DataMember]
        public string AdjustmentTypeId { get; set; }
        /// <summary>
        /// ErrorMessage is the only error slot here, and there is no separate validity flag.
        /// </summary>
        [DataMember]
        public string ErrorMessage { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public string PpcId { get; set; }
        [DataMember]
        public string CrewFullName { get; set; }
        [DataMember]
        public string AdjustmentType { get; set; }
        [DataMember]
        public string CrewPCN { get; set; }
        [DataMember]
        public string CrewRank { get; set; }
        [DataMember]
        public string ServicePeriod { get; set; }
        [DataMember]
        public bool IsExtraCrew { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string MovementType { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string AdjustmentReason { get; set; }
    }
}
