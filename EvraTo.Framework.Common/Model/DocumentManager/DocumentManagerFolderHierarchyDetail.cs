/*
 * Carries two counts as a data contract; both are plain int, so an unset count reads 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocumentManagerFolderHierarchyDetail
    {
        [DataMember]
        public int FileCount { get; set; }
        [DataMember]
        public int FolderCount { get; set; }
    }
}
