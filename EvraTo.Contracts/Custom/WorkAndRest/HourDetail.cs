/*
 * Forty-eight byte slots, HourCount1 to HourCount48, bundled as a data contract that CrewSchedule
 * nests. Their names match the slots declared directly on CrewMonthHistoryResponse.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class HourDetail
    {
        /// <summary>
        /// The slots are declared in ordinal string order, which matches DataContractSerializer's
        /// default alphabetical ordering. Reordering them numerically in source would not change
        /// the wire order, but adding DataMember Order values would. A byte defaults to 0, so an
        /// unset slot cannot be told apart from a slot set to 0.
        /// </summary>
        [DataMember]
        public byte HourCount1 { get; set; }
        /// <summary>
        /// Each slot is a byte, with range 0 to 255. An int cast to byte wraps in an unchecked
        /// context, for example (byte)300 gives 44, so producers must range-check before assigning.
        /// </summary>
        [DataMember]
        public byte HourCount10 { get; set; }
        [DataMember]
        public byte HourCount11 { get; set; }
        [DataMember]
        public byte HourCount12 { get; set; }
        [DataMember]
        public byte HourCount13 { get; set; }
        [DataMember]
        public byte HourCount14 { get; set; }
        [DataMember]
        public byte HourCount15 { get; set; }
        [DataMember]
        public byte HourCount16 { get; set; }
        [DataMember]
        public byte HourCount17 { get; set; }
        [DataMember]
        public byte HourCount18 { get; set; }
        [DataMember]
        public byte HourCount19 { get; set; }
        /// <summary>
        /// HourCount2 follows HourCount19 because ordinal comparison looks at the first differing
        /// character: the '1' of 19 sorts before '2'.
        /// </summary>
        [DataMember]
        public byte HourCount2 { get; set; }
        [DataMember]
        public byte HourCount20 { get; set; }
        [DataMember]
        public byte HourCount21 { get; set; }
        [DataMember]
        public byte HourCount22 { get; set; }
        [DataMember]
        public byte HourCount23 { get; set; }
        [DataMember]
        public byte HourCount24 { get; set; }
        [DataMember]
        public byte HourCount25 { get; set; }
        [DataMember]
        public byte HourCount26 { get; set; }
        [DataMember]
        public byte HourCount27 { get; set; }
        [DataMember]
        public byte HourCount28 { get; set; }
        [DataMember]
        public byte HourCount29 { get; set; }
        [DataMember]
        public byte HourCount3 { get; set; }
        [DataMember]
        public byte HourCount30 { get; set; }
        [DataMember]
        public byte HourCount31 { get; set; }
        [DataMember]
        public byte HourCount32 { get; set; }
        [DataMember]
        public byte HourCount33 { get; set; }
        [DataMember]
        public byte HourCount34 { get; set; }
        [DataMember]
        public byte HourCount35 { get; set; }
        [DataMember]
        public byte HourCount36 { get; set; }
        [DataMember]
        public byte HourCount37 { get; set; }
        [DataMember]
        public byte HourCount38 { get; set; }
        [DataMember]
        public byte HourCount39 { get; set; }
        [DataMember]
        public byte HourCount4 { get; set; }
        [DataMember]
        public byte HourCount40 { get; set; }
        [DataMember]
        public byte HourCount41 { get; set; }
        [DataMember]
        public byte HourCount42 { get; set; }
        [DataMember]
        public byte HourCount43 { get; set; }
        [DataMember]
        public byte HourCount44 { get; set; }
        [DataMember]
        public byte HourCount45 { get; set; }
        [DataMember]
        public byte HourCount46 { get; set; }
        [DataMember]
        public byte HourCount47 { get; set; }
        [DataMember]
        public byte HourCount48 { get; set; }
        /// <summary>
        /// HourCount5 to HourCount9 come last for the same reason: '4' sorts before '5', so every
        /// name from 40 to 48 precedes them.
        /// </summary>
        [DataMember]
        public byte HourCount5 { get; set; }
        [DataMember]
        public byte HourCount6 { get; set; }
        [DataMember]
        public byte HourCount7 { get; set; }
        [DataMember]
        public byte HourCount8 { get; set; }
        [DataMember]
        public byte HourCount9 { get; set; }
    }
}
