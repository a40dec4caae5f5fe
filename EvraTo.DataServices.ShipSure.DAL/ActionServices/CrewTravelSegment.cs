/*
 * One travel segment: an integer type code and free-text details.
 */
namespace EvraTo.DataServices.ShipSure.DAL.ActionServices
{
    public class CrewTravelSegment
    {
        public int TravelSegmentType { get; set; }
        public string TravelSegmentDetails { get; set; }
    }
}
