using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AccountBalanceConsDetailResponse
    {
        [DataMember]
        public AccountBalanceBudgetDetail BudgetData { get; set; }
        [DataMember]
        public string AccountID { get; set; }
        [DataMember]
        public string AccountType { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public ApplicableAccountAuxiliaries ApplicableAccountAuxiliaries { get; set; }
        [DataMember]
        public decimal? BaseBalance { get; set; }
        [DataMember]
        public int ChartDetailSequence { get; set; }
        [DataMember]
        public string CurrencyType { get; set; }
    }
}
