using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class DuplicateEntitySpareDetailResponse
    {
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public string MakerReferenceNumber { get; set; }
        [DataMember]
        public string MappedComponentName { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public int RowNumber { get; set; }
    }
}
