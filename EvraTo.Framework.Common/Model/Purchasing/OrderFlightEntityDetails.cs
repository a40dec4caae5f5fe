using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class OrderFlightEntityDetails
    {
        [DataMember]
        public DateTime OfdDateArv { get; set; }
        [DataMember]
        public DateTime OfdDateDep { get; set; }
        [DataMember]
        public DateTime OfdUpdatedOn { get; set; }
    }
}
