using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Marketplace
{
    [DataContract]
    public class MarketPlaceProductImageDetail
    {
        [DataMember]
        public int? imageId { get; set; }
        [DataMember]
        public string url { get; set; }
    }
}
