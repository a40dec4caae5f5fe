/*
 * Serializable wrapper holding a list of TagKeyValue pairs under the lowercase name tags.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Filters.DocumentManager
{
    [DataContract]
    public class VettingKeyValue
    {
        [DataMember]
        public List<TagKeyValue> tags { get; set; }
    }
}
