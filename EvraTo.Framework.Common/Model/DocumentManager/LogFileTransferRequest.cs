/*
 * Carries a list of DmfId values and one vessel id as a data contract; the list is null unless
 * set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentManager
{
    [DataContract]
    public class LogFileTransferRequest
    {
        [DataMember]
        public List<string> DmfId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
