using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class ObsNMMonthSummary
    {
        [DataMember]
        public List<object> MonthTotal { get; set; }
    }
}
