/*
 * Serializable request holding the search text used to look up crew document types.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OnboardCrewing
{
    [DataContract]
    public class OBCrewDocumentTypeRequest
    {
        [DataMember]
        public string SearchText { get; set; }
    }
}
