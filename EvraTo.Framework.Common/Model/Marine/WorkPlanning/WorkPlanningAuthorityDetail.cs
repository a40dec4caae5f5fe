using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningAuthorityDetail
    {
        [DataMember]
        public string AttributeDescription { get; set; }
        [DataMember]
        public string AttributeId { get; set; }
        [DataMember]
        public string AttributeName { get; set; }
    }
}
