/*
 * Header summary of a batch: final status, TbrId, creator and creation time, HbsId and a success
 * count.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HOBBatchHdrDetails
    {
        [DataMember]
        public string FnlBatchStatus { get; set; }
        [DataMember]
        public string TbrId { get; set; }
        [DataMember]
        public DateTime? BatchCreatedOn { get; set; }
        [DataMember]
        public string HbsId { get; set; }
        [DataMember]
        public string BatchCreatedBy { get; set; }
        /// <summary>
        /// Like the customer row's count, this is a string and must be parsed before any numeric
        /// use.
        /// </summary>
        [DataMember]
        public string SuccessCount { get; set; }
    }
}
