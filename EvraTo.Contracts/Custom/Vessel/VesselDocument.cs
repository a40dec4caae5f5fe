/*
 * Describes a document record as a data contract: file path, title, comment, creation time, a Guid
 * identifier, several string ids and a deleted flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class VesselDocument
    {
        [DataMember]
        public string FilePath { get; set; }
        /// <summary>
        /// IsDeleted is a plain bool, so a sender that omits it yields false rather than an unknown
        /// state.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public Guid UniqueIdentifier { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VlkId { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string VdcId { get; set; }
        /// <summary>
        /// CreatedOn is nullable, so a record can be sent without any creation time.
        /// </summary>
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string ThbId { get; set; }
    }
}
