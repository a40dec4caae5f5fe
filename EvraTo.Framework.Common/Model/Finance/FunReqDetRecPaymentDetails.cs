using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FunReqDetRecPaymentDetails
    {
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public decimal AmountUSD { get; set; }
        [DataMember]
        public DateTime? ReceivedOn { get; set; }
        [DataMember]
        public int? VoucherNumber { get; set; }
    }
}
