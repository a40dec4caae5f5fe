/*
 * Maps table identifiers to display labels. Each KeyValue is the member's own identifier, while
 * Name gives a user-facing label that can differ a lot from it, such as "Spares" for VesInventory
 * or "Component" for VesParticular.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum PMSTableEnum
    {
        /// <summary>
        /// Members take the values 0 to 9 in declaration order. Because every key equals its
        /// identifier, the member's name text gives the key directly, but the Name label can only
        /// be read from the attribute.
        /// </summary>
        [EnumValueData(Name = "Component", KeyValue = "VesParticular")]
        VesParticular,

        [EnumValueData(Name = "Schedule Task", KeyValue = "PPMScheduleTask")]
        PPMScheduleTask,

        [EnumValueData(Name = "Job", KeyValue = "PPMJob")]
        PPMJob,

        [EnumValueData(Name = "Spares", KeyValue = "VesInventory")]
        VesInventory,

        [EnumValueData(Name = "Manage Location", KeyValue = "PPMInventoryLocationType")]
        PPMInventoryLocationType,

        [EnumValueData(Name = "Landing Form", KeyValue = "PPMLandingFormDetail")]
        PPMLandingFormDetail,

        [EnumValueData(Name = "Landing Form Item", KeyValue = "PPMLandingFormItem")]
        PPMLandingFormItem,

        [EnumValueData(Name = "Landing Basket", KeyValue = "PPMLandingFormBasket")]
        PPMLandingFormBasket,

        [EnumValueData(Name = "Spare Serial Number", KeyValue = "PPMSpareSerialNumberDetail")]
        PPMSpareSerialNumberDetail,

        [EnumValueData(Name = "Ves Particular Attribute Detail", KeyValue = "VesParticularAttributeDetail")]
        VesParticularAttributeDetail
    }
}
