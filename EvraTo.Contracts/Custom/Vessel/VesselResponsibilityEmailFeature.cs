/*
 * Marks whether one email feature is selected for a vessel responsibility service, linking that
 * service id, a module association id and a related primary id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselResponsibilityEmailFeature
    {
        [DataMember]
        public bool IsSelected { get; set; }
        [DataMember]
        public string RelatedPrimaryId { get; set; }
        [DataMember]
        public string VesselResponsibilityServiceId { get; set; }
        [DataMember]
        public string VesselModuleAssociationId { get; set; }
    }
}
