/*
 * Request naming a vessel and a VstId, both as plain strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class DownloadPhotographRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VstId { get; set; }
    }
}
