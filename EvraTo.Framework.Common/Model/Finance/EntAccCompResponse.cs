using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class EntAccCompResponse
    {
        [DataMember]
        public string AccCmpId { get; set; }
        [DataMember]
        public string AccCmpName { get; set; }
        [DataMember]
        public string AccCmpStsDesc { get; set; }
        [DataMember]
        public string AccCmpStsId { get; set; }
        [DataMember]
        public string BseCur { get; set; }
        [DataMember]
        public string ChrHdrId { get; set; }
        [DataMember]
        public string CoySourceLocation { get; set; }
        [DataMember]
        public DateTime? FinancialYearEndDate { get; set; }
        [DataMember]
        public DateTime? FinancialYearStartDate { get; set; }
        [DataMember]
        public bool IsInActv { get; set; }
    }
}
