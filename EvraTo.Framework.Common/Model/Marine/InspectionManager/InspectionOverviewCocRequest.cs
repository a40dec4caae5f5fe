/*
 * Overview request for one vessel with an InDays value and IsDue and IsOverdue flags. InDays
 * defaults to 0 and both flags default to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.InspectionManager
{
    [DataContract]
    public class InspectionOverviewCocRequest
    {
        [DataMember]
        public int InDays { get; set; }
        [DataMember]
        public bool IsDue { get; set; }
        [DataMember]
        public bool IsOverdue { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
