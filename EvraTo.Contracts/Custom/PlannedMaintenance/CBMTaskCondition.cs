/*
 * Defines one condition for a task with a numeric range, a colour, a description and a sort
 * position, tied to other records by TcmId, TtvId, CjpId, PstId and PttId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CBMTaskCondition
    {
        /// <summary>
        /// Either bound may be null, and nothing in this type requires FromValue to be at most
        /// ToValue.
        /// </summary>
        [DataMember]
        public decimal? FromValue { get; set; }
        [DataMember]
        public decimal? ToValue { get; set; }
        [DataMember]
        public string TcmId { get; set; }
        [DataMember]
        public string ConditionColor { get; set; }
        [DataMember]
        public string TcmDescription { get; set; }
        [DataMember]
        public int? SortOrder { get; set; }
        [DataMember]
        public string TtvId { get; set; }
        [DataMember]
        public string CjpId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PttId { get; set; }
    }
}
