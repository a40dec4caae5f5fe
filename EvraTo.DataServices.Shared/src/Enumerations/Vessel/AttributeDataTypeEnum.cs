namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// The data type of a component attribute (its VlkIdDataType). The code does not show the
    /// lookup keys, so each key is the member's own name.
    /// </summary>
    public enum AttributeDataTypeEnum
    {
        Text,
        VarChar,
        Numeric,
        YesNo,
        Boolean,
        Date,
    }
}
