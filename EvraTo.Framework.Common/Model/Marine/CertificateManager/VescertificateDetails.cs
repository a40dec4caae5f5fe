/*
 * Describes one vessel certificate as a data contract. It holds the certificate's number, code,
 * type, notes and annotation, issue and expiry dates with validity and extension count, and who
 * issued it and where. It also carries section values, windows before and after expiry, active and
 * deleted flags, and keys for vessel, master, parent, company and port. Nested in it are the
 * related master, vessel, port and issuing company objects, and a further VescertificateDetails.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Framework.Common.Model.Marine.CertificateManager
{
    [DataContract]
    public class VescertificateDetails
    {
        [DataMember]
        public string ScrCertificate { get; set; }
        [DataMember]
        public string ScrCertificateAnnotation { get; set; }
        [DataMember]
        public int? ScrCertExtendedNo { get; set; }
        [DataMember]
        public string ScrCode { get; set; }
        /// <summary>
        /// Dates are nullable, so a certificate without an issue or expiry date serializes as null
        /// rather than as a default date.
        /// </summary>
        [DataMember]
        public DateTime? ScrExpiryDate { get; set; }
        [DataMember]
        public string ScrId { get; set; }
        [DataMember]
        public DateTime? ScrIssueDate { get; set; }
        [DataMember]
        public int? ScrValidity { get; set; }
        [DataMember]
        public string ScrCertNo { get; set; }
        [DataMember]
        public string CrtId { get; set; }
        [DataMember]
        public string ScrType { get; set; }
        [DataMember]
        public string ScrNotes { get; set; }
        [DataMember]
        public string ScrIssuedBy { get; set; }
        [DataMember]
        public string ScrIssuedWhere { get; set; }
        [DataMember]
        public string ScrIssuedWhereId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string ScrIssuedById { get; set; }
        [DataMember]
        public string ScrParentId { get; set; }
        /// <summary>
        /// Refers to its own type, so certificates can nest inside one another. It is null unless
        /// set.
        /// </summary>
        [DataMember]
        public VescertificateDetails Vescertificate { get; set; }
        [DataMember]
        public VescertmasterDetails Vescertmaster { get; set; }
        [DataMember]
        public CertVesselDetail Vessel { get; set; }
        [DataMember]
        public PortDetails Port { get; set; }
        [DataMember]
        public CompanyDetails CompanyIssuor { get; set; }
        [DataMember]
        public int? ScrSection1 { get; set; }
        [DataMember]
        public int? ScrSection2 { get; set; }
        [DataMember]
        public int? ScrSection3 { get; set; }
        /// <summary>
        /// ScrWindowBeforeExpiry and ScrWindowAfterExpiry pair with CrtWindowBeforeExpiry and
        /// CrtWindowAfterExpiry on VescertmasterDetails, as ScrSection1 to 3 pair with CrtSection1
        /// to 3.
        /// </summary>
        [DataMember]
        public int? ScrWindowBeforeExpiry { get; set; }
        [DataMember]
        public int? ScrWindowAfterExpiry { get; set; }
        [DataMember]
        public bool? ScrDeleted { get; set; }
        [DataMember]
        public bool? ScrIsActive { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string PortIdentifier { get; set; }
    }
}
