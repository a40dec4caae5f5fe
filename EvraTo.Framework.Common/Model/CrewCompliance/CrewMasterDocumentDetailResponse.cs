/*
 * Returns one master document's id and description as a serializable response.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class CrewMasterDocumentDetailResponse
    {
        [DataMember]
        public string DocId { get; set; }
        [DataMember]
        public string DocDescription { get; set; }
    }
}
