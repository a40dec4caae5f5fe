/*
 * Saves a fleet maintainer setting by FLTID, FMMID and FMPID. These upper-case names are the
 * serialized member names exactly as written.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FleetMaintainerSaveDetailsRequest
    {
        [DataMember]
        public string FLTID { get; set; }
        [DataMember]
        public string FMMID { get; set; }
        [DataMember]
        public string FMPID { get; set; }
    }
}
