using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class EntityCloseOrderDetail
    {
        [DataMember]
        public string CloseOrderNotes { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string PsoId { get; set; }
        [DataMember]
        public string VoucherNo { get; set; }
    }
}
