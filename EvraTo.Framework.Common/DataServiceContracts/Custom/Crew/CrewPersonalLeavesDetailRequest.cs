/*
 * Request contract that pairs one CrewId with a list of leave type strings; the list stays null
 * unless the caller assigns it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Crew
{
    [DataContract]
    public class CrewPersonalLeavesDetailRequest
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public List<string> LeaveTypeList { get; set; }
    }
}
