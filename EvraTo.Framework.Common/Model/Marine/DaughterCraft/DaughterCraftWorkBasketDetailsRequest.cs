/*
 * Filter for one vessel's work basket. Each of the three Show flags is a plain bool that is false
 * unless the caller sets it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class DaughterCraftWorkBasketDetailsRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool ShowCurrentMonthOverdue { get; set; }
        [DataMember]
        public bool ShowDue { get; set; }
        [DataMember]
        public bool ShowPreviousMonthsOverdue { get; set; }
    }
}
