namespace EvraTo.Framework.Common.Model.Data.Enumerations
{
    /// <summary>
    /// How a direct query predicate compares its field with its value.
    /// </summary>
    public enum Operator
    {
        Equals
    }
}
