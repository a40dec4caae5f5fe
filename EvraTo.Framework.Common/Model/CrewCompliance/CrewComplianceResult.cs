/*
 * Wraps a list of ComplianceDetailForCrew entries as one serializable result.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class CrewComplianceResult
    {
        [DataMember]
        public List<ComplianceDetailForCrew> Result { get; set; }
    }
}
