/*
 * Describes one answer type and how many additional detail attributes are mapped to it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.ORB_Maintainer
{
    [DataContract]
    public class EnvironmentAnswerTypeResponse
    {
        [DataMember]
        public string EalIdAnswerType { get; set; }
        [DataMember]
        public string AnswerTypeName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int MappedAdditionalDetailsCount { get; set; }
    }
}
