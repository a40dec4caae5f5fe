namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum EquipmentConfigurationFixType
    {
        GenerateCodes,
        RegenerateEquipmentCount,
        FixEquipmentCodeAndCountInComponentTree,
        RegenerateCodesForAllEquipment,
    }
}
