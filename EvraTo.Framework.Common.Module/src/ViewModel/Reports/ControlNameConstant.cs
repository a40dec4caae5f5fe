/*
 * Holds string keys that name report parameter control types, plus a few fixed id strings, so code
 * can refer to them without repeating literals. Each control name constant's value equals its own
 * identifier.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    public class ControlNameConstant
    {

        public const string TextBox = "TextBox";
        public const string NumericBox = "NumericBox";
        public const string GeneralParameterValueMultiSelect = "GeneralParameterValueMultiSelect";
        public const string GeneralParameterValueSingleSelect = "GeneralParameterValueSingleSelect";
        public const string DropDown = "DropDown";
        public const string InManagementVesselLookup = "InManagementVesselLookup";
        public const string CrewUserVesselLookup = "CrewUserVesselLookup";
        /// <summary>
        /// The PassingAsName variants are keys distinct from the plain lookups, so an exact match
        /// on one never matches the other.
        /// </summary>
        public const string CrewUserVesselLookupPassingAsName  = "CrewUserVesselLookupPassingAsName";
        public const string GeneralParameterValueCrewSelect = "GeneralParameterValueCrewSelect";
        public const string VesselSearch = "VesselSearch";
        public const string VesselSearchPassingAsName = "VesselSearchPassingAsName";
        public const string DatePicker = "DatePicker";
        public const string DateTimePicker = "DateTimePicker";
        public const string TimePicker = "TimePicker";
        public const string Checkbox = "Checkbox";
        public const string CurrentUser = "CurrentUser";
        public const string CurrentUserName = "CurrentUserName";
        public const string CurrentDate= "CurrentDate";
        public const string PortLookup = "PortLookup";
        public const string RankLookup = "RankLookup";
		public const string CurrentUserFleetLookup = "CurrentUserFleetLookup";
        public const string StartMonthAndYearPicker = "StartMonthAndYearPicker";
        public const string EndMonthAndYearPicker = "EndMonthAndYearPicker";
        public const string ReadOnlyTextBox = "ReadOnlyTextBox";
        /// <summary>
        /// The next two constants hold id strings rather than control names, so unlike the rest,
        /// their values differ from their identifiers.
        /// </summary>
        public const string ReadOnlyVesselNameParameterTypeId = "MRPT00000364";
        public const string ReadOnlyFleetTypeId = "MRPT00000369";
        public const string CompanyLookup = "CompanyLookup";
        public const string FleetTreeControl = "FleetTreeControl";
        public const string CrewMultiSelect = "CrewMultiSelect";
        public const string CrewSingleSelect = "CrewSingleSelect";
        /// <summary>
        /// Also an id string rather than a control name, kept in this class beside the report
        /// control names.
        /// </summary>
        public const string ShipMoneyBankId = "BNK00000152";
    }
}
