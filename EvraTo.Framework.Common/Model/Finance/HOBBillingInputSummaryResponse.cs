using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Contracts;
using EvraTo.Framework.Common.Model.MetaFields;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HOBBillingInputSummaryResponse
    {
        [DataMember]
        public decimal? BaseAmtSum { get; set; }
        [DataMember]
        public string CustomerCmpId { get; set; }
        [DataMember]
        public string CustomerCoyId { get; set; }
        [DataMember]
        public string CustomerType { get; set; }
        [DataMember]
        public string InvoicedCompany { get; set; }
        [DataMember]
        public int? LineCount { get; set; }
        [DataMember]
        public decimal? OriginalAmtSum { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
