/*
 * Pay attribute sources, each with a display name and a key that is a power of two unrelated to
 * the member's own number.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    public enum PayAtrributeType
    {
        /// <summary>
        /// The stored key comes from KeyValue, not the member number: ManualAdjustment is 0 but
        /// stores "8", and WageScale is 4 but stores "1".
        /// </summary>
        [EnumValueData(Name = "Manual Adjustment", KeyValue = "8")]
        ManualAdjustment = 0,
        [EnumValueData(Name = "Repeat Adjustment", KeyValue = "4")]
        RepeatAdjustment = 1,
        [EnumValueData(Name = "Formulae Attribute", KeyValue = "2")]
        FormulaeAttribute = 2,
        [EnumValueData(Name = "Portage Template", KeyValue = "16")]
        PortageTemplate = 3,
        [EnumValueData(Name = "Wage Scale", KeyValue = "1")]
        WageScale = 4,
        [EnumValueData(Name = "Locked", KeyValue = "32")]
        Locked = 5,
        [EnumValueData(Name = "Allowance", KeyValue = "128")]
        Allowance = 6,
    }
}
