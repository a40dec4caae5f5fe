/*
 * Request data contract for one crew member's payroll details across services, by CrewId and
 * PayId, with a direct-employment-client flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class SearchCrewMultiServicePayrollDetailRequest
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public bool IsDirectEmploymentClient { get; set; }
    }
}
