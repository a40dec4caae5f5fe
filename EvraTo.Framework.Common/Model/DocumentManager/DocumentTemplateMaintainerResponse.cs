/*
 * Holds one template file's fields as a data contract with no logic; each property is a
 * [DataMember] under its own name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocumentTemplateMaintainerResponse
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string DmcFileType { get; set; }
        [DataMember]
        public string DmcId { get; set; }
        [DataMember]
        public string DmfFileName { get; set; }
        [DataMember]
        public string DmfId { get; set; }
        [DataMember]
        public string EttId { get; set; }
        /// <summary>
        /// Plain bool, so an unset value reads as not deleted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// UpdatedOn and UpdatedOnUtc are separate nullable values; nothing here derives one from
        /// the other.
        /// </summary>
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public DateTime? UpdatedOnUtc { get; set; }
        [DataMember]
        public string VlkIdStatus { get; set; }
    }
}
