/*
 * Holds the same pay period and crew lists as PayrollProcessRequest plus NonApprovedCrewList, with
 * IsForDirectEmployment in place of IsOffSigners; the types are separate, so changing one does not
 * change the other.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollProcessRequest_MV
    {
        [DataMember]
        public List<string> PayperiodList { get; set; }
        [DataMember]
        public List<string> CrewList { get; set; }
        [DataMember]
        public List<string> NonApprovedCrewList { get; set; }
        [DataMember]
        public bool IsForDirectEmployment { get; set; }
        [DataMember]
        public bool MarkInitialBalancesImported { get; set; }
    }
}
