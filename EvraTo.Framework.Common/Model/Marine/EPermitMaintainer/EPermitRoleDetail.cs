using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.EPermitMaintainer
{
    [DataContract]
    public class EPermitRoleDetail
    {
        [DataMember]
        public string EsrRoleId { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string EspId { get; set; }
        [DataMember]
        public string EsrId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
