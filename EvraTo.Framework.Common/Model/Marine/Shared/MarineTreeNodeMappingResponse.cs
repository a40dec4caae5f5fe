using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.Shared
{
    [DataContract]
    public class MarineTreeNodeMappingResponse
    {
        [DataMember]
        public string MtnSubCategory { get; set; }
        [DataMember]
        public string VlkIdCategory { get; set; }
        [DataMember]
        public bool MtnIsDeleted { get; set; }
        [DataMember]
        public string MtnId { get; set; }
        [DataMember]
        public string MtnSourceId { get; set; }
        [DataMember]
        public string VlkIdSourceType { get; set; }
    }
}
