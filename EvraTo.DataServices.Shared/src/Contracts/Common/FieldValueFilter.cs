/*
 * Serializable filter that pairs group information with a field value held as a string.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class FieldValueFilter
    {
        [DataMember]
        public GroupInfo GroupInfo { get; set; }
        [DataMember]
        public string FieldValue { get; set; }
    }
}
