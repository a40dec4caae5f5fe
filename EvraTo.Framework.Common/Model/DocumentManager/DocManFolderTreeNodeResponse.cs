/*
 * One folder tree node: its DmId, ParentId and FolderName, plus two nullable flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocManFolderTreeNodeResponse
    {
        [DataMember]
        public string DmId { get; set; }
        [DataMember]
        public string ParentId { get; set; }
        [DataMember]
        public string FolderName { get; set; }
        /// <summary>
        /// Both flags are bool?, so null means the value was not sent, which is different from
        /// false.
        /// </summary>
        [DataMember]
        public bool? IsInheritFromParent { get; set; }
        [DataMember]
        public bool? IsAutoDownload { get; set; }
    }
}
