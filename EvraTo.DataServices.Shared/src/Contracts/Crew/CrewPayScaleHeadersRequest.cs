/*
 * Request pairing a contract id with a non-nullable FromDate, which reads as DateTime.MinValue if
 * omitted.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
    public class CrewPayScaleHeadersRequest
    {
        [DataMember]
        public string ContractId { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
    }
}
