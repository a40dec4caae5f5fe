using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex
{
    [DataContract]
    public class VesselVoiRatingDetail
    {
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public bool? IsComponentCritical { get; set; }
        [DataMember]
        public string RatingColor { get; set; }
        [DataMember]
        public string RatingComments { get; set; }
        [DataMember]
        public string RatingId { get; set; }
        [DataMember]
        public int RatingValue { get; set; }
        [DataMember]
        public string RecordNumber { get; set; }
        [DataMember]
        public string RecordStatusDescription { get; set; }
        [DataMember]
        public string RecordStatusId { get; set; }
        [DataMember]
        public string RecordStatusShortCode { get; set; }
        [DataMember]
        public string RecordTitle { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VoiModuleId { get; set; }
        [DataMember]
        public string VoiModuleName { get; set; }
    }
}
