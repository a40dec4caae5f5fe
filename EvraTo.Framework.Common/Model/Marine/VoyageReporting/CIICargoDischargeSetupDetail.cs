using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class CIICargoDischargeSetupDetail
    {
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public string CdsId { get; set; }
        [DataMember]
        public string DefaultPgrId { get; set; }
        [DataMember]
        public int? EquipmentCount { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public string PlkIdCategory { get; set; }
        [DataMember]
        public string PlkIdType { get; set; }
        [DataMember]
        public string TypeName { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string AttributeDetails { get; set; }
        [DataMember]
        public string TypeList { get; set; }
    }
}
