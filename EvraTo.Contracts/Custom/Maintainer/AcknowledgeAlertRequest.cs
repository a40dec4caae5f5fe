/*
 * An alert acknowledgement request that holds both a list of PosIds and a single PosId, together
 * with vessel, port and PatId identifiers, an IsVesselView flag and an optional StartDate. The
 * class does not decide which of PosIds or PosId applies when both are set; that is left to the
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class AcknowledgeAlertRequest
    {
        [DataMember]
        public List<string> PosIds { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// A plain bool, so it reads false when omitted.
        /// </summary>
        [DataMember]
        public bool IsVesselView { get; set; }
        [DataMember]
        public string PatId { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
    }
}
