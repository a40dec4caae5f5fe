/*
 * Request describing one file: company, entity, vessel and crew identifiers, names, size,
 * description and a list of labels. GetClone gives callers a copy whose scalar fields they can
 * change without touching the original.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class CloudFileRequestNew
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string EtxId { get; set; }
        [DataMember]
        public string FriendlyFileName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string Reference2 { get; set; }
        [DataMember]
        public string EtxTableName { get; set; }
        [DataMember]
        public string MatchedId { get; set; }
        [DataMember]
        public int DocumentFileSize { get; set; }
        [DataMember]
        public string FileDescription { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public List<EvraTo.Framework.Common.DataServiceContracts.Custom.Common.FileUploadLabelRequest> Labels { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. Strings are immutable, so reassigning them on the
        /// clone leaves the original alone. The Labels list is the same instance in both objects,
        /// so adding or removing labels on one changes the other.
        /// </summary>
        public CloudFileRequestNew GetClone()
        {
            return (CloudFileRequestNew)MemberwiseClone();
        }
    }
}
