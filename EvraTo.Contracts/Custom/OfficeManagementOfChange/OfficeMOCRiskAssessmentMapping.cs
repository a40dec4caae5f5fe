/*
 * Serializable mapping that holds only a ModId string, which is null until set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeManagementOfChange
{
    [DataContract]
    public class OfficeMOCRiskAssessmentMapping
    {
        [DataMember]
        public string ModId { get; set; }
    }
}
