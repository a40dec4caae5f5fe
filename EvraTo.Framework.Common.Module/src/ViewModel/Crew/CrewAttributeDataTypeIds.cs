using System;

namespace EvraTo.Framework.Common.Module.ViewModel.Crew
{
    /// <summary>
    /// DataType Ids related to Crew Attribute
    /// </summary>
    public class CrewAttributeDataTypeIds
    {
        /// <summary>
        /// Numeric ids that must stay equal to the stored crew attribute data type ids.
        /// </summary>
        public const int TextBox = 1;
        public const int DropDown = 2;
        public const int DateTime = 3;
        public const int Boolean = 4;
        public const int Int = 5;
        public const int Numeric = 6;
    }
}
