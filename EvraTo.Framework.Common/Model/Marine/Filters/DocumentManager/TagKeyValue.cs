/*
 * Serializable key/value pair whose serialized names are Key and lowercase value, as declared.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Filters.DocumentManager
{
    [DataContract]
    public class TagKeyValue
    {
        [DataMember]
        public string Key { get; set; }
        [DataMember]
        public string value { get; set; }
    }
}
