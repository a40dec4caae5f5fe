/*
 * Describes one serial-numbered ODS gas container or part as serialisable data. It carries
 * identifiers, condition, location, mass, status and certificate and rental flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class ODSGasPartSerialNumberDetail
    {
        [DataMember]
        public string SsnId { get; set; }
        /// <summary>
        /// Display text that is kept apart from ConditionId. Both must be set, because neither is
        /// derived from the other here.
        /// </summary>
        [DataMember]
        public string Condition { get; set; }
        [DataMember]
        public string ConditionId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Display text for LocationId. LocationHierarchy is a third, separate string that is
        /// likewise not built from these.
        /// </summary>
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string LocationId { get; set; }
        /// <summary>
        /// Nullable, so null means the mass was not recorded, which is different from a mass of 0.
        /// </summary>
        [DataMember]
        public decimal? Mass { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string MlaIdStatus { get; set; }
        [DataMember]
        public string MlaIdUISource { get; set; }
        [DataMember]
        public string PilId { get; set; }
        /// <summary>
        /// Non-nullable int that reads 0 when unset, so 0 cannot tell "no attachments" from "not
        /// counted".
        /// </summary>
        [DataMember]
        public int AttachmentCount { get; set; }
        [DataMember]
        public bool IsCertificateReceived { get; set; }
        [DataMember]
        public bool IsRented { get; set; }
        [DataMember]
        public string ManufacturerName { get; set; }
        [DataMember]
        public string SnhId { get; set; }
        [DataMember]
        public string UniqueIdentifier { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// Defaults to false. It marks a row as new, as distinct from IsDeleted, which defaults to
        /// false too.
        /// </summary>
        [DataMember]
        public bool IsNewEntity { get; set; }
        [DataMember]
        public string LfdId { get; set; }
        [DataMember]
        public string LfiId { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string LocationHierarchy { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string LongDescription { get; set; }
    }
}
