using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class AcknowledgeAlertDetails
    {
        [DataMember]
        public List<string> AlertIds { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
