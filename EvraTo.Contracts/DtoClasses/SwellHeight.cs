/*
 * Wraps a single string Id as its only data member.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class SwellHeight
    {
        [DataMember]
        public string Id { get; set; }
    }
}
