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
    public class VesselConsInprogressBatchSalesInvResponse
    {
        [DataMember]
        public string InvCount { get; set; }
        [DataMember]
        public string SuccessInvCount { get; set; }
    }
}
