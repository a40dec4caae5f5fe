/*
 * Describes an airport by id, name and country, with its immigration requirement, remarks and best
 * route.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class AirportDetails
    {
        [DataMember]
        public string AirportId { get; set; }
        /// <summary>
        /// A plain flag set separately from AirportId; it defaults to false when absent from the
        /// payload.
        /// </summary>
        [DataMember]
        public bool IsMappedAirportId { get; set; }
        [DataMember]
        public string AirportName { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string ImmigrationRequirement { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string BestRoute { get; set; }
    }
}
