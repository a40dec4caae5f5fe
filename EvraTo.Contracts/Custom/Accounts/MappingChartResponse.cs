using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class MappingChartResponse
    {
        [DataMember]
        public string ChartDescription { get; set; }
        [DataMember]
        public string ChartHeaderCoyType { get; set; }
        [DataMember]
        public VesselTypeAttribute? ChartType { get; set; }
        [DataMember]
        public string MasterAccDescription { get; set; }
        [DataMember]
        public string MasterAccId { get; set; }
    }
}
