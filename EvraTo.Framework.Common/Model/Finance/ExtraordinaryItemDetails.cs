using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ExtraordinaryItemDetails
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string FeiId { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
    }
}
