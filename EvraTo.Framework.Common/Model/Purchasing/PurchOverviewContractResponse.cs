using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class PurchOverviewContractResponse
    {
        [DataMember]
        public int? ContractValue { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public bool? IsAuthorised { get; set; }
        [DataMember]
        public bool? RollingPORequired { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
    }
}
