/*
 * Holds the string values the HazOcs module shares, so separate pieces of code use one spelling
 * for each. Most are const and get copied into each caller at build time, so changing one needs
 * every user rebuilt. Tec01 and UnlinkDefect are static fields instead, read at run time and open
 * to reassignment.
 */
using System;

namespace EvraTo.Framework.HazOcs
{
    public static class Constant
    {
        /// <summary>
        /// The Refresh values hold their own member names, while many of the entries after them
        /// hold spaced text that differs from the name.
        /// </summary>
        public const string RefreshInjuryStatementListing = "RefreshInjuryStatementListing";
        
        public const string RefreshWitnessStatementListing = "RefreshWitnessStatementListing";

        public const string RefreshNotificationListing = "RefreshNotificationListing";

        public const string RefreshActionListing = "RefreshActionListing";

        public const string AddNotification = "Add Notification";

        public const string EditNotification = "Edit Notification";

        public const string Notification = "Notification";

        public const string CorrectionAction = "Correction Action";
        /// <summary>
        /// Unlike its neighbours, this is a static field and not const, so any code can change the
        /// text that every later reader sees.
        /// </summary>
        public static string Tec01 = "Technical Defect";
        public static string UnlinkDefect = "Unlink Defect";
        public const string AddCorrectionAction = "Add Correction Action";

        public const string EditCorrectionAction = "Edit Correction Action";

        public const string ViewCorrectionAction = "View Correction Action";

        public const string RefreshAfterClose = "RefreshAfterClose";

        public const string RefreshHazOcc = "RefreshHazOcc";

        public const string NavigateToAddDefect = "NavigateToAddDefect";

        public const string NavigateToHierarchyExplorer = "NavigateToHierarchyExplorer";

        public const string LocationOnboard = "Location Onboard";

        public const string LocationAshore = "Location Ashore";

        /// <summary>
        /// The value is just Description, not the member name.
        /// </summary>
        public const string ViewDescription = "Description";

        public const string ViewClosureComment = "Closure Comment";

        /// <summary>
        /// Anything matching on this sees FirstApprovalClosureComment, not the member name.
        /// </summary>
        public const string ViewHSEQManagerComments = "FirstApprovalClosureComment";

        /// <summary>
        /// Likewise this holds SecondApprovalClosureComment.
        /// </summary>
        public const string ViewFleetManagerComments = "SecondApprovalClosureComment";

        public const string UnlinkClaim = "Unlink Insurance Claim";

        /// <summary>
        /// From here to the end of the class, each value equals its member name exactly, e.g.
        /// VesselId holds VesselId.
        /// </summary>
        public const string IncidentId = "IncidentId";
        public const string VesselId = "VesselId";

        public const string FromDate = "FromDate";

        public const string ToDate = "ToDate";

        public const string TypeId = "TypeId";

        public const string IncidentSeverity = "IncidentSeverity";

        public const string HazzOccDetailsReport = "HazzOccDetailsReport";
        // Generate HazzOccDetails For Investigator Report
        public const string HazzOccInvestigatorsDetailsReport = "HazzOccInvestigatorsDetailsReport";

        public const string HazzOccDetailsPdfExcReport = "HazzOccDetailsPdfExcReport";

        public const string IsSeverityFilterAll = "IsSeverityFilterAll";

        public const string IsStatusFilterAll = "IsStatusFilterAll";

        public const string IsTypeFilterAll = "IsTypeFilterAll";

        public const string IncidentTypes = "IncidentTypes";

        public const string IncidentStatus = "IncidentStatus";

        public const string IncidentIds = "IncidentIds";

        public const string IncidentDeleted = "IncidentDeleted";

        public const string IncidentFilter = "IncidentFilter";
    }
}
