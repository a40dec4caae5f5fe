using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class WHOrderLineResponse
    {
        [DataMember]
        public int? DocumentCount { get; set; }
        [DataMember]
        public DateTime? RodDateReceived { get; set; }
        [DataMember]
        public byte? RodIncorrectItem { get; set; }
        [DataMember]
        public int? RodLineNumber { get; set; }
        [DataMember]
        public byte? RodPoorQuality { get; set; }
        [DataMember]
        public int? RodQuantityDamaged { get; set; }
        [DataMember]
        public int? RodQuantityOrdered { get; set; }
        [DataMember]
        public int? RodQuantityRecieved { get; set; }
        [DataMember]
        public PurchaseOrderStatus? RodStatus { get; set; }
    }
}
