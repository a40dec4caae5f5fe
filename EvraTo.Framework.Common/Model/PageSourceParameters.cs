using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Chromium;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Chat;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class PageSourceParameters
    {
        [DataMember]
        public object NavigationDetails { get; set; }
        [DataMember]
        public string PageTags { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string PageSource { get; set; }
    }
}
