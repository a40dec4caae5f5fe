namespace EvraTo.Framework.Common.Module.Helper.Crew
{
    /// <summary>
    /// Enumerations of the crew helpers.
    /// </summary>
    public static class Enumeration
    {
        /// <summary>
        /// The kind of value a crew attribute holds; the number is the attribute's stored data type.
        /// </summary>
        public enum CrewAttributeDataType
        {
            FreeText = 1,
            Numeric = 2,
            DateTime = 3,
            Boolean = 4,
            DropDown = 5,
            Currency = 6
        }
    }
}
