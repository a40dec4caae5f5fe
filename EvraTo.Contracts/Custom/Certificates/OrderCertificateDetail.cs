/*
 * Describes an association from a source record, by SourceId, to a related entity for a vessel,
 * using enum values for the two tables and for the association type.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.Certificates
{
    [DataContract]
    public class OrderCertificateDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// The global:: prefix resolves the type from the root namespace, and it names the same
        /// enum that the using directive makes available.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable SourceEntity { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable RelatedEntity { get; set; }
        [DataMember]
        public VesselModuleAssociationType AssociationType { get; set; }
        [DataMember]
        public string SourceId { get; set; }
    }
}
