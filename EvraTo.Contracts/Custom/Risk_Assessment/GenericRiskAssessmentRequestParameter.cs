/*
 * Request that filters generic risk assessments by system area ids, active status, work activity
 * name and vessel.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class GenericRiskAssessmentRequestParameter
    {
        [DataMember]
        public List<string> SystemAreaIds { get; set; }
        /// <summary>
        /// ActiveStatus is a plain bool, so it cannot express "either" and defaults to false.
        /// </summary>
        [DataMember]
        public bool ActiveStatus { get; set; }
        [DataMember]
        public string WorkActivityName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
