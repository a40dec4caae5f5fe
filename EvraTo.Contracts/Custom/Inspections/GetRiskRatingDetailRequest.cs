/*
 * Request carrying a list of RiskRatingType enum values, each written by its member name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class GetRiskRatingDetailRequest
    {
        [DataMember]
        public List<RiskRatingType> RatingType { get; set; }
    }
}
