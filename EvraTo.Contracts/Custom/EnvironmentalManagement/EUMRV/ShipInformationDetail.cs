/*
 * Describes one ship for the EU MRV contracts by nesting a ShipCompanyInformation and a
 * ShipContactPersonDetail alongside flat identity, registry, class and size fields, all sent as
 * data members.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    [DataContract]
    public class ShipInformationDetail
    {
        [DataMember]
        public ShipCompanyInformation CompanyInformation { get; set; }
        [DataMember]
        public ShipContactPersonDetail ContactPersonDetail { get; set; }
        /// <summary>
        /// Nullable, so null (not given) stays distinct from false.
        /// </summary>
        [DataMember]
        public bool? IceClass { get; set; }
        [DataMember]
        public string ImoNumber { get; set; }
        [DataMember]
        public string PortOfRegistry { get; set; }
        [DataMember]
        public string ShipName { get; set; }
        [DataMember]
        public int? TechEfficiency { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string HomePort { get; set; }
        [DataMember]
        public string ShipType { get; set; }
        /// <summary>
        /// GrossTon and Deadweight are not nullable, so a message that omits them deserializes as 0
        /// rather than as missing.
        /// </summary>
        [DataMember]
        public int GrossTon { get; set; }
        [DataMember]
        public decimal Deadweight { get; set; }
        [DataMember]
        public string Flag { get; set; }
        [DataMember]
        public string ClassificationSociety { get; set; }
        [DataMember]
        public string OwnerInfo { get; set; }
    }
}
