/*
 * Describes one document search hit by its cloud document identifier and a description, both held
 * as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class DocumentSearchResponse
    {
        [DataMember]
        public string CloudDocumentIdentifier { get; set; }
        [DataMember]
        public string DocumentDescription { get; set; }
    }
}
