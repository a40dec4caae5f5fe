using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.ViewModel;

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
        [DataMember]
        public CrewPoolType PoolType { get; set; }
    }
}
