/*
 * Paged request for the lube oil grade details of the vessel given by VesId; both page ints read 0
 * if omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class LubeOilGradeDetailsRequest
    {
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
