/*
 * Pairs a country with a travel cost and its id as a data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewTravelCostDetail
    {
        [DataMember]
        public string CountryDescription { get; set; }
        [DataMember]
        public string CountryFrom { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        /// <summary>
        /// A double with no currency field in this type; an unset value is 0.
        /// </summary>
        [DataMember]
        public double TravelCost { get; set; }
        [DataMember]
        public string TravelCostId { get; set; }
    }
}
