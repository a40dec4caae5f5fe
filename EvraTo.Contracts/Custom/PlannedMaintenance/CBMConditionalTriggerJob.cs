/*
 * Links a trigger given by PstIdTrigger to a condition by TcmId, with its own CtjId and a
 * non-nullable deleted flag; TcmId shares its name with the field on CBMTaskCondition.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CBMConditionalTriggerJob
    {
        [DataMember]
        public string PstIdTrigger { get; set; }
        [DataMember]
        public string TcmId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string CtjId { get; set; }
    }
}
