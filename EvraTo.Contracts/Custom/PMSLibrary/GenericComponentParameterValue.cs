/*
 * Pairs a parameter reference with its value. Both are strings, so any typed value arrives as
 * text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PMSLibrary
{
    [DataContract]
    public class GenericComponentParameterValue
    {
        [DataMember]
        public string PpsId { get; set; }
        [DataMember]
        public string ParameterValue { get; set; }
    }
}
