/*
 * Carries a SeempStatus value, an SphId and a comment; the enum serializes by member name, so
 * renaming a member breaks existing messages.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class SeempStatusRequest
    {
        [DataMember]
        public SeempStatus Status { get; set; }
        [DataMember]
        public string SphId { get; set; }
        [DataMember]
        public string Comment { get; set; }
    }
}
