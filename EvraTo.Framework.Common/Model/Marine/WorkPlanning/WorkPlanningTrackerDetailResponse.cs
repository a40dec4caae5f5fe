using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningTrackerDetailResponse
    {
        [DataMember]
        public List<object> TrackerData { get; set; }
        [DataMember]
        public List<object> UnApprovedLogDetail { get; set; }
    }
}
