using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class VesselPrimaryCharterDetailResponse
    {
        [DataMember]
        public DateTime? CommenceDate { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        [DataMember]
        public string PrimaryCharterDetailId { get; set; }
        [DataMember]
        public string TimeCharterClientId { get; set; }
        [DataMember]
        public string TimeCharterClientName { get; set; }
        [DataMember]
        public string TimeCharterDocHoldingOfficeId { get; set; }
        [DataMember]
        public string TimeCharterDocHoldingOfficeName { get; set; }
        [DataMember]
        public string TimeCharterEnergyMajorId { get; set; }
        [DataMember]
        public string TimeCharterEnergyMajorName { get; set; }
        [DataMember]
        public string TimeCharterTermType { get; set; }
        [DataMember]
        public string TimeCharterTermTypeId { get; set; }
    }
}
