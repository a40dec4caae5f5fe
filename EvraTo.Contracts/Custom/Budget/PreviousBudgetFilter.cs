/*
 * Filters a previous-budget search by budget option, vessel type and subgroup, year and
 * dead-weight ranges, client, view, and two source flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class PreviousBudgetFilter
    {
        [DataMember]
        public string BudgetOptionID { get; set; }
        [DataMember]
        public string VesTypeID { get; set; }
        [DataMember]
        public string VesSubGrpID { get; set; }
        /// <summary>
        /// Year bounds are plain ints that are 0 when not set. Nothing here checks that each From
        /// value is not above its To value.
        /// </summary>
        [DataMember]
        public int BidFromYear { get; set; }
        [DataMember]
        public int BidToYear { get; set; }
        [DataMember]
        public int FromBuiltYear { get; set; }
        [DataMember]
        public int ToBuiltYear { get; set; }
        /// <summary>
        /// BidFromDWT and BidToDWT are float, whereas PreviousBudgetDefaultValue holds its
        /// dead-weight range as decimal. Copying between them needs an explicit cast.
        /// </summary>
        [DataMember]
        public float BidFromDWT { get; set; }
        [DataMember]
        public float BidToDWT { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string ViewId { get; set; }
        [DataMember]
        public bool IsFromFinance { get; set; }
        [DataMember]
        public bool IsCopyFromActual { get; set; }
    }
}
