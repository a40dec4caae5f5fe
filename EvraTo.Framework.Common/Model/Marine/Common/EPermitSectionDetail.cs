using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class EPermitSectionDetail
    {
        [DataMember]
        public List<EPermitRoleDetail> MappedRoleList { get; set; }
        [DataMember]
        public string EpmId { get; set; }
        [DataMember]
        public string EspHtml { get; set; }
        [DataMember]
        public string EspId { get; set; }
        [DataMember]
        public int? EspSequenceNo { get; set; }
        [DataMember]
        public string MlaIdSection { get; set; }
        [DataMember]
        public string SsmId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string SectionName { get; set; }
    }
}
