/*
 * Names the AP states shown by its labels. Every member except None carries an EnumValueData Name
 * and KeyValue, and each KeyValue repeats its member's name.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public enum APEnableEnum
    {
        None,

        [EnumValueData(Name = "AP enabled on invoice", KeyValue = "APEnabled")]
        APEnabled,

        [EnumValueData(Name = "AP available but not enabled", KeyValue = "CanEnableAP")]
        CanEnableAP,
        
        [EnumValueData(Name = "AP disabled at customer accounting company", KeyValue = "APDisabled")]
        APDisabled,

        [EnumValueData(Name = "External Customer", KeyValue = "CannotEnableAP")]
        CannotEnableAP
    }
}
