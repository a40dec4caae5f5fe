/*
 * Filter for certificate previews. It selects by menu item, date range, window inclusion, active,
 * changed and deleted state, range type, ship-visit requirement, position, impact, mandatory
 * status and type. The booleans default to false when unset. RangeType, IsMandatory and
 * CertificateType are nullable, so each can be left null rather than forced to a value.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class CertificatePreviewFilter
    {
        [DataMember]
        public UserMenuItem MenuItem { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public bool IncludeWindow { get; set; }
        [DataMember]
        public bool IsCertificateActive { get; set; }
        [DataMember]
        public bool IsCertificatesChanged { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public CertificateRangeType? RangeType { get; set; }
        [DataMember]
        public bool RequireShipVisit { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string PosId { get; set; }
        /// <summary>
        /// CertificateImpactId is a non-nullable enum, so a caller that leaves it unset sends the
        /// enum's 0 value instead of no value.
        /// </summary>
        [DataMember]
        public CertificateImpact CertificateImpactId { get; set; }
        [DataMember]
        public bool? IsMandatory { get; set; }
        /// <summary>
        /// The property shares its name with its enum type, yet C# resolves the type name to the
        /// enum, not to the property.
        /// </summary>
        [DataMember]
        public CertificateType? CertificateType { get; set; }
    }
}
