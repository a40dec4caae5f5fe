/*
 * Response contract that pairs a component name with its PtrId, both as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ParentCounterMeterDetailResponse
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string PtrId { get; set; }
    }
}
