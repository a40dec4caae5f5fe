using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DigitalVerificationDetailRequest
    {
        [DataMember]
        public string EnhancedNoonReportId { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
