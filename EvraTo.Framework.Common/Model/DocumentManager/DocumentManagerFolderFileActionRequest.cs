/*
 * Carries two id lists, FolderId and FileId, as a data contract; each is a List<string> and stays
 * null unless the sender sets it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocumentManagerFolderFileActionRequest
    {
        [DataMember]
        public List<string> FolderId { get; set; }
        [DataMember]
        public List<string> FileId { get; set; }
    }
}
