/*
 * Sends a VesselManagementDetail and a VessaccompDetails to be saved as a data contract.
 * RefetchAfterSave is a plain bool, so it is false when omitted.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class SaveVesselManagementRequest
    {
        [DataMember]
        public VesselManagementDetail ManagementDetails { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
        [DataMember]
        public VessaccompDetails Vessaccomp { get; set; }
    }
}
