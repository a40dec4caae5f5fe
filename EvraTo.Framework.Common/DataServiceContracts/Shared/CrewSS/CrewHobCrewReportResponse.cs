/*
 * Returns validated crew details grouped in a dictionary; each string key maps to one list and
 * cannot repeat.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.CrewHOB;

namespace EvraTo.DataServices.Shared.Contracts.CrewSS
{
    [DataContract]
    public class CrewHobCrewReportResponse
    {
        [DataMember]
        public Dictionary<string, List<HobReportCrewDetailsResponse>> ValidatedVesselCrew { get; set; }
    }
}
