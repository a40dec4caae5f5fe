/*
 * System area types 0 to 13; FunctionArea_HotelDefectManager (4), HDM (5) and HotelDefectManager
 * (11) are distinct, as are Func (9) and Functional (10).
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum SystemAreaFunctionalType
    {
        Hotel,
        Maintenance,
        Component,
        EquipmentSpare,
        FunctionArea_HotelDefectManager,
        HDM,
        Hull,
        Machinery,
        ReplacementItems,
        Func,
        Functional,
        HotelDefectManager,
        HotelInventoryGeneralAndED,
        HotelPaint,
    }
}
