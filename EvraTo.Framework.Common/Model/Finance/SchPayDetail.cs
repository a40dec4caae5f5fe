/*
 * Describes one row of scheduled payment detail keyed by FrpId: split, number of days, due date,
 * and amount both as given and in USD.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SchPayDetail
    {
        [DataMember]
        public string FrpId { get; set; }
        /// <summary>
        /// Every member after FrpId is nullable, so any of them may be absent rather than zero.
        /// </summary>
        [DataMember]
        public decimal? SplitPer { get; set; }
        [DataMember]
        public int? NoOfDays { get; set; }
        [DataMember]
        public DateTime? DueOn { get; set; }
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public decimal? AmountInUSD { get; set; }
    }
}
