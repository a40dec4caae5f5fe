/*
 * Data contract for one vessel certificate as shown in a preview. It holds identifiers and parent
 * id, name, number, type and impact, validity dates and windows before and after expiry, section
 * numbers and status flags. It also holds issuing details, notes, and the port, port activity and
 * position data tied to the certificate. Most members can be null, so absent data stays null. The
 * exceptions, MappedOrderCount, RequisitionCount, IsMandatoryCertificate, IsDefault and
 * HasPortAlert, read 0 or false. The range type appears three ways: the RangeType enum, the
 * CertificateRangeType string and RangeTypeDescription.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class CertificatePreview
    {
        [DataMember]
        public int? WindowAfterExpiry { get; set; }
        [DataMember]
        public DateTime? DateTo { get; set; }
        [DataMember]
        public int? WindowBeforeExpiry { get; set; }
        [DataMember]
        public string VesselCertificateId { get; set; }
        [DataMember]
        public DateTime? DateFrom { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string CertificateId { get; set; }
        /// <summary>
        /// CertificateImpact and CertificateType are strings here, while CertificatePreviewFilter
        /// filters with enums of those names.
        /// </summary>
        [DataMember]
        public string CertificateImpact { get; set; }
        [DataMember]
        public string CertificateNumber { get; set; }
        [DataMember]
        public string CertificateType { get; set; }
        /// <summary>
        /// EndOfWindowDate is stored, not computed here from DateTo and WindowAfterExpiry.
        /// </summary>
        [DataMember]
        public DateTime? EndOfWindowDate { get; set; }
        [DataMember]
        public int? Validity { get; set; }
        [DataMember]
        public string VesselCertificateLogId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VmaId { get; set; }
        /// <summary>
        /// The string property named CertificateRangeType does not hide the enum type here, because
        /// C# resolves a type name among types and namespaces only. RangeType therefore remains a
        /// nullable enum.
        /// </summary>
        [DataMember]
        public CertificateRangeType? RangeType { get; set; }
        [DataMember]
        public DateTime? UpdatedDate { get; set; }
        [DataMember]
        public DateTime? UpdatedDateUTC { get; set; }
        [DataMember]
        public int? CertificateSection1 { get; set; }
        [DataMember]
        public int? CertificateSection2 { get; set; }
        [DataMember]
        public int? CertificateSection3 { get; set; }
        /// <summary>
        /// IsDocumentAvailable and DocumentCount are set independently, and nothing here keeps the
        /// flag consistent with the count.
        /// </summary>
        [DataMember]
        public bool? IsDocumentAvailable { get; set; }
        [DataMember]
        public int? DocumentCount { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public bool? IsCertificateModified { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public int? CertExtendedNo { get; set; }
        [DataMember]
        public bool? RequireShipVisit { get; set; }
        [DataMember]
        public DateTime? PosStartDate { get; set; }
        [DataMember]
        public DateTime? PosEndDate { get; set; }
        [DataMember]
        public string Annotation { get; set; }
        [DataMember]
        public string Vessel { get; set; }
        [DataMember]
        public string IssuedBy { get; set; }
        [DataMember]
        public string RangeTypeDescription { get; set; }
        [DataMember]
        public string ParentVesselCertificateId { get; set; }
        [DataMember]
        public string IssuedIn { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string CrtPortActivityStatus { get; set; }
        [DataMember]
        public string PpaId { get; set; }
        [DataMember]
        public string CrtPortActivityStatusId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string CountryCode { get; set; }
        [DataMember]
        public string CertificateRangeType { get; set; }
        [DataMember]
        public int MappedOrderCount { get; set; }
        [DataMember]
        public bool IsMandatoryCertificate { get; set; }
        [DataMember]
        public bool IsDefault { get; set; }
        [DataMember]
        public int RequisitionCount { get; set; }
        [DataMember]
        public bool HasPortAlert { get; set; }
    }
}
