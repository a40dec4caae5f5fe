/*
 * Serializable request holding one folder identifier string, which stays null when the sender
 * omits it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Document.SearchTasks
{
    [DataContract]
    public class DocManLinkedModuleCountRequest
    {
        [DataMember]
        public string FolderId { get; set; }
    }
}
