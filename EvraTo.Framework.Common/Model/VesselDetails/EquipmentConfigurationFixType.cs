/*
 * Lists the four equipment code and count fix operations that a request can select.
 */
namespace EvraTo.Framework.Common.Model.VesselDetails
{
    public enum EquipmentConfigurationFixType
    {
        /// <summary>
        /// First member and so value zero, which makes it what an unset field of this type holds.
        /// </summary>
        GenerateCodes,
        RegenerateEquipmentCount,
        FixEquipmentCodeAndCountInComponentTree,
        RegenerateCodesForAllEquipment,
    }
}
