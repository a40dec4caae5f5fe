using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.CertificateManager
{
    [DataContract]
    public class CertificatePendingToImportListDetail
    {
        [DataMember]
        public string CertificateName { get; set; }
        [DataMember]
        public string CertificateNumber { get; set; }
        [DataMember]
        public string CertificateType { get; set; }
        [DataMember]
        public string CrtId { get; set; }
        [DataMember]
        public int? Validity { get; set; }
    }
}
