/*
 * Identifies one crew member by the CrewId and CrewIdTp pair, as the element type of
 * SaveImportDrillRequest.CrewList.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkAndRestHours
{
    [DataContract]
    public class ImportDrillCrewRequest
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewIdTp { get; set; }
    }
}
