using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class PaymentScheduleDetails
    {
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public int? Days { get; set; }
        [DataMember]
        public string FRPId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public decimal Percent { get; set; }
    }
}
