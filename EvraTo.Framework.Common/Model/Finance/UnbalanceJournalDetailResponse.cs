using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class UnbalanceJournalDetailResponse
    {
        [DataMember]
        public double BalanceDifference { get; set; }
        [DataMember]
        public string COY_ID { get; set; }
        [DataMember]
        public string CoyCurrency { get; set; }
        [DataMember]
        public string Glt_Voucher { get; set; }
        [DataMember]
        public string JRN_TYPE { get; set; }
    }
}
