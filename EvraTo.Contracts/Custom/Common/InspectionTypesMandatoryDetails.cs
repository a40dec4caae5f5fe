/*
 * Four flags: whether the next visit due is enabled, mandatory and visible, plus
 * IsReordPurposeLableVisible. Each defaults to false when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class InspectionTypesMandatoryDetails
    {
        [DataMember]
        public bool IsNextVisitDueEnabled { get; set; }
        [DataMember]
        public bool IsNextVisitDueMandatory { get; set; }
        [DataMember]
        public bool IsNextVisitDueVisible { get; set; }
        [DataMember]
        public bool IsReordPurposeLableVisible { get; set; }
    }
}
