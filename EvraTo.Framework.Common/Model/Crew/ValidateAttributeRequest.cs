/*
 * Request carrying an attribute id and its description, both as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class ValidateAttributeRequest
    {
        [DataMember]
        public string AttributeId { get; set; }
        [DataMember]
        public string AttributeDescription { get; set; }
    }
}
