/*
 * Serializable lookup entry for a crew document type, holding only its description text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OnboardCrewing
{
    [DataContract]
    public class OBCrewDocumentTypeLookup
    {
        [DataMember]
        public string Description { get; set; }
    }
}
