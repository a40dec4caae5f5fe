/*
 * Describes one oil grade for the serializer: grade type identifier and name, category and
 * specification strings, and a high-sulphur flag that reads false whenever the sender leaves it
 * unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA
{
    [DataContract]
    public class RENTEVIAOilCategory
    {
        [DataMember]
        public string OilGradeTypeId { get; set; }
        [DataMember]
        public string OilGradeType { get; set; }
        [DataMember]
        public bool IsHighSulphur { get; set; }
        [DataMember]
        public string OilCategory { get; set; }
        [DataMember]
        public string OilGradeSpecification { get; set; }
    }
}
