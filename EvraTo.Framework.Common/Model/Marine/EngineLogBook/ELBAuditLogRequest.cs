/*
 * Request contract with a VesselId and a non-nullable LogDate that stays DateTime.MinValue if
 * omitted.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.EngineLogBook
{
    [DataContract]
    public class ELBAuditLogRequest
    {
        [DataMember]
        public DateTime LogDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
