using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class BkBatchProDetails
    {
        [DataMember]
        public DateTime? BatchDateTime { get; set; }
        [DataMember]
        public string BankName { get; set; }
        [DataMember]
        public string BatchNo { get; set; }
        [DataMember]
        public string BatchProFailedReason { get; set; }
        [DataMember]
        public string BatchProcReqBy { get; set; }
        [DataMember]
        public string BatchStatus { get; set; }
    }
}
