/*
 * Holds the gross payroll field captions as pairs: a const string whose value is the exact name of
 * a read-only static property, and that property, which returns the English text. Because the
 * consts are compile-time constants they can be passed as attribute arguments, and a lookup by
 * name then reaches the matching getter. The entries fall into one group caption, a set of full
 * field names and a set of short names. Most short names repeat the text of their full
 * counterpart.
 */
namespace EvraTo.Framework.Resource.Resources
{
    /// <summary>
    /// Display names of the gross payroll fields. Each constant names the static property that holds
    /// its text, so that it serves both as an attribute argument and as a Display resource key.
    /// </summary>
    public static class GPYRStringResources
    {
        /// <summary>
        /// The value must spell the Text property's name exactly, including case; renaming either
        /// side alone leaves the key pointing at a property that does not exist.
        /// </summary>
        public const string UIGroup_PayrollOTHoursDetails = "UIGroup_PayrollOTHoursDetailsText";

        public static string UIGroup_PayrollOTHoursDetailsText => "Payroll OT Hours Details";

        /// <summary>
        /// Full names start here, one pair per field in alphabetical order of the key. Const values
        /// are embedded into every assembly that compiles against them, so a changed key string
        /// takes effect there only after those assemblies are rebuilt.
        /// </summary>
        public const string UIName_AstsId = "UIName_AstsIdText";

        public static string UIName_AstsIdText => "Asts Id";

        public const string UIName_CcdId = "UIName_CcdIdText";

        public static string UIName_CcdIdText => "Ccd Id";

        public const string UIName_CrewForename = "UIName_CrewForenameText";

        public static string UIName_CrewForenameText => "Crew Forename";

        public const string UIName_CrewPcn = "UIName_CrewPcnText";

        public static string UIName_CrewPcnText => "Crew Pcn";

        public const string UIName_CrewSurname = "UIName_CrewSurnameText";

        public static string UIName_CrewSurnameText => "Crew Surname";

        public const string UIName_CrwId = "UIName_CrwIdText";

        public static string UIName_CrwIdText => "Crw Id";

        public const string UIName_DepartmentName = "UIName_DepartmentNameText";

        public static string UIName_DepartmentNameText => "Department Name";

        public const string UIName_DepartmentShortCode = "UIName_DepartmentShortCodeText";

        public static string UIName_DepartmentShortCodeText => "Department Short Code";

        /// <summary>
        /// This flag's full name pairs with UIShortName_PayrollOTHoursIsSyncedInPayroll at the end
        /// of the class, not with a Common-prefixed key as most fields do.
        /// </summary>
        public const string UIName_IsSyncedInPayroll = "UIName_IsSyncedInPayrollText";

        public static string UIName_IsSyncedInPayrollText => "Is Synced In Payroll";

        public const string UIName_NatDescription = "UIName_NatDescriptionText";

        public static string UIName_NatDescriptionText => "Nat Description";

        public const string UIName_NatId = "UIName_NatIdText";

        public static string UIName_NatIdText => "Nat Id";

        /// <summary>
        /// GPY and TA stay in the text as written; the hours and minutes fields each have a short
        /// name further down with the same text and without the Common prefix.
        /// </summary>
        public const string UIName_OtHoursGPY = "UIName_OtHoursGPYText";

        public static string UIName_OtHoursGPYText => "Ot Hours GPY";

        public const string UIName_OtMinutesTA = "UIName_OtMinutesTAText";

        public static string UIName_OtMinutesTAText => "Ot Minutes TA";

        /// <summary>
        /// Its short counterpart further down returns Overtimerate as one word, the only full and
        /// short pair whose texts differ.
        /// </summary>
        public const string UIName_OvertimeRate = "UIName_OvertimeRateText";

        public static string UIName_OvertimeRateText => "Overtime Rate";

        public const string UIName_PalIdStatus = "UIName_PalIdStatusText";

        public static string UIName_PalIdStatusText => "Pal Id Status";

        public const string UIName_PbsId = "UIName_PbsIdText";

        public static string UIName_PbsIdText => "Pbs Id";

        public const string UIName_PpcId = "UIName_PpcIdText";

        public static string UIName_PpcIdText => "Ppc Id";

        public const string UIName_PpiId = "UIName_PpiIdText";

        public static string UIName_PpiIdText => "Ppi Id";

        public const string UIName_RankDescription = "UIName_RankDescriptionText";

        public static string UIName_RankDescriptionText => "Rank Description";

        public const string UIName_RankShortCode = "UIName_RankShortCodeText";

        public static string UIName_RankShortCodeText => "Rank Short Code";

        public const string UIName_RnkId = "UIName_RnkIdText";

