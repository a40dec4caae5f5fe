/*
 * Carries search text and a system area id for looking up component attributes.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Common
{
    [DataContract]
    public class ComponentAttributeRequest
    {
        [DataMember]
        public string SearchText { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
    }
}
