/*
 * Serializable request identifying a vessel, a PwhId and an LfdId, plus a list of LfiIds that is
 * null unless assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.LandingForm
{
    [DataContract]
    public class FluidAnalysisLandedItemsDetailRequest
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string PwhId { get; set; }
        [DataMember]
        public string LfdId { get; set; }
        [DataMember]
        public List<string> LfiIds { get; set; }
    }
}
