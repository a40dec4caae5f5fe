using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class OilRecord
    {
        [DataMember]
        public int? WasteTypeSubItemIsLatLongApplicable { get; set; }
        [DataMember]
        public string WasteTypeCode { get; set; }
        [DataMember]
        public decimal? DischargedQuantity { get; set; }
        [DataMember]
        public decimal? InitialQuantity { get; set; }
        [DataMember]
        public string WasteTypeSubItemOptionType { get; set; }
    }
}
