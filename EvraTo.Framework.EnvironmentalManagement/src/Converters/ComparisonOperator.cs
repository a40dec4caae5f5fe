namespace EvraTo.Framework.EnvironmentalManagement.Converters
{
    /// <summary>
    /// How a value is compared with a pivot by the KPI brush converter.
    /// </summary>
    public enum ComparisonOperator
    {
        GreaterThan,
        GreaterThanEqualTo,
        LessThan,
        LessThanEqualTo,
        NotEqual
    }
}
