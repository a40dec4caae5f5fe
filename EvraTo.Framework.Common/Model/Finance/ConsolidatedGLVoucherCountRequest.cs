/*
 * A company id with a non-nullable start date; an unset FromDate arrives as DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ConsolidatedGLVoucherCountRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
    }
}
