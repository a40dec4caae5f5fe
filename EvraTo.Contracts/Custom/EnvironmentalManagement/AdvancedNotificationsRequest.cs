using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class AdvancedNotificationsRequest
    {
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
    }
}
