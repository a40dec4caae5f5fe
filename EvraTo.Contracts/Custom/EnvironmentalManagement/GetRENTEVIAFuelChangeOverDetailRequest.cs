/*
 * Requests fuel change-over detail for one RENTEVIA detail; StageIds is a list that stays null
 * until assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class GetRENTEVIAFuelChangeOverDetailRequest
    {
        [DataMember]
        public string RenteviaDetailId { get; set; }
        [DataMember]
        public List<string> StageIds { get; set; }
    }
}
