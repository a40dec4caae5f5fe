/*
 * Eight attribute kinds, valued 0 to 7 by order; inserting one renumbers later members.
 */
namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    public enum HotelDefectAttribute
    {
        DEFECT_TYPE,
        DefectStatus,
        DefectType,
        Priority,
        DEFECT_PRIORITY,
        DefectFixedType,
        FixTypes,
        HLD,
    }
}
