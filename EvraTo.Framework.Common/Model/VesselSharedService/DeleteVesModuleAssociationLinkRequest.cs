/*
 * Serializable request identifying a module association link to delete by VesId, VlkId and VmaId
 * together.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselSharedService
{
    [DataContract]
    public class DeleteVesModuleAssociationLinkRequest
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VlkId { get; set; }
        [DataMember]
        public string VmaId { get; set; }
    }
}
