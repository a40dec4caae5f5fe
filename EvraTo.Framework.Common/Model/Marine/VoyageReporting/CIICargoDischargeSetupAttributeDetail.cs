using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class CIICargoDischargeSetupAttributeDetail
    {
        [DataMember]
        public string CdaId { get; set; }
        [DataMember]
        public string CdsId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public string PlkIdUnit { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string UnitName { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
