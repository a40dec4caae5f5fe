using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ValidationAttributes;
using EvraTo.Framework.Common.View;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class InactiveInvoiceDetailsResponse
    {
        [DataMember]
        public string INV_ID { get; set; }
        [DataMember]
        public double? Amount { get; set; }
        [DataMember]
        public string CUR_ID { get; set; }
        [DataMember]
        public DateTime? INH_InvoiceDate { get; set; }
        [DataMember]
        public string SRC_COY_ID { get; set; }
    }
}
