/*
 * One imported line: a session id, a reference number and an optional amount.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class APBSPImportDetail
    {
        [DataMember]
        public string SessionId { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        /// <summary>
        /// Nullable, so a line without an amount keeps null rather than 0.
        /// </summary>
        [DataMember]
        public decimal? Amount { get; set; }
    }
}
