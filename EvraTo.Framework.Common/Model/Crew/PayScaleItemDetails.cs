using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class PayScaleItemDetails
    {
        [DataMember]
        public bool IsPayscaleActive { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public int SeniorityYear { get; set; }
        [DataMember]
        public string PayscaleWageId { get; set; }
        [DataMember]
        public List<object> EarningAndContributions { get; set; }
    }
}
