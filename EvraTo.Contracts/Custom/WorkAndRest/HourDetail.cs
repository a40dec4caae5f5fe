using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class HourDetail
    {
        [DataMember]
        public string HourCount1 { get; set; }
        [DataMember]
        public string HourCount10 { get; set; }
        [DataMember]
        public string HourCount11 { get; set; }
        [DataMember]
        public string HourCount12 { get; set; }
        [DataMember]
        public string HourCount13 { get; set; }
        [DataMember]
        public string HourCount14 { get; set; }
        [DataMember]
        public string HourCount15 { get; set; }
        [DataMember]
        public string HourCount16 { get; set; }
        [DataMember]
        public string HourCount17 { get; set; }
        [DataMember]
        public string HourCount18 { get; set; }
        [DataMember]
        public string HourCount19 { get; set; }
        [DataMember]
        public string HourCount2 { get; set; }
        [DataMember]
        public string HourCount20 { get; set; }
        [DataMember]
        public string HourCount21 { get; set; }
        [DataMember]
        public string HourCount22 { get; set; }
        [DataMember]
        public string HourCount23 { get; set; }
        [DataMember]
        public string HourCount24 { get; set; }
        [DataMember]
        public string HourCount25 { get; set; }
        [DataMember]
        public string HourCount26 { get; set; }
        [DataMember]
        public string HourCount27 { get; set; }
        [DataMember]
        public string HourCount28 { get; set; }
        [DataMember]
        public string HourCount29 { get; set; }
        [DataMember]
        public string HourCount3 { get; set; }
        [DataMember]
        public string HourCount30 { get; set; }
        [DataMember]
        public string HourCount31 { get; set; }
        [DataMember]
        public string HourCount32 { get; set; }
        [DataMember]
        public string HourCount33 { get; set; }
        [DataMember]
        public string HourCount34 { get; set; }
        [DataMember]
        public string HourCount35 { get; set; }
        [DataMember]
        public string HourCount36 { get; set; }
        [DataMember]
        public string HourCount37 { get; set; }
        [DataMember]
        public string HourCount38 { get; set; }
        [DataMember]
        public string HourCount39 { get; set; }
        [DataMember]
        public string HourCount4 { get; set; }
        [DataMember]
        public string HourCount40 { get; set; }
        [DataMember]
        public string HourCount41 { get; set; }
        [DataMember]
        public string HourCount42 { get; set; }
        [DataMember]
        public string HourCount43 { get; set; }
        [DataMember]
        public string HourCount44 { get; set; }
        [DataMember]
        public string HourCount45 { get; set; }
        [DataMember]
        public string HourCount46 { get; set; }
        [DataMember]
        public string HourCount47 { get; set; }
        [DataMember]
        public string HourCount48 { get; set; }
        [DataMember]
        public string HourCount5 { get; set; }
        [DataMember]
        public string HourCount6 { get; set; }
        [DataMember]
        public string HourCount7 { get; set; }
        [DataMember]
        public string HourCount8 { get; set; }
        [DataMember]
        public string HourCount9 { get; set; }
    }
}
