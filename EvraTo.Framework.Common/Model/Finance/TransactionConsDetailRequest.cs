/*
 * Asks for a page of transaction details for an account code and company over a date range,
 * optionally narrowed by an auxiliary name and value.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class TransactionConsDetailRequest
    {
        /// <summary>
        /// Plain int with no range checked here, so a missing state reads as 0.
        /// </summary>
        [DataMember]
        public int TransactionState { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        /// <summary>
        /// Reads as false when missing from the data.
        /// </summary>
        [DataMember]
        public bool IsFetchSingleCoy { get; set; }
        [DataMember]
        public string AuxName { get; set; }
        [DataMember]
        public string AuxValue { get; set; }
        [DataMember]
        public PagedRequest PagedRequest { get; set; }
    }
}
