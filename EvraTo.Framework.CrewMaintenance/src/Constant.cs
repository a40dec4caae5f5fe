/*
 * Holds the crew maintenance module's shared constants in one static class, so callers refer to a
 * named value instead of repeating string literals. Most values are either display text with
 * spaces, such as "Add Section", or key-style names written without spaces, such as
 * "QuestionCellTemplate". The rest are two fixed identifier strings, a global settings key and a
 * numeric attachment size limit. The class has no state or behaviour, so nothing depends on the
 * order in which members are read.
 */
namespace EvraTo.Framework.CrewMaintenance
{
    /// <summary>
    ///  Constant
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// The add label
        /// </summary>
        public const string AddLabel = "Add";

        /// <summary>
        /// The edit label
        /// </summary>
        public const string EditLabel = "Edit";

        /// <summary>
        /// The save label
        /// </summary>
        public const string SaveLabel = "Save";
        /// <summary>
        /// The view label
        /// </summary>
        public const string ViewLabel = "View";

        /// <summary>
        /// The value equals the member name exactly, so any consumer that matches on this string
        /// depends on this exact spelling.
        /// </summary>
        public const string RefreshToken = "RefreshToken";

        /// <summary>
        /// The delete label
        /// </summary>
        public const string DeleteLabel = "Delete";

        /// <summary>
        /// The map rank label
        /// </summary>
        public const string MapRank = "Map Rank";

        /// <summary>
        /// The edit scale label
        /// </summary>
        public const string EditScaleLabel = "Edit Scale";

        /// <summary>
        /// The plus geometry
        /// </summary>
        public const string PlusGeometry = "PlusGeometry";
        /// <summary>
        /// The edit geometry
        /// </summary>
        public const string EditGeometry = "EditGeometry";
        /// <summary>
        /// The delete geometry
        /// </summary>
        public const string DeleteGeometry = "DeleteGeometry";
        /// <summary>
        /// The map geometry
        /// </summary>
        public const string MapGeometry = "MapGeometry";

        /// <summary>
        /// These seven values mix two kinds of string: the first two are key-style names without
        /// spaces, and the last five are user-facing captions such as "Edit Question".
        /// </summary>
        public const string QuestionCellTemplate = "QuestionCellTemplate";
        public const string DynamicColumnHeaderStyle = "DynamicColumnHeaderStyle";
        public const string ScaleLabel = "Scale";
        public const string AddFormLabel = "Add Form";
        public const string EditFormLabel = "Edit Form";
        public const string EditSectionLabel = "Edit Section";
        public const string EditQuestion = "Edit Question";

        /// <summary>
        /// This follows the same "...Geometry" naming as the other geometry keys, and its value is
        /// identical to its name.
        /// </summary>
        public const string PerformanceGeometry = "PerformanceGeometry";

        /// <summary>
        /// This is a fixed identifier literal, so it must be kept character-for-character; changing
        /// it changes what every caller compares against.
        /// </summary>
        public const string PersonSigningOffVesselId = "GLAS00000003";

        /// <summary>
        /// The following key-style values (UpdateCrewAppraisalStatus through AddEditAppraisal) all
        /// equal their member names, so renaming a member without updating its string keeps the old
        /// value.
        /// </summary>
        public const string UpdateCrewAppraisalStatus = "UpdateCrewAppraisalStatus";

        public const string TrainingNeedRecord = "TrainingNeedRecord";

        public const string GetAppraisal = "GetAppraisal";

        public const string GetAppraisalToken = "GetAppraisalToken";

        public const string GetOrSaveAutoAppraisal = "GetOrSaveAutoAppraisal";

        public const string ClosedAppraisalSystem = "ClosedAppraisalSystem";

        public const string ScaleGroupHeaderTemplate = "ScaleGroupHeaderTemplate";

        public const string AddSectionLabel = "Add Section";

        public const string AddEditSection = "AddEditSection";

        public const string AddSubSection = "Add Sub-Section";

        public const string EditSubSection = "Edit Sub-Section";

        public const string AddEditSubSection = "AddEditSubSection";

        public const string EditAppraisalLabel = "Edit Appraisal";

        public const string SaveReviewObjective = "SaveReviewObjective";

