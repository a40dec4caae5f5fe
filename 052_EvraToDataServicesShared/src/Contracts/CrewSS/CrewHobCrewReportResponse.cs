using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.CrewSS
{
    [DataContract]
    public class CrewHobCrewReportResponse
    {
        [DataMember]
        public List<object> ValidatedVesselCrew { get; set; }
    }
}
