/*
 * Batch header query by TbrId and company, with an optional date window.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HOBBatchHdrReq
    {
        [DataMember]
        public string TbrId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        /// <summary>
        /// Both bounds are nullable and independent, and nothing in this type checks that StartDate
        /// precedes EndDate.
        /// </summary>
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
    }
}