        public const string AddEditAppraisal = "AddEditAppraisal";

        public const string ViewAppraisalLabel = "View Appraisal";

        public const string AppraisalSystemLabel = "Appraisal System";

        /// <summary>
        /// This is a second fixed identifier literal with the same twelve-character shape as
        /// PersonSigningOffVesselId; it is a separate value and the two should not be swapped.
        /// </summary>
        public const string ClientCategoryId = "GLAS00000024";

        /// <summary>
        /// The title and description strings are plain display text, so editing them only changes
        /// the wording shown to users.
        /// </summary>
        public const string RunOptimiserDefaultValuesMaintainerViewTitle = "Optimiser Controlling Parameter";
        public const string RunOptimiserDefaultValuesMaintainerViewDescription = "Maintaining default Value of run optimiser";

        public const string RecruitmentCostMaintainerStartTitle = "Recruitment Cost Maintainer";
        public const string AddRecruitmentCost = "Add Rank Recruitment Cost";
        public const string EditRecruitmentCost = "Edit Rank Recruitment Cost";
        /// <summary>
        /// This is a full sentence, unlike the short labels around it.
        /// </summary>
        public const string RankRecruitmentCostupdated = "Recruitment cost for rank got updated.";

        public const string RefreshLabel = "Refresh";

        /// <summary>
        /// The value is key-style text with no spaces, unlike the caption strings nearby.
        /// </summary>
        public const string CrewRecruitmentCell = "CrewRecruitmentCell";

        /// <summary>
        /// The document add.
        /// </summary>
        public const string DocumentAdd = "DocumentAdd";

        /// <summary>
        /// The attachment maximum upload size.
        /// </summary>
        public const double AttachmentMaximumUploadSize = 2 * 1024 * 1024; // 2 MB

 

        /// <summary>
        /// The all assigned coys.
        /// </summary>
        public const string AllAssignedCoys = "All Assigned Coys";

        /// <summary>
        /// The compliance template.
        /// </summary>
        public const string ComplianceTemplate = "ComplianceTemplate";

        /// <summary>
        /// The port to airport mapping.
        /// </summary>
        public const string PortToAirportMapping = "Map Port To Airport";

        /// <summary>
        /// The mapped airport.
        /// </summary>
        public const string MappedAirport = "Mapped Airport";

        public const string EditAttribute = "Edit Attribute";

        /// <summary>
        /// Because nameof is used, the value is "PayScaleHeaderId", and renaming the member also
        /// changes the string itself.
        /// </summary>
        public const string PayScaleHeaderId = nameof(PayScaleHeaderId);

        /// <summary>
        /// The value is produced by nameof, so it always matches the member name.
        /// </summary>
        public const string DepartureCountryAdded = nameof(DepartureCountryAdded);

        public const string DestinationCountryAdded = nameof(DestinationCountryAdded);

        /// <summary>
        /// The settings key is kept as an exact literal, including its underscores and casing, so
        /// it must match the stored key character for character.
        /// </summary>
        public const string CrewExpenseMaxPayOutGlobalSettingsKey = "GBL_Crew_Expense_Maximum_USD_Payout";

        /// <summary>
        /// Despite the "Cell" suffix in its name, the value is the display text "All Nationality".
        /// </summary>
        public const string AllNationalityCell = "All Nationality";

        public const string AllWages = "All Wages";

        public const string RefreshWageScaleDetail = "RefreshWageScaleDetail";
        /// <summary>
        /// The copy label
        /// </summary>
        public const string CopyLabel = "Copy";

        /// <summary>
        /// The copy geometry
        /// </summary>
        public const string CopyGeometry = "CopyGeometry";

        /// <summary>
        /// This is a caption used alongside CopyLabel and CopyGeometry.
        /// </summary>
        public const string CopyWageScale = "Copy Wage Scale";

        public const string MapRankEquivalentLabel = "Rank Equivalent";

        /// <summary>
        /// The tooltip text is deliberately different from the label "Rank Equivalent", so the two
        /// strings should be changed independently.
        /// </summary>
        public const string MapRankEquivalentTooltip = "Payscale Rank Equivalents";
    }
}
