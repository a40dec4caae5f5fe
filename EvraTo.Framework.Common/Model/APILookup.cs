/*
 * A serializable data contract that holds one description text as its only data member.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class APILookup
    {
        [DataMember]
        public string Description { get; set; }
    }
}
