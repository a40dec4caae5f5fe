/*
 * Response contract with two text fields. DataContractSerializer writes JobDescription before
 * JobGuidelineText because members go out alphabetically.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeVessel
{
    [DataContract]
    public class OfficeJobDescriptionResponse
    {
        [DataMember]
        public string JobDescription { get; set; }
        [DataMember]
        public string JobGuidelineText { get; set; }
    }
}
