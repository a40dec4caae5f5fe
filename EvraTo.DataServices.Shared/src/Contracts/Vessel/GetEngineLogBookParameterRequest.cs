/*
 * Asks for engine log book parameters for one vessel, tab and log date. An omitted LogDate reads
 * as DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class GetEngineLogBookParameterRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string TabId { get; set; }
        [DataMember]
        public DateTime LogDate { get; set; }
    }
}
