using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningUnApprovedLogDetail
    {
        [DataMember]
        public string AuditLogComment { get; set; }
        [DataMember]
        public string CreatedByUser { get; set; }
        [DataMember]
        public string CreatedByUserRoleName { get; set; }
        [DataMember]
        public DateTime? LogDateTime { get; set; }
        [DataMember]
        public string StatusId { get; set; }
    }
}
