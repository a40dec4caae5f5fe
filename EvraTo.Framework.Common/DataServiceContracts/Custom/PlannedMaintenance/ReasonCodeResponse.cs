/*
 * Response contract that pairs an MlaId with a nullable long Attribute, wider than
 * ReasonCodeRequest's int.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ReasonCodeResponse
    {
        [DataMember]
        public long? Attribute { get; set; }
        [DataMember]
        public string MlaId { get; set; }
    }
}
