/*
 * Selects crew contracts by cell id, crew pool id and pool type, and can limit them to unassigned
 * ones.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Common.Model.Common
{
    [DataContract]
    public class CrewAssignedContractRequest
    {
        [DataMember]
        public string CMPCellId { get; set; }
        [DataMember]
        public string CrewPoolId { get; set; }
        [DataMember]
        public bool HasOnlyUnAssignedContracts { get; set; }
        /// <summary>
        /// A non-nullable enum, so an unset value takes the enum's default member.
        /// </summary>
        [DataMember]
        public CrewPoolType PoolType { get; set; }
    }
}
