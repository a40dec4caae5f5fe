/*
 * Enumerates four vessel management statuses, each carrying a display name and a two-character key
 * through EnumValueData.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public enum VesselManagementStatusAvailableForCMO
    {
        [EnumValueData(Name = "In Management", KeyValue = "01")]
        InManagement,

        [EnumValueData(Name = "Leaving Management", KeyValue = "02")]
        LeavingManagement,

        [EnumValueData(Name = "Left Management", KeyValue = "03")]
        LeftManagement,

        /// <summary>
        /// Key "06" skips 04 and 05, so keys differ from ordinal 3.
        /// </summary>
        [EnumValueData(Name = "Entering Management", KeyValue = "06")]
        EntreringManagement
    }
}
