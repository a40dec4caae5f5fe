/*
 * Pairs a URL with its display text. UTAdditionalData carries it under the property name Link.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.UserTask.DataTypes
{
    [DataContract]
    public class SystemLink
    {
        [DataMember]
        public string Url { get; set; }
        [DataMember]
        public string Text { get; set; }
    }
}
