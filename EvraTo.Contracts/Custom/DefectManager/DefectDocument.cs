/*
 * Describes a document held under a DwoId: title, creation date, file path, several ids, a
 * transfer flag and a Guid key.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class DefectDocument
    {
        [DataMember]
        public string DalId { get; set; }
        [DataMember]
        public string DocumentTitle { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string DwdId { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string FilePath { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string ThbId { get; set; }
        /// <summary>
        /// Nullable, so null is distinct from false. IsDeleted, by contrast, is not nullable.
        /// </summary>
        [DataMember]
        public bool? TransferToOffice { get; set; }
        /// <summary>
        /// An unset Guid serializes as Guid.Empty.
        /// </summary>
        [DataMember]
        public Guid UniqueIdentifier { get; set; }
    }
}
