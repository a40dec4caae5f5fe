/*
 * Data contract summarizing one engine as text; every field, including MCR, is a string, so no
 * numeric parsing happens here.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselEngineSummary
    {
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string MCR { get; set; }
    }
}
