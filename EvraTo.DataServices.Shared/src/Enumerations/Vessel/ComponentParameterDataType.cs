/*
 * Input control kinds for component parameters; for values 0 to 6 the KeyValue is the value
 * written as a string, e.g. Date is 5 with KeyValue 5, while values 7 to 13 carry no attribute
 * data.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum ComponentParameterDataType
    {
        #region Component parameter data type string value 
        [EnumValueData(Name = "TextBox", KeyValue = "0")]
        TextBox = 0,

        [EnumValueData(Name = "Numeric", KeyValue = "1")]
        Numeric = 1,

        [EnumValueData(Name = "CheckBox", KeyValue = "2")]
        CheckBox = 2,

        [EnumValueData(Name = "Lookup", KeyValue = "3")]
        Lookup = 3,

        [EnumValueData(Name = "Dropdown", KeyValue = "4")]
        Dropdown = 4,

        [EnumValueData(Name = "Date", KeyValue = "5")]
        Date = 5,

        [EnumValueData(Name = "NumericCountPopup", KeyValue = "6")]
        NumericCountPopup = 6,
        Boolean = 7,
        /// <summary>
        /// DropDown (8) differs from Dropdown (4) only in letter case, so the two names must be
        /// compared case-sensitively to tell them apart.
        /// </summary>
        DropDown = 8,
        MultiSelectList = 9,
        Number = 10,
        Popup = 11,
        String = 12,
        Text = 13,

        #endregion
    }
}
