using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class BkStmtSideDetails
    {
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string InvoiceId { get; set; }
        [DataMember]
        public string PayNoteNumber { get; set; }
        [DataMember]
        public string PayRunNumber { get; set; }
        [DataMember]
        public decimal? TotalAmount { get; set; }
        [DataMember]
        public string Voucher { get; set; }
    }
}
