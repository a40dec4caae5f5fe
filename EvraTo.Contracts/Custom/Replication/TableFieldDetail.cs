/*
 * Replication settings for one table: an active flag, key and vessel-identifier columns, and
 * several text settings each paired with a nullable id.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class TableFieldDetail
    {
        [DataMember]
        public string TableName { get; set; }
        [DataMember]
        public int TableId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        /// <summary>
        /// Column lists travel as strings here and again as integer lists in the two
        /// List&lt;int&gt; members below; nothing in this contract keeps the two forms in step.
        /// </summary>
        [DataMember]
        public string PrimaryKeyColumns { get; set; }
        [DataMember]
        public string VesselIdentifierColumns { get; set; }
        [DataMember]
        public string UniqueIdentifier { get; set; }
        /// <summary>
        /// Each text setting from here down to TableSyncType has a nullable id twin; null means
        /// none chosen.
        /// </summary>
        [DataMember]
        public int? UniqueIdentifierId { get; set; }
        [DataMember]
        public string MediaFilePath { get; set; }
        [DataMember]
        public int? MediaFilePathId { get; set; }
        [DataMember]
        public string BlobFile { get; set; }
        [DataMember]
        public int? BlobFileId { get; set; }
        [DataMember]
        public string MediaSyncFlag { get; set; }
        [DataMember]
        public int? MediaSyncFlagId { get; set; }
        [DataMember]
        public string TableSyncType { get; set; }
        [DataMember]
        public int? TableSyncTypeId { get; set; }
        /// <summary>
        /// A query carried as plain text; nothing here builds or checks it.
        /// </summary>
        [DataMember]
        public string UpdateQuery { get; set; }
        /// <summary>
        /// Both lists may be null when not sent, so check before iterating.
        /// </summary>
        [DataMember]
        public List<int> VesselIdentifierColumnsIdentifier { get; set; }
        [DataMember]
        public List<int> PrimaryKeyColumnsIdentifier { get; set; }
    }
}
