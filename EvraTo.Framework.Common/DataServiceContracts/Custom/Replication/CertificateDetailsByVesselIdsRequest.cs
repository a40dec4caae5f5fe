/*
 * Sends a list of vessel ids. An omitted list arrives as null, not as an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Replication
{
    [DataContract]
    public class CertificateDetailsByVesselIdsRequest
    {
        [DataMember]
        public List<string> VesselIds { get; set; }
    }
}
