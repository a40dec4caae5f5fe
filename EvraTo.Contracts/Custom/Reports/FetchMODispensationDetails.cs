/*
 * Request for MO dispensation details of a crew pool, naming the detail type and whether the data
 * is for the mobilisation dashboard.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Contracts.Custom.Reports
{
    [DataContract]
    public class FetchMODispensationDetails
    {
        [DataMember]
        public string CrewPoolId { get; set; }
        [DataMember]
        public CrewMODispensationsDetailType DetailType { get; set; }
        [DataMember]
        public bool IsForMobilisationDashboard { get; set; }
    }
}
