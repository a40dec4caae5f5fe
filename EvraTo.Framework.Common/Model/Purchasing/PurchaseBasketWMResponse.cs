using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class PurchaseBasketWMResponse
    {
        [DataMember]
        public int? CurrentStock { get; set; }
        [DataMember]
        public int? OprMin { get; set; }
        [DataMember]
        public int? PendingOrderQty { get; set; }
        [DataMember]
        public DateTime? RequestedDate { get; set; }
        [DataMember]
        public int? RequestedOrderQty { get; set; }
        [DataMember]
        public int? TechMin { get; set; }
        [DataMember]
        public int? TotalAllocatedQty { get; set; }
        [DataMember]
        public bool? VivCritical { get; set; }
    }
}
