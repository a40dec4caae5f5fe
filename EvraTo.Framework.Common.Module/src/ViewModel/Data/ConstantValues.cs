/*
 * Shared compile-time constants for the module: string keys, status codes with their display
 * texts, messages and format strings, numeric upper limits, hour labels and registry path pieces.
 * The class holds no state or logic. Because every member is `const`, each value is copied into
 * the calling assembly when it is built, so changing one only takes effect in callers once they
 * are rebuilt.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public static class ConstantValues
    {
        /// <summary>
        /// Each of these keys holds exactly its own identifier as its value, so renaming the
        /// constant leaves the string unchanged, but editing the value changes what every caller
        /// compares against.
        /// </summary>
        public const string MainGeneratorMonthlyPerformanceOverHulDetailToken = "MainGeneratorMonthlyPerformanceOverHulDetailToken";
        public const string MeasuringPeriod = "MeasuringPeriod";
        public const string PropellerPitch = "PropellerPitch";
        public const string CalculateEngineDistance = "CalculateEngineDistance";
        public const string CalculateSlip = "CalculateSlip";
        public const string RefreshMeasuringPeriod = "RefreshMeasuringPeriod";
        public const int NegativeConstant = -1;
        /// <summary>
        /// Compass directions as single uppercase letters; a string comparison against a lowercase
        /// letter will not match.
        /// </summary>
        public const string North = "N";
        public const string South = "S";
        public const string East = "E";
        public const string West = "W";
        public const string NonPOInvoiceCount = "NonPOInvoiceCount";
        public const string ApproveFromNonPO = "ApproveFromNonPO";
        public const string RollbackFromAp = "RollbackFromAp";
        public const string ActiveStatusDescription = "Active";
        public const string InActiveStatusDescription = "InActive";
        /// <summary>
        /// "A" is also the value of DefaultEntityAccountingCompanyType and ApprovedStatusCode, so
        /// these three cannot be told apart by value alone.
        /// </summary>
        public const string ActiveStatusId = "A";
        public const string InActiveStatusId = "I";
        public const string EntityConstant = "Entity";
        public const string DefaultEntityAccountingCompanyType = "A";
        public const string LinkedUnlinkedCreditToken = "Linked Unlinked Credit Note";
        public const string GetAuthorisationPendingInvoices = "Get Authorisation Pending Invoices";
        /// <summary>
        /// Lowercase word fragments rather than whole messages.
        /// </summary>
        public const string DocumentUploadFailed = "failed";
        public const string DocumentUploadSuccess = "successfully";
        public const string ReferenceNumber = "Ref. Number";
        public const string GlasgowCompanyLocationCode = "GLAS";
        /// <summary>
        /// Composite format string with one {0} placeholder; string.Format with no argument for it
        /// throws FormatException.
        /// </summary>
        public const string EANNoURL = "https://www.barcodelookup.com/{0}";
        /// <summary>
        /// The byte and uint types fix the ranges: byte holds 0 to 255 and uint cannot be negative.
        /// </summary>
        public const byte ExposureHours = 24;
        public const uint ExposureCalcHours = 1000000;
        public const byte ExposureCrewDefault = 20;
        public const int DocumentAboutToExpireDays = 90;
        public const string CrewManagementSystemAreaId = "OMV003";
        public const string ReportLight = "ReportLight";
        public const string DynamicReportParameter = "DynamicReportParameter";
        public const string NoRecordsFound = "No Records Found.";

        /// <summary>
        /// Three codes that share a prefix and differ only in the final digit.
        /// </summary>
        public const string ReportTypeDataBound = "VSHP00000001";
        public const string ReportTypeUnbound = "VSHP00000002";
        public const string ReportTypeUIBound = "VSHP00000003";

        /// <summary>
        /// The 24 hour labels from "00" to "23", each padded to two digits, the same as
        /// hour.ToString("00") for 0 to 23.
        /// </summary>
        public const string Hour00 = "00";
        public const string Hour01 = "01";
        public const string Hour02 = "02";
        public const string Hour03 = "03";
        public const string Hour04 = "04";
        public const string Hour05 = "05";
        public const string Hour06 = "06";
        public const string Hour07 = "07";
        public const string Hour08 = "08";
        public const string Hour09 = "09";
        public const string Hour10 = "10";
        public const string Hour11 = "11";
        public const string Hour12 = "12";
        public const string Hour13 = "13";
        public const string Hour14 = "14";
        public const string Hour15 = "15";
        public const string Hour16 = "16";
        public const string Hour17 = "17";
        public const string Hour18 = "18";
        public const string Hour19 = "19";
        public const string Hour20 = "20";
        public const string Hour21 = "21";
        public const string Hour22 = "22";
        public const string Hour23 = "23";

        /// <summary>
        /// Opacity on a 0 to 1 scale.
        /// </summary>
        public const double MapPolygonOpacity = 0.6;
        public const string ConstantValueAll = "ALL";
        public const string Deleted = "Deleted";
        public const string DeletedStatusCode = "D";
        public const string ApprovedStatusCode = "A";
        public const string ApprovalPendingStatusCode = "AP";
        public const string ReopenStatusCode = "RO";
        public const string PendingStatusCode = "P";
        /// <summary>
        /// The m suffix makes this a decimal literal: twelve integer digits and three decimal
        /// places.
        /// </summary>
        public const decimal MaxDischargeQuantity = 999999999999.999m;
        /// <summary>
        /// The string form of MaxTankQuantity with three decimals; the two values have to be
        /// changed together.
        /// </summary>
        public const string MaxTankQuantityValue = "999999.000";
        public const decimal MaxTankQuantity = 999999.000m;
        public const decimal MaxWindSpeed = 99.99m;
        public const decimal MaxTotalDistanceOfPortEvents = 9999.99m;
        public const decimal MaxDistanceSailed = 600m;
        public const decimal MaxLabSulphurPrecentageForBunker = 9999.99m;
        public const string OfficesStringFormat = "{0} Office(s)";
        public const string PCInventoryRegistry = @"SOFTWARE\Shipsure";
        public const string PCInventoryRegistryKeyName = "PcInventoryId";
        public const string PCInventoryRegistrySubKeyName = @"Shipsure";
        public const string PCInventoryRegistryKeyNameForDelete = @"SOFTWARE\";
        public const string RefreshSeafarerRecovery = "RefreshSeafarerRecovery";
        public const string IndexString = "index";
        public const string PrintString = "print";
        /// <summary>
        /// Four-character all-zero code kept as a string, so leading zeros are preserved.
        /// </summary>
        public const string ZeroCoyId = "0000";
    }
}
