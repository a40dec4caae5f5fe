/*
 * Describes one crew document for a vessel: its type, issuing country, number, and issue and
 * expiry dates, with primary, deleted and sync flags, and a Guid key.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class UnsyncCrewDocumentDetail
    {
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CrwIdTp { get; set; }
        [DataMember]
        public string OblIdDocumentType { get; set; }
        [DataMember]
        public string DocumentType { get; set; }
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string DocumentNumber { get; set; }
        [DataMember]
        public bool IsPrimaryDocument { get; set; }
        /// <summary>
        /// Nullable dates let a document without an issue or expiry date serialize as null.
        /// </summary>
        [DataMember]
        public DateTime? IssuedDate { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Guid is a value type, so an unset value serializes as Guid.Empty rather than null.
        /// </summary>
        [DataMember]
        public Guid UniqueIdentifier { get; set; }
        [DataMember]
        public bool IsSycnCrewDocument { get; set; }
    }
}
