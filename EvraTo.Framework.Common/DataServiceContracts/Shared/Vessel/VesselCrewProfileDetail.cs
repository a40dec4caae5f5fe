using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselCrewProfileDetail
    {
        [DataMember]
        public string CmpIdInvoiceCompany { get; set; }
        [DataMember]
        public int? CrewHOB { get; set; }
        [DataMember]
        public int? HOBDayOfMonth { get; set; }
        [DataMember]
        public string InvoiceCompany { get; set; }
        [DataMember]
        public string InvoiceTypeName { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public string VcpId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselManagementId { get; set; }
        [DataMember]
        public string VlkIdInvoiceType { get; set; }
    }
}
