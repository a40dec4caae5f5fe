/*
 * Wraps one DrillRescheduleRequest with IsRescheduleRequest and RefetchAfterSave flags. The
 * property shares its type's name, which C# allows.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.VesselDrillAndCampaign
{
    [DataContract]
    public class RescheduleDrillRequest
    {
        [DataMember]
        public DrillRescheduleRequest DrillRescheduleRequest { get; set; }
        [DataMember]
        public bool IsRescheduleRequest { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
    }
}
