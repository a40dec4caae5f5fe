/*
 * A serializable response giving a batch's creation time, its outcome and the voucher numbers it
 * generated.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    [DataContract]
    public class WebworkerBatchDetailResponse
    {
        [DataMember]
        public DateTime? WrbCreatedOn { get; set; }
        /// <summary>
        /// This is a nullable bool, so the outcome can be true, false or unset.
        /// </summary>
        [DataMember]
        public bool? WrbIsSuccess { get; set; }
        [DataMember]
        public List<string> GeneratedVoucherNo { get; set; }
    }
}
