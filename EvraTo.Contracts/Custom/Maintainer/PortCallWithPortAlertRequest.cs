using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class PortCallWithPortAlertRequest
    {
        [DataMember]
        public bool HasOnlyPendingAlerts { get; set; }
        [DataMember]
        public bool IsGetAllPortCall { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
    }
}
