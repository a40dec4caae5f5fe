/*
 * Carries one result of a global part search as a serializable data contract: the part name, the
 * maker's reference, an optional from-date and a port.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class GlobalPartSearchResponse
    {
        [DataMember]
        public string PartName { get; set; }

        [DataMember]
        public string MakersReference { get; set; }

        [DataMember]
        public DateTime? FromDate { get; set; }

        [DataMember]
        public string Port { get; set; }
    }
}
