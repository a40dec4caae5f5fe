/*
 * Selects findings for one InspectionId and VesselId, with RatingId as a third string filter; each
 * of the three stays null until set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Inspections
{
    [DataContract]
    public class FindingListForInspectionRequest
    {
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string RatingId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
