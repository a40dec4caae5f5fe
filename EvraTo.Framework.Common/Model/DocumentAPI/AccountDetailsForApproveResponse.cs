using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class AccountDetailsForApproveResponse
    {
        [DataMember]
        public decimal? ProjectedAccrual { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public int? AllocatedBudget { get; set; }
        [DataMember]
        public decimal? NonPoAccrual { get; set; }
        [DataMember]
        public string ActualSpend { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool ExcludeFromOpexNonPO { get; set; }
        [DataMember]
        public string IndId { get; set; }
        [DataMember]
        public string InvAccrual { get; set; }
        [DataMember]
        public string InvLineAmt { get; set; }
        [DataMember]
        public string PoAccrual { get; set; }
    }
}
