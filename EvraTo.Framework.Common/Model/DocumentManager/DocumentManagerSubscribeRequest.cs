/*
 * Carries a vessel id, a list of folder ids and a flag as a data contract; IterateSubFolders reads
 * false when unset, and FolderIds stays null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class DocumentManagerSubscribeRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public List<string> FolderIds { get; set; }
        [DataMember]
        public bool IterateSubFolders { get; set; }
    }
}
