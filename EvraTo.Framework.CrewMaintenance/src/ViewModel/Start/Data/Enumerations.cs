/*
 * Holds only nested enums, with no methods or state of its own. Each member carries an
 * EnumValueData attribute that pairs a display Name with a KeyValue string. That KeyValue may
 * repeat the member name, be an upper-case code, a digit string unrelated to the member's numeric
 * value, a hex color or a country code. Renaming a member leaves its KeyValue unchanged. Editing a
 * KeyValue changes the paired string without touching code that refers to the member.
 */
using System;
using System.Linq;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data
{
    /// <summary>
    /// Static, so it is only a container; each enum is reached through it, for example
    /// Enumerations.WageScaleStatus.ActiveWageScale.
    /// </summary>
    public static class Enumerations
    {
        #region [CREW CELL MAINTAINER STATUS]
        /// <summary>
        /// Members take the implicit values 0 and 1 in declaration order, so ActiveCrewCell is 0,
        /// while its KeyValue is the member name rather than that number.
        /// </summary>
        public enum CrewCellMaintainerStatus
        {
            [EnumValueData(Name = "Active Crew Cell", KeyValue = "ActiveCrewCell")]
            ActiveCrewCell,

            [EnumValueData(Name = "Inactive Crew Cell", KeyValue = "InactiveCrewCell")]
            InactiveCrewCell
        }
        #endregion

        #region [CREW CELL MAINTAINER FUNCTIONS]
        /// <summary>
        /// Name and KeyValue both equal the member name for each of the two members, so the display
        /// text and the key coincide.
        /// </summary>
        public enum CrewCellMaintainerfunctions
        {
            [EnumValueData(Name = "Status", KeyValue = "Status")]
            Status,

            [EnumValueData(Name = "Type", KeyValue = "Type")]
            Type
        }
        #endregion

        #region [CREW MAINTAINER FUNCTIONS]
        /// <summary>
        /// Five members numbered 0 to 4 in declaration order; inserting a member above another
        /// shifts the numeric value of every member below it.
        /// </summary>
        public enum CrewMaintainerFunctions
        {
            [EnumValueData(Name = "Add", KeyValue = "Add")]
            Add,

            [EnumValueData(Name = "Edit", KeyValue = "Edit")]
            Edit,

            [EnumValueData(Name = "Cancel", KeyValue = "Cancel")]
            Delete,

            [EnumValueData(Name = "Remove", KeyValue = "Remove")]
            Remove,

            [EnumValueData(Name = "Copy", KeyValue = "Copy")]
            Copy,
        }

        #endregion

        #region [CREW POOL VESSEL CONFIGURATION FUNCTIONS]
        /// <summary>
        /// Uses the same Add, Remove and Edit names as other action enums but in a different order,
        /// so Edit is 2 here and 1 in CrewMaintainerFunctions; compare across these enums by name,
        /// not by numeric value.
        /// </summary>
        public enum CrewPoolVesselConfigurationFuntions
        {
            [EnumValueData(Name = "Add", KeyValue = "Add")]
            Add,

            [EnumValueData(Name = "Remove", KeyValue = "Remove")]
            Remove,

            [EnumValueData(Name = "Edit", KeyValue = "Edit")]
            Edit
        }
        #endregion

        #region [CREW MEMBER ROLE]
        /// <summary>
        /// The single member has numeric value 0 while its KeyValue is the string "2", so the
        /// number and the key cannot stand in for each other.
        /// </summary>
        public enum CrewMemberRole
        {
            [EnumValueData(Name = "Crew Coordinator", KeyValue = "2")]
            CrewCoordinator
        }
        #endregion

        #region [WAGE SCALE MAINTAINER STATUS]
        /// <summary>
        /// ActiveWageScale is 0 and HistoricalWageScale is 1, and each KeyValue repeats its member
        /// name.
        /// </summary>
        public enum WageScaleStatus
        {
            [EnumValueData(Name = "Active Wage Scale", KeyValue = "ActiveWageScale")]
            ActiveWageScale,

            [EnumValueData(Name = "Historical Wage Scale", KeyValue ="HistoricalWageScale")]
            HistoricalWageScale
        }
        #endregion

        #region [DOCUMENT MAINTAINER]
        /// <summary>
        /// KeyValues are upper-case codes with underscores that differ from the member names, e.g.
        /// CustomPeriod pairs with "CUSTOM_PERIOD" and NoExpiry with "NO_EXPIRY".
        /// </summary>
        public enum ValidityType
        {
            [EnumValueData(Name = "Document never expired", KeyValue = "NO_EXPIRY")]
            NoExpiry,

            [EnumValueData(Name = "Validity is expiry date", KeyValue = "EXPIRY_DATE")]
            ExpiryDate,

            [EnumValueData(Name = "Validity measured from issue date", KeyValue = "CUSTOM_PERIOD")]
            CustomPeriod
        }
        #endregion

        #region [DOCUMENT MAINTAINER]
        /// <summary>
        /// Each KeyValue is a '#'-prefixed six-digit hex RGB string and Name is the display label,
        /// e.g. Red pairs with "#FF0000".
        /// </summary>
        public enum StandardColor
        {
            [EnumValueData(Name = "Green", KeyValue ="#008000")]
            Green,

            [EnumValueData(Name = "Light Blue", KeyValue = "#ADD8E6")]
            LightBlue,

            [EnumValueData(Name = "Red", KeyValue = "#FF0000")]
            Red,

            [EnumValueData(Name = "Orange", KeyValue = "#FFA500")]
            Orange,

            [EnumValueData(Name = "Yellow", KeyValue = "#FFFF00")]
            Yellow
        }

        /// <summary>
        /// Fifteen members numbered 0 to 14, with '#RRGGBB' KeyValues as in StandardColor; Names
        /// drop the Brush prefix, e.g. BrushThunderbird is 1, named "Thunderbird", key "#C63914".
        /// </summary>
        public enum ScaleColor
        {         
            [EnumValueData(Name = "MonaLisa", KeyValue = "#FF9999")]
            BrushMonaLisa,

            [EnumValueData(Name = "Thunderbird", KeyValue = "#C63914")]
            BrushThunderbird,

            [EnumValueData(Name = "BlueChill", KeyValue = "#0F8393")]
            BrushBlueChill,

            [EnumValueData(Name = "ClayCreek", KeyValue = "#918657")]
            BrushClayCreek,

            [EnumValueData(Name = "Kimberly", KeyValue = "#606093")]
            BrushKimberly,

            [EnumValueData(Name = "ChestnutRose", KeyValue = "#C9645D")]
            ChestnutRose,

            [EnumValueData(Name = "BurntUmber", KeyValue = "#902434")]
            BrushBurntUmber,

            [EnumValueData(Name = "Tradewind", KeyValue = "#6ABBAB")]
            BrushTradewind,

            [EnumValueData(Name = "EarlsGreen", KeyValue = "#C2C330")]
            BrushEarlsGreen,

            [EnumValueData(Name = "GreenPea", KeyValue = "#1A5859")]
            BrushGreenPea,

            [EnumValueData(Name = "Cabaret", KeyValue = "#D3406D")]
            BrushCabaret,

            [EnumValueData(Name = "Russett", KeyValue = "#775B5F")]
            BrushRussett,

            [EnumValueData(Name = "HippieGreen", KeyValue = "#597F53")]
            BrushHippieGreen,

            [EnumValueData(Name = "RawSienna", KeyValue = "#D38646")]
            BrushRawSienna,

            [EnumValueData(Name = "HoneyFlower", KeyValue = "#621672")]
            BrushHoneyFlower
        }
        #endregion

        #region [COMPIANCE TEMPLATE MAINTAINER]
        /// <summary>
        /// Names spell out which date is meant, while KeyValues are upper-case codes such as
        /// "VESSEL_SIGN_ON" for VesselSignOn, which is 2.
        /// </summary>
        public enum EventType
        {
            [EnumValueData(Name = "Date the crew joined the company", KeyValue = "COMPANY_JOIN")]
            CompanyJoin,

            [EnumValueData(Name = "Date of the crew member's first vessel join", KeyValue = "FIRST_VESSEL_JOIN")]
            FirstVesselJoin,

            [EnumValueData(Name = "Date the crew member signs on to the vessel", KeyValue = "VESSEL_SIGN_ON")]
            VesselSignOn
        }

        /// <summary>
        /// KeyValues are single letters D, W and M, so Week has numeric value 1 but key "W"; the
        /// trailing comma after Month adds no member.
        /// </summary>
        public enum PeriodUnit
        {
            [EnumValueData(Name = "Days", KeyValue = "D")]
            Day,

            [EnumValueData(Name = "Weeks", KeyValue = "W")]
            Week,

            [EnumValueData(Name = "Months", KeyValue = "M")]
            Month,        
        }
        #endregion
     
        #region [CREW HOB MASTER RULE MAINTAINER]
        /// <summary>
        /// KeyValues count from "1" while numeric values count from 0, so Active is 1 as an int but
        /// "2" as its key.
        /// </summary>
        public enum CrweHOBMasterRuleStatus
        {
            [EnumValueData(Name = "All", KeyValue = "1")]
            All,

            [EnumValueData(Name = "Active", KeyValue = "2")]
            Active,

            [EnumValueData(Name = "Inactive", KeyValue = "3")]
            Inactive,
        }
        #endregion

        #region [CREW STL TYPE]
        /// <summary>
        /// The same offset holds here: Active is 0 with key "1", and Historic is 1 with key "2".
        /// </summary>
        public enum CrweSTLType
        {
            [EnumValueData(Name = "Active", KeyValue = "1")]
            Active,

            [EnumValueData(Name = "Historic", KeyValue = "2")]
            Historic
        }
        #endregion

        #region [AttributeMaintainerStatusFilter]
        /// <summary>
        /// The explicit values 0 and 1 equal the defaults C# would assign in this order, but they
        /// keep those numbers fixed even if the members are reordered.
        /// </summary>
        public enum AttributeMaintainerStatusFilter
        {
            [EnumValueData(Name = "Active", KeyValue = "Active")]
            Active = 0,

            [EnumValueData(Name = "Inactive", KeyValue = "Inactive")]
            Inactive = 1
        }
        #endregion

        #region [CompliancePopupActionType]
        /// <summary>
        /// Add, Remove and Close are 0, 1 and 2, and each KeyValue repeats its member name.
        /// </summary>
        public enum CompliancePopupActionType
        {
            [EnumValueData(Name = "Add", KeyValue = "Add")]
            Add,

            [EnumValueData(Name = "Remove", KeyValue = "Remove")]
            Remove,

            [EnumValueData(Name = "Close", KeyValue = "Close")]
            Close
        }
        #endregion
    
        #region [ComplianceTemplateMaintainerStatusFilter]
        /// <summary>
        /// Same shape and values as AttributeMaintainerStatusFilter but a distinct type, so a value
        /// of one cannot be assigned to the other without a cast.
        /// </summary>
        public enum ComplianceTemplateMaintainerStatusFilter
        {
            [EnumValueData(Name = "Active", KeyValue = "Active")]
            Active = 0,

            [EnumValueData(Name = "Inactive", KeyValue = "Inactive")]
            Inactive = 1
        }
        #endregion

        #region [PreferredNationalities]
        /// <summary>
        /// KeyValues are three-letter ISO 3166 country codes while Name is the nationality
        /// adjective, e.g. Latvian pairs with "LVA"; Filipino is 0 and Polish is 5.
        /// </summary>
        public enum PreferredNationalities
        {
            [EnumValueData(Name = "Filipino", KeyValue = "PHL")]
            Filipino,

            [EnumValueData(Name = "Indian", KeyValue = "IND")]
            Indian,

            [EnumValueData(Name = "Latvian", KeyValue = "LVA")]
            Latvian,

            [EnumValueData(Name = "Russian", KeyValue = "RUS")]
            Russian,

            [EnumValueData(Name = "Ukrainian", KeyValue = "UKR")]
            Ukrainian,

            [EnumValueData(Name = "Polish", KeyValue = "POL")]
            Polish
        }
        #endregion
    }
}
