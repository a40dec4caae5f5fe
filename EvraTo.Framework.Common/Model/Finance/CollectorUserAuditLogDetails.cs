using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CollectorUserAuditLogDetails
    {
        [DataMember]
        public DateTime? LocalDateTime { get; set; }
        [DataMember]
        public DateTime? UTCDateTime { get; set; }
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
    }
}
