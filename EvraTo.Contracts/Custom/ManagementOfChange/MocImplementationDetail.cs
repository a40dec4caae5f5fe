/*
 * Wraps a single serializable ModId string, which is null until set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class MocImplementationDetail
    {
        [DataMember]
        public string ModId { get; set; }
    }
}
