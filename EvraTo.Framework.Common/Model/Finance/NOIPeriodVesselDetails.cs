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
    public class NOIPeriodVesselDetails
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public DateTime? EndPeriod { get; set; }
        [DataMember]
        public string FleetName { get; set; }
        [DataMember]
        public string FrdId { get; set; }
        [DataMember]
        public string FrmId { get; set; }
        [DataMember]
        public DateTime? MgmtEndPeriod { get; set; }
        [DataMember]
        public DateTime? MgmtStartPeriod { get; set; }
        [DataMember]
        public DateTime? StartPeriod { get; set; }
        [DataMember]
        public string StatusDesc { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
