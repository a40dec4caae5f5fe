using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DigitalVerificationDetailForVoyageActivitiesResponse
    {
        [DataMember]
        public bool? IsPendingVerification { get; set; }
        [DataMember]
        public string PosId { get; set; }
    }
}
