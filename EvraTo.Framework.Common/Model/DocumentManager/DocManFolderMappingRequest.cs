/*
 * Request carrying a folder id and a GetParentMappings flag that reads false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocManFolderMappingRequest
    {
        [DataMember]
        public string FolderId { get; set; }
        [DataMember]
        public bool GetParentMappings { get; set; }
    }
}
