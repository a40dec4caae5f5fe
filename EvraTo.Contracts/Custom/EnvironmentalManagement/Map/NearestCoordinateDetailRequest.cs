/*
 * Asks for the coordinates nearest to a point; CoordinatetoBeFetchedCount is a plain int and
 * IsFetchForCoastline is a plain bool, defaulting to 0 and false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.Map
{
    [DataContract]
    public class NearestCoordinateDetailRequest
    {
        [DataMember]
        public double Latitude { get; set; }
        [DataMember]
        public double Longitude { get; set; }
        [DataMember]
        public int CoordinatetoBeFetchedCount { get; set; }
        [DataMember]
        public bool IsFetchForCoastline { get; set; }
    }
}
