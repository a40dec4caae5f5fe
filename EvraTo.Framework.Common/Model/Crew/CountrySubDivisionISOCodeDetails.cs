using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Attributes;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CountrySubDivisionISOCodeDetails
    {
        [DataMember]
        public string SdcCode { get; set; }
        [DataMember]
        public string SdcRegionName { get; set; }
    }
}
