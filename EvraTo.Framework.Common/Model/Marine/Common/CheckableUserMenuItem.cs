using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Shared;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class CheckableUserMenuItem
    {
        [DataMember]
        public string MenuItem { get; set; }
        [DataMember]
        public bool IsDummyItem { get; set; }
        [DataMember]
        public string ChildItems { get; set; }
        [DataMember]
        public bool IsChecked { get; set; }
        [DataMember]
        public string ParentRef { get; set; }
        [DataMember]
        public bool IsExpanded { get; set; }
        [DataMember]
        public string TopParentIdentifier { get; set; }
    }
}
