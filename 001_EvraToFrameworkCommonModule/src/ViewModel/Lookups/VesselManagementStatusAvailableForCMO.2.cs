using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    /// <summary>
    /// This enum has the same members and keys as the one in the Lookups.Data namespace; any change
    /// must be made in both.
    /// </summary>
    public enum VesselManagementStatusAvailableForCMO
    {
        [EnumValueData(Name = "In Management", KeyValue = "01")]
        InManagement,

        [EnumValueData(Name = "Leaving Management", KeyValue = "02")]
        LeavingManagement,

        [EnumValueData(Name = "Left Management", KeyValue = "03")]
        LeftManagement,

        /// <summary>
        /// The key jumps from 03 to 06, so key values are not consecutive and cannot be derived
        /// from the member position.
        /// </summary>
        [EnumValueData(Name = "Entering Management", KeyValue = "06")]
        EntreringManagement
    }
}
