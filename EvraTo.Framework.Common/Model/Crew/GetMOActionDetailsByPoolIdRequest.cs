/*
 * Asks for action details by CplId, naming the cell action through the shared
 * MobilisationOverviewCrewActions enum, plus a FetchResults flag that defaults to false.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class GetMOActionDetailsByPoolIdRequest
    {
        [DataMember]
        public MobilisationOverviewCrewActions CellAction { get; set; }
        [DataMember]
        public string CplId { get; set; }
        [DataMember]
        public bool FetchResults { get; set; }
    }
}
