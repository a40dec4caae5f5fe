/*
 * Response contract that holds the created and updated timestamps for one audit entry.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class IhmProviderAuditLogResponse
    {
        /// <summary>
        /// All three dates are non-nullable, so any unset one serializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime IpaCreatedOn { get; set; }
        [DataMember]
        public DateTime IpaUpdatedOn { get; set; }
        [DataMember]
        public DateTime IpaUpdatedUtc { get; set; }
    }
}
