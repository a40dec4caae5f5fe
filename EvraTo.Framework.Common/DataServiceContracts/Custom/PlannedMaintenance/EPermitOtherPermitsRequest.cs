/*
 * Request keyed by a parent EPM id and a VesselId, both strings that stay null if omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class EPermitOtherPermitsRequest
    {
        [DataMember]
        public string ParentEpmId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
