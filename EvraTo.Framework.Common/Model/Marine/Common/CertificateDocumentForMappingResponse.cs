using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class CertificateDocumentForMappingResponse
    {
        [DataMember]
        public string DocId { get; set; }
        [DataMember]
        public string DocDesc { get; set; }
        [DataMember]
        public string Group { get; set; }
        [DataMember]
        public string CdtId { get; set; }
    }
}
