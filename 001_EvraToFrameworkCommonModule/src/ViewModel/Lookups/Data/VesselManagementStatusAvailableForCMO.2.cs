using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    /// <summary>
    /// Mirrors the enum in the Lookups namespace; keep both in step.
    /// </summary>
    public enum VesselManagementStatusAvailableForCMO
    {
        [EnumValueData(Name = "In Management", KeyValue = "01")]
        InManagement,

        [EnumValueData(Name = "Leaving Management", KeyValue = "02")]
        LeavingManagement,

        [EnumValueData(Name = "Left Management", KeyValue = "03")]
        LeftManagement,

        [EnumValueData(Name = "Entering Management", KeyValue = "06")]
        EntreringManagement
    }
}
