/*
 * Asks for cell maintainer types for the requested crew pool types, with an inactive pool id and a
 * global cell access flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CellMaintainerTypesRequest
    {
        [DataMember]
        public string InActiveCrewPoolId { get; set; }
        [DataMember]
        public bool IsUserHasGlobalCellAccess { get; set; }
        [DataMember]
        public List<CrewPoolType> RequestedPoolTypes { get; set; }
    }
}
