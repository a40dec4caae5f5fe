using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class WebWorkerRequestDetail
    {
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public bool? IsSuccess { get; set; }
        [DataMember]
        public DateTime? LastUpdatedOn { get; set; }
        [DataMember]
        public decimal? ProgPercent { get; set; }
    }
}
