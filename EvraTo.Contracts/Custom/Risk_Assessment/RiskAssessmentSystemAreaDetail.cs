/*
 * Holds only a VesselType value from the imported Vessel enumerations namespace.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class RiskAssessmentSystemAreaDetail
    {
        [DataMember]
        public VesselType VesselType { get; set; }
    }
}
