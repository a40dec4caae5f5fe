/*
 * Links one tag string to a cloud file by DmfId and DmtId, with audit fields. The nested
 * DocManCloudFile has no data members, so the file is referenced only through the id strings.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses.DocManCloudFileTagTypes;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class DocManCloudFileTag
    {
        [DataMember]
        public string DmfId { get; set; }
        [DataMember]
        public string DmtId { get; set; }
        [DataMember]
        public DocManCloudFile DocManCloudFile { get; set; }
        [DataMember]
        public string Tag { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public bool Isdeleted { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
    }
}
