/*
 * Discharge origins: EquipmentEngineRoom, Ods, Part or Tanks, numbered 0 to 3.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum DischargeSource
    {
        EquipmentEngineRoom,
        Ods,
        Part,
        Tanks,
    }
}
