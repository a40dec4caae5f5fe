using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Resources;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.EPermitMaintainer
{
    [DataContract]
    public class EPermitPreviewHTMLResponse
    {
        [DataMember]
        public List<object> MappedSectionList { get; set; }
        [DataMember]
        public string EpmId { get; set; }
        [DataMember]
        public string EpmName { get; set; }
        [DataMember]
        public string Version { get; set; }
    }
}
