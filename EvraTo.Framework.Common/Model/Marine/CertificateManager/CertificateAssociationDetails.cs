using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.CertificateManager
{
    [DataContract]
    public class CertificateAssociationDetails
    {
        [DataMember]
        public string CatId { get; set; }
        [DataMember]
        public bool? CraDeleted { get; set; }
        [DataMember]
        public string CraId { get; set; }
        [DataMember]
        public string CraNumber { get; set; }
        [DataMember]
        public string CrtId { get; set; }
    }
}
