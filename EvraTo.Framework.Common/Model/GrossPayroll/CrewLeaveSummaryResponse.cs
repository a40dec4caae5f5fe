using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class CrewLeaveSummaryResponse
    {
        [DataMember]
        public decimal CurrentBalance { get; set; }
        [DataMember]
        public DateTime? LeaveStartDate { get; set; }
        [DataMember]
        public int? LeaveType { get; set; }
    }
}
