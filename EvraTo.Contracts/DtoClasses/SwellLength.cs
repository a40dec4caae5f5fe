/*
 * Wraps one string Id, its only serialized member.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class SwellLength
    {
        [DataMember]
        public string Id { get; set; }
    }
}
