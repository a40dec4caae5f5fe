using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkAndRestHours
{
    [DataContract]
    public class DrillHourRequest
    {
        [DataMember]
        public string HourOfDay { get; set; }
        [DataMember]
        public int ValueCount { get; set; }
        [DataMember]
        public DateTime ValueDate { get; set; }
    }
}
