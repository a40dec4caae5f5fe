/*
 * Holds the string keys that gate gross payroll actions; a screen passes one to
 * CommonFunctions.GetSecurityAccessPermission, which asks the module service for the current
 * user's permission under the "GrossPayroll" module and returns its Permission flag. Most keys are
 * GUID strings, and five are "GrossPayroll." followed by the action name.
 */
namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// Security keys of the payroll actions, checked through CommonFunctions.GetSecurityAccessPermission.
    /// Each key is the one the other payroll screens check for the same action; an action no screen
    /// checks by key carries its own name until the security service is given a key for it.
    /// </summary>
    public static class ActionConstants
    {
        /// <summary>
        /// Keys are reached as ActionConstants.GrossPayroll.Name; being const, each value is copied
        /// into calling code when it is built, so changing one needs every caller in other
        /// assemblies rebuilt.
        /// </summary>
        public static class GrossPayroll
        {
            /// <summary>
            /// Single adjustment entry has its own key, separate from the bulk import and export
            /// keys further down, so each can be granted alone.
            /// </summary>
            public const string BtnAddAdjustments = "8449DE7C-CFB5-4997-B099-9E13E0DD9379";
            public const string BtnAddExtracrew = "76E9E5A3-0D25-4769-9124-DB23DFFE1021";
            /// <summary>
            /// The string goes to the security service as it stands, so the entry there has to
            /// carry this same text, spelling included.
            /// </summary>
            public const string BtnApplySeniorytRate = "GrossPayroll.BtnApplySeniorytRate";
            public const string BtnApprove = "E6867ACF-00DA-4369-A279-906BBFEA4052";
            public const string BtnBulkAddAdjustments = "C2B8F267-6466-4BFE-89FB-5A813095C28E";
            public const string BtnCloseCurrentPeriod = "FFF95229-FBEA-4765-8F73-14BDEFB7B13B";
            public const string BtnCreateMemo = "55EA275C-E933-444E-9E3F-49B0F4DB7FB7";
            public const string BtnCrewAllotmentSummary = "CB569201-F656-4FE1-88C9-94C07CBE4354";
            public const string BtnCrewLog = "69086D6F-D049-4F48-9EF7-4E03F2D9F917";
            public const string BtnDownloadCrewPortageBill = "74780B4D-D5CA-43B0-B967-A799E733AEE5";
            public const string BtnEarningDeductionSummary = "01FB1BBD-D05B-4579-B34F-315B2D439C57";
            public const string BtnEditInitialRollover = "9E3D445E-61AD-458A-BDFD-69156E0EE53F";
            public const string BtnEditOpeningBalance = "8489317C-F7C1-4AAF-9451-607243EFBF73";
            public const string BtnEditStaticInput = "85EBF9CF-0E26-4887-989E-5350F011E3AE";
            public const string BtnExcludeIncludeCrew = "945C8B2D-2DEE-4F0B-8DDC-22851962503D";
            public const string BtnExportBulkAdjustments = "BD153856-6859-4629-84AA-6C7EFF5F82D4";
            /// <summary>
            /// The multi-type export is checked under its own key, so rights to the single-type
            /// export on the line above do not extend to it.
            /// </summary>
            public const string BtnExportBulkAdjustmentsMultiType = "C1F89E78-50BE-47EC-99BD-D7CF67C9AA34";
            public const string BtnExportSeniorityRate = "GrossPayroll.BtnExportSeniorityRate";
            public const string BtnGeneratePayslip = "E70BC626-CC9F-4293-8892-21422CC170C0";
            public const string BtnImport = "1DD9369F-3842-4C8A-B8B0-244603219DB1";
            public const string BtnImportAllotments = "50BBCA11-6F03-4288-8338-3DE43D68E95D";
            public const string BtnImportBulkAdjustments = "165101DC-5435-4FE9-BA68-876D25917EE1";
            public const string BtnImportBulkAdjustmentsMultitype = "DD49F7B8-6097-4756-A468-D2A7ACDE58AA";
            public const string BtnImportExternalBulkAdjustment = "GrossPayroll.BtnImportExternalBulkAdjustment";
            public const string BtnImportExternalInitialBalance = "2B0AE063-7847-4A02-90A0-C9E43CFCCD0E";
            /// <summary>
            /// Sending the initial balance is keyed apart from importing it on the line above, so a
            /// user may be allowed one without the other.
            /// </summary>
            public const string BtnImportExternalSendInitialBalance = "4B51406D-3EF4-4ACF-BAC0-2DB3C9D8C51B";
            public const string BtnImportSeniorityRate = "GrossPayroll.BtnImportSeniorityRate";
            public const string BtnPostAllotments = "F058E434-1703-41C6-AEA2-5B665F5AAB9A";
            public const string BtnPostToAccount = "A6DEE024-32A2-4135-BF83-6FB8E8D8CF89";
            public const string BtnPushAllotmentToaps = "C5B1DCCF-F77A-4B49-88CB-217C16DD98C1";
            public const string BtnRegeneratecrewPayslip = "132DCD88-2D13-429D-81AB-1EC7EBA10AEB";
            /// <summary>
            /// Period-wide payslip regeneration has a key distinct from the single-crew one above.
            /// </summary>
            public const string BtnRegeneratePayPeriodpayslip = "B42B1A6F-EA05-4AB7-B2B1-A454ECDEBFAC";
            public const string BtnRemoveExtraCrew = "A99C8444-E0F2-4C4B-A63D-8D47AAE283FF";
            public const string BtnRerunCrew = "B13D04F6-9950-4C9D-A24F-57C59AC26BAF";
            public const string BtnResetCrew = "2BF6609A-F86B-42D6-AFF1-E2035F883CD4";
            public const string BtnResetPayrollPeriod = "F13E9CB1-EF1D-4262-BDE2-2EEB47853BA5";
            public const string BtnRollBackOffSigner = "2342ACC9-3346-485E-BEF3-1EE729C810EB";
            public const string BtnSendAllotments = "7478C731-06F9-4812-9511-99E50B742AA4";
            public const string BtnSendPortageBill = "811F092D-7435-4DF1-86A3-D533410AA85D";
            public const string BtnSendToMaster = "3A8CB487-A706-4088-BF4C-059351C2768A";
            public const string BtnSyncCrewList = "846D29CB-51BB-4049-AD88-8CD47A9F8AD6";
            public const string BtnSyncFromOnboard = "0E4FB2CB-5084-4F30-9FC8-2B8D9AA0B4DB";
            public const string BtnSyncTAOTHours = "GrossPayroll.BtnSyncTAOTHours";
            /// <summary>
            /// Unlocking a period is checked apart from closing it, so rights to close do not imply
            /// rights to reopen.
            /// </summary>
            public const string BtnUnlockCurrentPeroid = "213E952D-E831-48D3-B67F-6CD55CFC00BE";
            public const string BtnVesselLog = "93E6F2EA-98E0-4377-B3AE-A88862C740AE";
            public const string BtnViewCrewPayslip = "9FA0C16A-CE3F-4B9E-8E37-50A6E8162EAE";
            /// <summary>
            /// Viewing a crew payslip without a password is a separate key from the ordinary view
            /// above, so it can be withheld while plain viewing stays allowed.
            /// </summary>
            public const string BtnviewCrewPayslipWithoutPassword = "5E90BDF4-4F9A-4A7E-8015-10E1B943C060";
            public const string BtnViewCrewSummary = "8E5C1995-357B-4CAC-ADC8-104DE04AD6FD";
            /// <summary>
            /// The period-level no-password view likewise has its own key, independent of the
            /// crew-level one.
            /// </summary>
            public const string BtnviewPeriodPayslipWithoutPassword = "14E510FD-DEB1-4EE6-88D2-D9800907A378";
            public const string BtnViewTransaction = "133B9D5D-C489-4A48-B9D8-C47B0B3C539F";
        }
    }
}
