/*
 * Requests management-of-change detail for a vessel; the nullable IsTemporary lets a caller leave
 * that flag unset rather than false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeManagementOfChange
{
    [DataContract]
    public class OfficeManagementOfChangeDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool? IsTemporary { get; set; }
    }
}
