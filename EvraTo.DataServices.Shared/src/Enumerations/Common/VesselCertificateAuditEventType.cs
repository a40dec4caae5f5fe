/*
 * Lists certificate audit event types with display Names and KeyValues. The integers run from 0 to
 * 12 in declaration order, and each KeyValue number is one higher, so CertificateDeleted is 2 with
 * GLAS00000003.
 */
#pragma warning disable S1192 // String literals should not be duplicated

using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum VesselCertificateAuditEventType
    {
        [EnumValueData(Name = "Miscellaneous", KeyValue = "GLAS00000001")] Misc,
        [EnumValueData(Name = "Certificate Added", KeyValue = "GLAS00000002")] CertificateAdded,
        [EnumValueData(Name = "Certificate Deleted", KeyValue = "GLAS00000003")] CertificateDeleted,
        [EnumValueData(Name = "Certificate Updated", KeyValue = "GLAS00000004")] CertificateUpdated,
        /// <summary>
        /// The display Name reads Certificate Renewed while the member is CertificateIssued, so
        /// text taken from the attribute and text built from the member name differ for this value.
        /// </summary>
        [EnumValueData(Name = "Certificate Renewed", KeyValue = "GLAS00000005")] CertificateIssued,
        [EnumValueData(Name = "Certificate Restored", KeyValue = "GLAS00000006")] CertificateRestored,
        [EnumValueData(Name = "Certificate Activated", KeyValue = "GLAS00000007")] CertificateActivated,
        [EnumValueData(Name = "Certificate Deactivated", KeyValue = "GLAS00000008")] CertificateDeactivated,
        [EnumValueData(Name = "Document Added", KeyValue = "GLAS00000009")] DocumentAdded,
        [EnumValueData(Name = "Document Deleted", KeyValue = "GLAS00000010")] DocumentDeleted,
        [EnumValueData(Name = "Certificate Attributes Updated", KeyValue = "GLAS00000011")] CertificateAttributesUpdated,
        [EnumValueData(Name = "Service Requisition Mapped", KeyValue = "GLAS00000012")] ServiceRequisitionMapped,
        [EnumValueData(Name = "Service Requisition Unmapped", KeyValue = "GLAS00000013")] ServiceRequisitionUnmapped
    }
}
