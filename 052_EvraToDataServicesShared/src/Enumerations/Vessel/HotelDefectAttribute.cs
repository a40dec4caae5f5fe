namespace EvraTo.DataServices.Shared.Enumerations.Vessel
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
