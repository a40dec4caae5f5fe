/*
 * Defines enumerations whose members each carry a Name string and a KeyValue string through
 * EnumValueDataAttribute. Every member's numeric value follows its declaration order from zero and
 * has no link to its KeyValue, so reordering members changes their numbers but not their keys.
 * CorrectiveActionStatus carries no attributes, and COCFilter.None is the only COCFilter member
 * without one.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    public static class Enumerations
    {
        /// <summary>
        /// Each key is a fixed identifier separate from the Name text, so renaming a status leaves
        /// its key unchanged.
        /// </summary>
        public enum InspectionScreeningStatus
        {
            [EnumValueDataAttribute(Name = "Accepted", KeyValue = "SYST00000002")]
            Accepted,
            [EnumValueDataAttribute(Name = "Requested", KeyValue = "SYST00000004")]
            Requested,
            [EnumValueDataAttribute(Name = "Accepted Based on SIRE", KeyValue = "SYST00000010")]
            AcceptedBasedOnSire,
            [EnumValueDataAttribute(Name = "Rejected", KeyValue = "SYST00000011")]
            Rejected,
            [EnumValueDataAttribute(Name = "Deferred", KeyValue = "SYST00000012")]
            Deferred,
            [EnumValueDataAttribute(Name = "Other", KeyValue = "SYST00000013")]
            Other,
            [EnumValueDataAttribute(Name = "Pending", KeyValue = "SYST00000015")]
            Pending
        }


        public enum VesselCategories
        {
            /// <summary>
            /// The keys "1" to "3" are each one above the members' numeric values 0 to 2.
            /// </summary>
            [EnumValueDataAttribute(Name = "My Responsibilities", KeyValue = "1")]
            Responsibilities,
            [EnumValueDataAttribute(Name = "My Favourites", KeyValue = "2")]
            Favourites,
            [EnumValueDataAttribute(Name = "Offices", KeyValue = "3")]
            Offices
        }
        public enum AnalysisPSCFilters
        {
           
            /// <summary>
            /// Each key equals its Name word for word, spaces included.
            /// </summary>
            [EnumValueDataAttribute(Name = "Detained", KeyValue = "Detained")]
            Detained,
            [EnumValueDataAttribute(Name = "Refusal Access Issued", KeyValue = "Refusal Access Issued")]
            Refusal,
            [EnumValueDataAttribute(Name = "All Outstanding", KeyValue = "All Outstanding")]
            Outstanding,
            [EnumValueDataAttribute(Name = "Only Overdue", KeyValue = "Only Overdue")]
            Overdue,
          

        }

        /// <summary>
        /// Member names repeat their KeyValue text, so FindingCausationLookup.DCSA.ToString() gives
        /// "DCSA", the same text as its key.
        /// </summary>
        public enum FindingCausationLookup
        {
            [EnumValueDataAttribute(Name = "Substandard Acts", KeyValue = "DCSA")]
            DCSA,
            [EnumValueDataAttribute(Name = "Substandard Conditions", KeyValue = "DCSC")]
            DCSC,
            [EnumValueDataAttribute(Name = "Human Factors", KeyValue = "RCHF")]
            RCHF,
            [EnumValueDataAttribute(Name = "Job Factors", KeyValue = "RCJF")]
            RCJF,
            [EnumValueDataAttribute(Name = "Management Failure", KeyValue = "RCCMF")]
            RCCMF
        }


        public enum FindingsOtherQuestionLookup
        {
            [EnumValueDataAttribute(Name = "Others Substandard Act", KeyValue = "INCMAN000141")]
            OthersSubstandardAct,
            [EnumValueDataAttribute(Name = "Others Substandard conditions", KeyValue = "INCMAN000115")]
            OthersSubstandardConditions,
            [EnumValueDataAttribute(Name = "Others Human Factor", KeyValue = "INCMAN000119")]
            OthersHumanFactor,
            [EnumValueDataAttribute(Name = "Others Job Factor", KeyValue = "INCMAN000161")]
            OthersJobFactor,
            [EnumValueDataAttribute(Name = "Others Management Failure", KeyValue = "INCMAN000168")]
            OthersManagementFailure,
        }
        public enum Criticality
        {
            /// <summary>
            /// All uses the key "-1" while Yes and No use "1" and "0", so the keys do not follow
            /// the numeric values (All 0, Yes 1, No 2).
            /// </summary>
            [EnumValueDataAttribute(Name = "All", KeyValue = "-1")]
            All,
            [EnumValueDataAttribute(Name = "Yes", KeyValue = "1")]
            Yes,
            [EnumValueDataAttribute(Name = "No", KeyValue = "0")]
            No,
        }

        public enum COCFilter
        {
            /// <summary>
            /// KeyValue reads Constant.All, so this key is "All" and changes with that constant.
            /// </summary>
            [EnumValueDataAttribute(Name = "All", KeyValue = Constant.All)]
            All,
            [EnumValueDataAttribute(Name = "Open", KeyValue = "Open")]
            Open,
            [EnumValueDataAttribute(Name = "Expired", KeyValue = "Expired")]
            Expired,
            [EnumValueDataAttribute(Name = "Closed", KeyValue = "Closed")]
            Closed,
            /// <summary>
            /// None has no attribute, so there is neither a Name nor a KeyValue to read from it.
            /// </summary>
            None,
        }

        public enum OSFindingAdditionalColumns
        {
            /// <summary>
            /// Each key repeats its upper-case Name text exactly, slash and periods included.
            /// </summary>
            [EnumValueDataAttribute(Name = "TECHNICAL OFFICE", KeyValue = "TECHNICAL OFFICE")]
            TechnicalOffice,
            [EnumValueDataAttribute(Name = "TECHNICAL FLEET", KeyValue = "TECHNICAL FLEET")]
            TechnicalFleet,

            [EnumValueDataAttribute(Name = "CHAPTER/INSP. REF NO.", KeyValue = "CHAPTER/INSP. REF NO.")]
            ChapInspRefNo
        }

        public enum InspectionStatusFilter
        {
            [EnumValueDataAttribute(Name = "All", KeyValue = "AllInspections")]
            AllInspections,
            [EnumValueDataAttribute(Name = "Inspection With Finding Outstanding", KeyValue = "Outstanding")]
            Outstanding,
            [EnumValueDataAttribute(Name = "Inspection With Finding Overdue", KeyValue = "Overdue")]
            Overdue,
            /// <summary>
            /// PendingClosure's key is "Complete", which matches neither its Name nor its member
            /// name, so any match by key must use "Complete".
            /// </summary>
            [EnumValueDataAttribute(Name = "Pending Closure", KeyValue = "Complete")]
            PendingClosure,
            [EnumValueDataAttribute(Name = "Closed", KeyValue = "Closed")]
            Closed
        }
        public enum InspectionStatusPriority
        {
            [EnumValueDataAttribute(Name = "Internal Inspection", KeyValue = "I")]
            InternalInspection,
            [EnumValueDataAttribute(Name = "External Inspection", KeyValue = "E")]
            ExternalInspection,
            [EnumValueDataAttribute(Name = "Audit", KeyValue = "A")]
            Audit,
        }
        public enum QuarterList
        {
            /// <summary>
            /// The keys "1" to "4" are one above each member's numeric value, which starts at 0 for
            /// Quarter1.
            /// </summary>
            [EnumValueDataAttribute(Name = "Quarter 1", KeyValue = "1")]
            Quarter1,
            [EnumValueDataAttribute(Name = "Quarter 2", KeyValue = "2")]
            Quarter2,
            [EnumValueDataAttribute(Name = "Quarter 3", KeyValue = "3")]
            Quarter3,
            [EnumValueDataAttribute(Name = "Quarter 4", KeyValue = "4")]
            Quarter4,
        }

        /// <summary>
        /// With no attributes, ToString() returns the member names OPN, INP and CLS, and their
        /// numeric values are 0, 1 and 2.
        /// </summary>
        public enum CorrectiveActionStatus
        {
            OPN,
            INP,
            CLS,
        }
    }
}
