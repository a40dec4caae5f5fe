/*
 * Filter for fetching inspection findings of one vessel. The two bool flags are plain bools, so a
 * caller that leaves them unset sends false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class DaughterCraftInspectionFindingDetailsRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool ShowFindingDue { get; set; }
        [DataMember]
        public bool ShowOutstandingFinding { get; set; }
    }
}
