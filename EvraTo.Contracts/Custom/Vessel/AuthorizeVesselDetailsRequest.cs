/*
 * Sends the CoyId, OrderNo and VcsId of a contract supplier record with a rolling-PO flag. The
 * flag is a plain bool here, while the response types declare it as bool?.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class AuthorizeVesselDetailsRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public bool IsRollingPoRequired { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        [DataMember]
        public string VcsId { get; set; }
    }
}
