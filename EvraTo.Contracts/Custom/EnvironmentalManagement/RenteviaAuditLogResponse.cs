/*
 * Returns only a log date, which is non-nullable and so defaults to DateTime.MinValue when unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class RenteviaAuditLogResponse
    {
        [DataMember]
        public DateTime LogDate { get; set; }
    }
}
