using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class PortDailyPositionActivityDetails
    {
        [DataMember]
        public bool Deleted { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public DateTime? PdpDate { get; set; }
        [DataMember]
        public string PdpId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PsfId { get; set; }
        [DataMember]
        public string RecordedById { get; set; }
        [DataMember]
        public string RecordedByName { get; set; }
        [DataMember]
        public DateTime? RecordedDate { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string RoleIdentifierName { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
