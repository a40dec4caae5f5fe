/*
 * Reply reporting whether a crew document save succeeded, along with the document's id string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class SaveCrewDocumentResponse
    {
        [DataMember]
        public bool IsSuccessful { get; set; }
        [DataMember]
        public string CrewDocumentId { get; set; }
    }
}
