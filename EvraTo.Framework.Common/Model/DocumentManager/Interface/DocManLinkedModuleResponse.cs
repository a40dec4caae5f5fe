/*
 * Holds a module id, its name and a nullable links count as a data contract; a null count is
 * distinct from zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager.Interface
{
    [DataContract]
    public class DocManLinkedModuleResponse
    {
        [DataMember]
        public int? LinksCount { get; set; }
        [DataMember]
        public string SsmName { get; set; }
        [DataMember]
        public string SsmId { get; set; }
    }
}
