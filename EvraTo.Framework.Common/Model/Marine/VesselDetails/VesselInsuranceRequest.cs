/*
 * Wraps VesselExtraInfoDetails for saving; RefetchAfterSave is a plain bool, so it is false when a
 * payload omits it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class VesselInsuranceRequest
    {
        [DataMember]
        public VesselExtraInfoDetails ExtraInfoDetails { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
