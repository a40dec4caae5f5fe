/*
 * Gathers constant strings for dashboard definition files, short data-set names, PSC type codes
 * and fixed titles. It holds no state and runs no code. Each dashboard path is a verbatim string
 * starting with ".\", so it is relative, and .NET resolves it against the process's current
 * directory rather than the executable's folder.
 */
namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    public static class ConstantValues
    {

        public const string CompanyType = "WARE";

        public const string IsnpMain_PSCDashboard = @".\Dashboards\DashboardInspPSC.xml";
        public const string IsnpMain_PSCDashboardSumm = @".\Dashboards\DashboardInspPSCSumm.xml";
        public const string IsnpMain_PSCDashboardCodes = @".\Dashboards\DashboardInspPSCCodes.xml";
        public const string IsnpMain_PSCDashboardPerf = @".\Dashboards\DashboardInspPSCPerf.xml";
        public const string IsnpMain_PSCDashboardCause = @".\Dashboards\DashboardInspPSCCause.xml";
        public const string IsnpMain_PSCRiskDashboard = @".\Dashboards\DsbBoardInspPSCRisk.xml";
        public const string IsnpMain_SIREDashboard = @".\Dashboards\DashboardInspSIRE.xml";
        public const string IsnpMain_SIRENatRatesDashboard = @".\Dashboards\DashboardInspSIRENatRates.xml";
        public const string IsnpMain_SIREPerfDashboard = @".\Dashboards\DashboardInspSIREPerf.xml";
      
        public const string IsnpMain_SIRERiskDashboard = @".\Dashboards\DashboardInspSIRERisk.xml";

        /// <summary>
        /// These short names are plain text keys whose values differ from their member names, so
        /// any search for them must use the value, not the identifier.
        /// </summary>
        public const string dsInspManPSCRpts = "PSCRpts";
        public const string InspMain_FleetVisitSummaryCargoVesselDashboard = @".\Dashboards\DsbInspFleetVisitSummaryCargoVessel.xml";

        public const string dsInspManPSCSysinfo = "PSCSysInfo";
        public const string dsInspManPSCActions = "PSCActions";
        public const string dsInspManPSCGroupCodes = "PSCGrpCodes";
        public const string dsInspManPSCGroupCodeBreakdowns = "PSCGrpCodesBrkDown";
        public const string dsInspManPSCCausations = "PSCCausations";
        public const string dsInspManSIRERpts = "SIRERpts";
        public const string dsInspManPSCRisks = "PSCRisks";

        /// <summary>
        /// PSC1B is a separate code from PSC1, yet a prefix test on "PSC1" matches both.
        /// </summary>
        public const string PSCSystemAreasType = "PSC3";
        public const string PSCActionType = "PSC2";
        public const string PSCGroupCodes = "PSC1";
        public const string PSCGroupCodesBreakdown = "PSC1B";

        
        public const string VettingSummaryTitle = "Vetting Summary";
        public const string VettingNationalityRatesTitle = "Nationality Breakdowns";
        public const string VettingPerformanceTitle = "Performance Data";
    }
}
