/*
 * Describes one accounting company as returned from a search, including its status, base currency,
 * chart header, source location and inactive flag.
 */
using System;
using System.Runtime.Serialization;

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
        /// <summary>
        /// Both financial year dates are nullable, so a company with no year defined is sent with
        /// nulls rather than DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? FinancialYearEndDate { get; set; }
        [DataMember]
        public DateTime? FinancialYearStartDate { get; set; }
        [DataMember]
        public bool IsInActv { get; set; }
    }
}
