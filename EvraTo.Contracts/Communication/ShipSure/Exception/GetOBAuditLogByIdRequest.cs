/*
 * Request naming a SourceTable and a VesselId together with any number of OahId values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Communication.ShipSure.Exception
{
    [DataContract]
    public class GetOBAuditLogByIdRequest
    {
        /// <summary>
        /// Despite the singular name OahId is a list, so one request can carry many ids; it is null
        /// unless set.
        /// </summary>
        [DataMember]
        public List<string> OahId { get; set; }
        [DataMember]
        public string SourceTable { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
