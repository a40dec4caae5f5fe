/*
 * Collects the module's fixed values in one place: strings used as keys and labels (parameter
 * names, view names, names ending in Geometry, cell template and style names, logbook status
 * words), a number format string and three decimal values. Other code reads them through the type
 * name, for example Constant.Remarks.
 */
namespace EvraTo.Framework.EngineLogBook
{
    /// <summary>
    /// Only const and static readonly members are declared, so no instance is ever needed to read
    /// them.
    /// </summary>
    public class Constant
    {
        #region ConstantVariables
        /// <summary>
        /// Custom .NET numeric format: at least one integer digit and up to two decimals with
        /// trailing zeros dropped, so 2.50m shows as 2.5, 2m as 2 and 3.456m as 3.46.
        /// </summary>
        public const string TwoDecimalsStringFormat = "0.##";
        public const string VesIdParameter = "VesId";
        public const string PropulsionTypeParameter = "PropulsionType";
        public const string ShaftGeneratorEquipment = "Shaft Generator Equipment";
        public const string PreviousOnHand = "Previous On Hand";
        public const string TotalOnHand = "Total On Hand";
        public const string EngineLogManageParameters = "EngineLogManageParameters";
        public const string OilyWaterSeparatorGeometry = "OilyWaterSeparatorGeometry";
        public const string IncineratorGeometry = "IncineratorGeometry";
        public const string SulphurEmissionControlAreaGeometry = "SulphurEmissionControlAreaGeometry";
        public const string Previous = "Previous";
        public const string Today = "Today";
        public const string SubmitLogBook = "SubmitLogBook";
        public const string LinkBilgeSludgeEventToken = "LinkBilgeSludgeEventToken";
        public const string LinkDrillCampaignHistoryDetail = "LinkDrillCampaignHistoryDetail";
        public const string IsChiefEngineerRemarks = "IsChiefEngineerRemarks";
        public const string IsTestingSafetyRemarks = "IsTestingSafetyRemarks";
        public const string Remarks = "Remarks";
        public const string TotalConsumed = "Total Consumed";
        public const string ELBAddTestView = "ELBAddTestView";
        public const string AddTest = "AddTest";
        public const string EditTest = "EditTest";
        public const string UpdateMECamshaftLubOilTank = "UpdateMECamshaftLubOilTank";
        public const string EnvironmentalManagementModuleName = "EnvironmentalManagement";
        public const string LogBookStatusPending = "Pending";
        public const string LogBookStatusCompleted = "Completed";
        public const string LogBookStatusApproved = "Approved";
        public const string FuelConsumptionParameterNumericCellTemplate = "FuelConsumptionParameterNumericCellTemplate";
        public const string FuelConsumptionParameterCellTemplate = "FuelConsumptionParameterCellTemplate";
        public const string GridViewCellCustomFuelConsumptionReadOnlyStyle = "GridViewCellCustomFuelConsumptionReadOnlyStyle";

        /// <summary>
        /// These are static readonly rather than const, so their values are read at run time and
        /// are not copied into calling code when it compiles. DecimalZero holds the same value as
        /// decimal.Zero.
        /// </summary>
        public static readonly decimal PointNine = 0.9m;
        public static readonly decimal OnePointOne = 1.1m;
        public static readonly decimal DecimalZero = 0;
        #endregion ConstantVariables

    }
}
