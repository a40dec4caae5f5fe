using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class IHMExtractSearchResponse
    {
        [DataMember]
        public string IMO { get; set; }
        [DataMember]
        public string Provider { get; set; }
        [DataMember]
        public string ProviderId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
