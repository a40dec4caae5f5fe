using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class EntBudgetOrderDetail
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public decimal? InvoicedAmt { get; set; }
        [DataMember]
        public decimal? LocalCost { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
    }
}
