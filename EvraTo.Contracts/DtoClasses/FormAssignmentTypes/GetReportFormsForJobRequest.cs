/*
 * Carries the JobLayoutId, PgrId and VesId strings together as one request contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.FormAssignmentTypes
{
    [DataContract]
    public class GetReportFormsForJobRequest
    {
        [DataMember]
        public string JobLayoutId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
