/*
 * Folder request with a folder id, a HasViewAllFolderRights flag and a list of document types; the
 * list is null when omitted.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocManFolderGetRequest
    {
        [DataMember]
        public string FolderId { get; set; }
        [DataMember]
        public bool HasViewAllFolderRights { get; set; }
        [DataMember]
        public List<string> DocumentTypeList { get; set; }
    }
}
