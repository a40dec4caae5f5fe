/*
 * Filter request with a VesselId, free-text FilterText and an IsTemporary flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class ManagementOfChangeDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Nullable, so null is a state distinct from both true and false.
        /// </summary>
        [DataMember]
        public bool? IsTemporary { get; set; }
        [DataMember]
        public string FilterText { get; set; }
    }
}