        public static string UIName_RnkIdText => "Rnk Id";

        public const string UIName_SetId = "UIName_SetIdText";

        public static string UIName_SetIdText => "Set Id";

        /// <summary>
        /// Short names start here and follow the same const-to-property rule; each returns its own
        /// literal, so editing a full name's text leaves the short name unchanged, and the reverse.
        /// </summary>
        public const string UIShortName_CommonAstsId = "UIShortName_CommonAstsIdText";

        public static string UIShortName_CommonAstsIdText => "Asts Id";

        public const string UIShortName_CommonCcdId = "UIShortName_CommonCcdIdText";

        public static string UIShortName_CommonCcdIdText => "Ccd Id";

        public const string UIShortName_CommonCrewForename = "UIShortName_CommonCrewForenameText";

        public static string UIShortName_CommonCrewForenameText => "Crew Forename";

        public const string UIShortName_CommonCrewPcn = "UIShortName_CommonCrewPcnText";

        public static string UIShortName_CommonCrewPcnText => "Crew Pcn";

        public const string UIShortName_CommonCrewSurname = "UIShortName_CommonCrewSurnameText";

        public static string UIShortName_CommonCrewSurnameText => "Crew Surname";

        public const string UIShortName_CommonCrwId = "UIShortName_CommonCrwIdText";

        public static string UIShortName_CommonCrwIdText => "Crw Id";

        public const string UIShortName_CommonDepartmentName = "UIShortName_CommonDepartmentNameText";

        public static string UIShortName_CommonDepartmentNameText => "Department Name";

        public const string UIShortName_CommonDepartmentShortCode = "UIShortName_CommonDepartmentShortCodeText";

        public static string UIShortName_CommonDepartmentShortCodeText => "Department Short Code";

        public const string UIShortName_CommonNatDescription = "UIShortName_CommonNatDescriptionText";

        public static string UIShortName_CommonNatDescriptionText => "Nat Description";

        public const string UIShortName_CommonNatId = "UIShortName_CommonNatIdText";

        public static string UIShortName_CommonNatIdText => "Nat Id";

        /// <summary>
        /// The lowercase r runs through both the key and the property name; a key spelled
        /// OvertimeRate, as in the full name, would find no property here.
        /// </summary>
        public const string UIShortName_CommonOvertimerate = "UIShortName_CommonOvertimerateText";

        public static string UIShortName_CommonOvertimerateText => "Overtimerate";

        public const string UIShortName_CommonPalIdStatus = "UIShortName_CommonPalIdStatusText";

        public static string UIShortName_CommonPalIdStatusText => "Pal Id Status";

        public const string UIShortName_CommonPbsId = "UIShortName_CommonPbsIdText";

        public static string UIShortName_CommonPbsIdText => "Pbs Id";

        public const string UIShortName_CommonPpcId = "UIShortName_CommonPpcIdText";

        public static string UIShortName_CommonPpcIdText => "Ppc Id";

        public const string UIShortName_CommonPpiId = "UIShortName_CommonPpiIdText";

        public static string UIShortName_CommonPpiIdText => "Ppi Id";

        public const string UIShortName_CommonRankDescription = "UIShortName_CommonRankDescriptionText";

        public static string UIShortName_CommonRankDescriptionText => "Rank Description";

        public const string UIShortName_CommonRankShortCode = "UIShortName_CommonRankShortCodeText";

        public static string UIShortName_CommonRankShortCodeText => "Rank Short Code";

        public const string UIShortName_CommonRnkId = "UIShortName_CommonRnkIdText";

        public static string UIShortName_CommonRnkIdText => "Rnk Id";

        public const string UIShortName_CommonSetId = "UIShortName_CommonSetIdText";

        public static string UIShortName_CommonSetIdText => "Set Id";

        /// <summary>
        /// The last three short names drop the Common prefix, so callers must use these exact keys;
        /// no Common-prefixed form of them is declared.
        /// </summary>
        public const string UIShortName_OtHoursGPY = "UIShortName_OtHoursGPYText";

        public static string UIShortName_OtHoursGPYText => "Ot Hours GPY";

        public const string UIShortName_OtMinutesTA = "UIShortName_OtMinutesTAText";

        public static string UIShortName_OtMinutesTAText => "Ot Minutes TA";

        /// <summary>
        /// The key adds a PayrollOTHours prefix that the full name's key lacks, while the text
        /// stays Is Synced In Payroll.
        /// </summary>
        public const string UIShortName_PayrollOTHoursIsSyncedInPayroll = "UIShortName_PayrollOTHoursIsSyncedInPayrollText";

        public static string UIShortName_PayrollOTHoursIsSyncedInPayrollText => "Is Synced In Payroll";
    }
}
