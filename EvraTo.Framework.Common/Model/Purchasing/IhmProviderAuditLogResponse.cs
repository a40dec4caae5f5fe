using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class IhmProviderAuditLogResponse
    {
        [DataMember]
        public DateTime IpaCreatedOn { get; set; }
        [DataMember]
        public DateTime IpaUpdatedOn { get; set; }
        [DataMember]
        public DateTime IpaUpdatedUtc { get; set; }
    }
}
