using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ValidationAttributes;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class ProjectReportHeaderInvoiceResponse
    {
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string InvCurrency { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string ProjectDesc { get; set; }
        [DataMember]
        public string ProjectNo { get; set; }
        [DataMember]
        public DateTime? SupInvDate { get; set; }
        [DataMember]
        public string SupInvoice { get; set; }
        [DataMember]
        public decimal TotalAmount { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
