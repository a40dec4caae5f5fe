/*
 * Pairs one fleet's id, type and description with a site id, all as strings for the data contract
 * serializer.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class UserFleet
    {
        [DataMember]
        public string FltType { get; set; }
        [DataMember]
        public string FltId { get; set; }
        [DataMember]
        public string SitId { get; set; }
        [DataMember]
        public string FltDesc { get; set; }
    }
}
