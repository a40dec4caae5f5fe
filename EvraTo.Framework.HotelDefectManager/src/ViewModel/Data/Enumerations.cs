namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    using System;
    using EvraTo.DataServices.Shared.DataAttributes;

    /// <summary>
    /// Class Enumerations.
    /// </summary>
    public static class Enumerations
    {
        /// <summary>
        /// Enum Criticality
        /// </summary>
        public enum Criticality
        {
            /// <summary>
            /// The All
            /// </summary>
            [EnumValueData(Name = "All", KeyValue = "-1")]
            All,

            /// <summary>
            /// The Yes
            /// </summary>
            [EnumValueData(Name = "Yes", KeyValue = "1")]
            Yes,
            /// <summary>
            /// The No
            /// </summary>
            [EnumValueData(Name = "No", KeyValue = "0")]
            No,
        }

        /// <summary>
        /// Enum DefectTypes
        /// </summary>
        public enum DefectTypes
        {
            /// <summary>
            /// The Other
            /// </summary>
            [EnumValueData(Name = "Other", KeyValue = "GLAS00000031")]
            Other,
        }



        /// <summary>
        /// Enum HotelDefectPriority
        /// </summary>
        public enum HotelDefectPriority
        {
            /// <summary>
            /// The All
            /// </summary>
            [EnumValueData(Name = "All", KeyValue = "1")]
            All,

            /// <summary>
            /// The Must Be Done
            /// </summary>
            [EnumValueData(Name = "Must Be Done", KeyValue = "2")]
            MustBeDone,
            /// <summary>
            /// The Recommend Done
            /// </summary>
            [EnumValueData(Name = "Recommend Done", KeyValue = "3")]
            RecommendDone,

            /// <summary>
            /// The Not Essential
            /// </summary>
            [EnumValueData(Name = "Not Essential", KeyValue = "4")]
            NotEssential
        }
        /// <summary>
        /// Enum HotelDefectResponsibility.
        /// </summary>
        public enum HotelDefectResponsibility
        {

            /// <summary>
            /// The DeckNavigation
            /// </summary>
            [EnumValueData(Name = "Deck/Navigation (Deck)", KeyValue = "1")]
            DeckNavigation,

            /// <summary>
            /// The ElectronicsCommunication
            /// </summary>
            [EnumValueData(Name = "Electronics & Communication (E/Radio)", KeyValue = "2")]
            ElectronicsCommunication,
            /// <summary>
            /// The Medical
            /// </summary>
            [EnumValueData(Name = "Medical", KeyValue = "3")]
            Medical,
        }
        /// <summary>
        /// Enum HotelDefectTypes.
        /// </summary>
        public enum HotelDefectTypes
        {

            /// <summary>
            /// The Recoverable
            /// </summary>
            [EnumValueData(Name = "Recoverable", KeyValue = "1")]
            Recoverable,

            /// <summary>
            /// The Non Recoverable
            /// </summary>
            [EnumValueData(Name = "Non Recoverable", KeyValue = "2")]
            NonRecoverable,
            /// <summary>
            /// The Faulty
            /// </summary>
            [EnumValueData(Name = "Faulty", KeyValue = "3")]
            Faulty,
            /// <summary>
            /// The Not Working
            /// </summary>
            [EnumValueData(Name = "Not Working", KeyValue = "4")]
            NotWorking,
        }

        /// <summary>
        /// Enum InventoryLocationConditionType
        /// </summary>
        public enum InventoryLocationConditionType
        {
            /// <summary>
            /// The New
            /// </summary>
            [EnumValueData(Name = "New", KeyValue = "SYST00000004")]
            New,
            /// <summary>
            /// The Reconditioned
            /// </summary>
            [EnumValueData(Name = "Reconditioned", KeyValue = "SYST00000005")]
            Reconditioned,
            /// <summary>
            /// The WrittenOff
            /// </summary>
            [EnumValueData(Name = "Written Off", KeyValue = "SYST00000006")]
            WrittenOff,
            /// <summary>
            /// The UsedOrNoValue
            /// </summary>
            [EnumValueData(Name = "Used (No Value)", KeyValue = "SYST00000015")]
            UsedOrNoValue
        }

        /// <summary>
        /// Enum JobType
        /// </summary>
        public enum JobType
        {
            /// <summary>
            /// The Overhaul
            /// </summary>
            [EnumValueData(Name = "Overhaul", KeyValue = "SYST00000021")]
            Overhaul,
        }

    }
}
