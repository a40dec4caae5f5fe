/*
 * A serializable request filtering batch details by file name, type id and an optional date range.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    [DataContract]
    public class WebworkerBatchDetailRequest
    {
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string FnlTypeId { get; set; }
        /// <summary>
        /// Both range ends are nullable, so either may be absent.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
    }
}
