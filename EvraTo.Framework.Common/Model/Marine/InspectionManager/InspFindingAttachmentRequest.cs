/*
 * Request contract that selects attachments for an inspection and vessel. Its IsVesselView and
 * ShowFindingAttachments flags both default to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.InspectionManager
{
    [DataContract]
    public class InspFindingAttachmentRequest
    {
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public bool IsVesselView { get; set; }
        [DataMember]
        public bool ShowFindingAttachments { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
