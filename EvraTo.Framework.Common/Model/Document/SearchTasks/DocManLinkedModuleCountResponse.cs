/*
 * Carries LinksCount as a nullable int, so a count that is not sent stays null instead of becoming
 * zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Document.SearchTasks
{
    [DataContract]
    public class DocManLinkedModuleCountResponse
    {
        [DataMember]
        public int? LinksCount { get; set; }
    }
}
