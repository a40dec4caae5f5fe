/*
 * Names the component and vessel that a library copy starts from. Both strings arrive null when
 * omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PMSLibrary
{
    [DataContract]
    public class CopyComponentToLibraryRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
