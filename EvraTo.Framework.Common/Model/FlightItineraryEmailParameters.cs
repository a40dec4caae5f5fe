using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class FlightItineraryEmailParameters
    {
        [DataMember]
        public string CcRecipients { get; set; }
        [DataMember]
        public string Recipients { get; set; }
    }
}
