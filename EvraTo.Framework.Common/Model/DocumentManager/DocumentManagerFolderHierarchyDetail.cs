using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocumentManagerFolderHierarchyDetail
    {
        [DataMember]
        public string FileCount { get; set; }
        [DataMember]
        public string FolderCount { get; set; }
    }
}
