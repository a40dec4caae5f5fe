/*
 * Data contract for a version history row, with the same four members as EPermitVersionDetail plus
 * CreatedBy and a nullable CreatedOn.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.EPermitMaintainer
{
    [DataContract]
    public class EPermitVersionHistoryDetail
    {
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// Nullable, so a row without a date stays nil.
        /// </summary>
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string EpmId { get; set; }
        [DataMember]
        public string EpmName { get; set; }
        [DataMember]
        public string ParentEpmId { get; set; }
        [DataMember]
        public string Version { get; set; }
    }
}
