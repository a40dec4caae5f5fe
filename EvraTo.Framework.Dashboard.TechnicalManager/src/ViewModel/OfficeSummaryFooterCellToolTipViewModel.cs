/*
 * Holds one bindable value per footer-cell tooltip of the office summary grid. Each value lives in
 * a private backing field written through the base class Set, which is given a lambda naming the
 * property. Members never read one another, so no call order is needed. An instance reaches
 * OfficeSummaryDetailsViewModel through its OfficeSummaryFooterCellToolTip property. Every RAG and
 * trend tooltip here is named after the matching footer total there with ToolTip appended, keeping
 * its exact casing, while the extra Opex values have no such counterpart.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
    /// <summary>
    /// Tooltip texts and values of the footer cells of the office summary grid, one per KPI
    /// column, filled from the office rows whenever they are loaded or filtered.
    /// </summary>
    public class OfficeSummaryFooterCellToolTipViewModel : BaseViewModel
    {
        /// <summary>
        /// A string tooltip stays null until something assigns it, so a bound tooltip shows no text
        /// before the first fill. The backing field is declared after its property, a layout every
        /// member of this class follows.
        /// </summary>
        public string TotalCrewOverdueRAGToolTip
        {
            get { return _totalCrewOverdueRAGToolTip; }
            // Set gets both the property lambda and the field by reference, so storing the value
            // and announcing the change happen in one call. Writing the field directly would
            // bypass Set, and bindings would not be told the tooltip changed.
            set { Set(() => TotalCrewOverdueRAGToolTip, ref _totalCrewOverdueRAGToolTip, value); }
        }
        private string _totalCrewOverdueRAGToolTip;

        public string TotalCrewOverdueTrendToolTip
        {
            get { return _totalCrewOverdueTrendToolTip; }
            set { Set(() => TotalCrewOverdueTrendToolTip, ref _totalCrewOverdueTrendToolTip, value); }
        }
        private string _totalCrewOverdueTrendToolTip;

        public string TotalCriticalPmsRAGToolTip
        {
            get { return _totalCriticalPmsRAGToolTip; }
            set { Set(() => TotalCriticalPmsRAGToolTip, ref _totalCriticalPmsRAGToolTip, value); }
        }
        private string _totalCriticalPmsRAGToolTip;

        public string TotalCriticalPmsTrendToolTip
        {
            get { return _totalCriticalPmsTrendToolTip; }
            set { Set(() => TotalCriticalPmsTrendToolTip, ref _totalCriticalPmsTrendToolTip, value); }
        }
        private string _totalCriticalPmsTrendToolTip;

        public string TotalEmissionsRagToolTip
        {
            get { return _totalEmissionsRagToolTip; }
            set { Set(() => TotalEmissionsRagToolTip, ref _totalEmissionsRagToolTip, value); }
        }
        private string _totalEmissionsRagToolTip;

        public string TotalEmissionsTrendToolTip
        {
            get { return _totalEmissionsTrendToolTip; }
            set { Set(() => TotalEmissionsTrendToolTip, ref _totalEmissionsTrendToolTip, value); }
        }
        private string _totalEmissionsTrendToolTip;

        public string TotalFuelEfficiencyRAGToolTip
        {
            get { return _totalFuelEfficiencyRAGToolTip; }
            set { Set(() => TotalFuelEfficiencyRAGToolTip, ref _totalFuelEfficiencyRAGToolTip, value); }
        }
        private string _totalFuelEfficiencyRAGToolTip;

        public string TotalFuelEfficiencyTrendToolTip
        {
            get { return _totalFuelEfficiencyTrendToolTip; }
            set { Set(() => TotalFuelEfficiencyTrendToolTip, ref _totalFuelEfficiencyTrendToolTip, value); }
        }
        private string _totalFuelEfficiencyTrendToolTip;

        public string TotalLTIFRAGToolTip
        {
            get { return _totalLTIFRAGToolTip; }
            set { Set(() => TotalLTIFRAGToolTip, ref _totalLTIFRAGToolTip, value); }
        }
        private string _totalLTIFRAGToolTip;

        public string TotalLTIFTrendToolTip
        {
            get { return _totalLTIFTrendToolTip; }
            set { Set(() => TotalLTIFTrendToolTip, ref _totalLTIFTrendToolTip, value); }
        }
        private string _totalLTIFTrendToolTip;

        public string TotalMedicalIllnessRAGToolTip
        {
            get { return _totalMedicalIllnessRAGToolTip; }
            set { Set(() => TotalMedicalIllnessRAGToolTip, ref _totalMedicalIllnessRAGToolTip, value); }
        }
        private string _totalMedicalIllnessRAGToolTip;

        public string TotalMedicalIllnessTrendToolTip
        {
            get { return _totalMedicalIllnessTrendToolTip; }
            set { Set(() => TotalMedicalIllnessTrendToolTip, ref _totalMedicalIllnessTrendToolTip, value); }
        }
        private string _totalMedicalIllnessTrendToolTip;

        /// <summary>
        /// The off-hire pair is declared trend first, then RAG, unlike the other pairs. This has no
        /// effect on behaviour, since no member refers to another.
        /// </summary>
        public string TotalOffHireDaysTrendToolTip
        {
            get { return _totalOffHireDaysTrendToolTip; }
            set { Set(() => TotalOffHireDaysTrendToolTip, ref _totalOffHireDaysTrendToolTip, value); }
        }
        private string _totalOffHireDaysTrendToolTip;

        public string TotalOffHireRagToolTip
        {
            get { return _totalOffHireRagToolTip; }
            set { Set(() => TotalOffHireRagToolTip, ref _totalOffHireRagToolTip, value); }
        }
        private string _totalOffHireRagToolTip;

        public string TotalOmvFindingsRAGToolTip
        {
            get { return _totalOmvFindingsRAGToolTip; }
            set { Set(() => TotalOmvFindingsRAGToolTip, ref _totalOmvFindingsRAGToolTip, value); }
        }
        private string _totalOmvFindingsRAGToolTip;

        public string TotalOmvFindingsTrendToolTip
        {
            get { return _totalOmvFindingsTrendToolTip; }
            set { Set(() => TotalOmvFindingsTrendToolTip, ref _totalOmvFindingsTrendToolTip, value); }
        }
        private string _totalOmvFindingsTrendToolTip;

        public string TotalOmvRejectionsRagToolTip
        {
            get { return _totalOmvRejectionsRagToolTip; }
            set { Set(() => TotalOmvRejectionsRagToolTip, ref _totalOmvRejectionsRagToolTip, value); }
        }
        private string _totalOmvRejectionsRagToolTip;

        public string TotalOmvRejectionsTrendToolTip
        {
            get { return _totalOmvRejectionsTrendToolTip; }
            set { Set(() => TotalOmvRejectionsTrendToolTip, ref _totalOmvRejectionsTrendToolTip, value); }
        }
        private string _totalOmvRejectionsTrendToolTip;

        /// <summary>
        /// Unlike the text tooltips, the Opex budget is an int. It starts at 0, so an unfilled
        /// budget cannot be told apart from a budget of zero, and a binding that shows it as text
        /// must format a number.
        /// </summary>
        public int TotalOpexBudgetToolTip
        {
            get { return _totalOpexBudgetToolTip; }
            set { Set(() => TotalOpexBudgetToolTip, ref _totalOpexBudgetToolTip, value); }
        }
        private int _totalOpexBudgetToolTip;

        /// <summary>
        /// The Opex month is plain text, so whatever month format the tooltip shows is fixed by
        /// whoever assigns it, not by this class.
        /// </summary>
        public string TotalOpexMonthToolTip
        {
            get { return _totalOpexMonthToolTip; }
            set { Set(() => TotalOpexMonthToolTip, ref _totalOpexMonthToolTip, value); }
        }
        private string _totalOpexMonthToolTip;

        /// <summary>
        /// The Opex RAG tooltip is a nullable decimal, the same type as TotalOpexRAG on the details
        /// view model. A null here can therefore mean no value rather than zero.
        /// </summary>
        public decimal? TotalOpexRAGToolTip
        {
            get { return _totalOpexRAGToolTip; }
            set { Set(() => TotalOpexRAGToolTip, ref _totalOpexRAGToolTip, value); }
        }
        private decimal? _totalOpexRAGToolTip;

        /// <summary>
        /// Total and variance share the int type of the budget, so all three default to 0 and hold
        /// whole numbers only. Assigning a decimal amount needs an explicit cast, which drops the
        /// fraction; for example, 1250.75 becomes 1250.
        /// </summary>
        public int TotalOpexTotalToolTip
        {
            get { return _totalOpexTotalToolTip; }
            set { Set(() => TotalOpexTotalToolTip, ref _totalOpexTotalToolTip, value); }
        }
        private int _totalOpexTotalToolTip;

        public string TotalOpexTrendToolTip
        {
            get { return _totalOpexTrendToolTip; }
            set { Set(() => TotalOpexTrendToolTip, ref _totalOpexTrendToolTip, value); }
        }
        private string _totalOpexTrendToolTip;

        public int TotalOpexVarianceToolTip
        {
            get { return _totalOpexVarianceToolTip; }
            set { Set(() => TotalOpexVarianceToolTip, ref _totalOpexVarianceToolTip, value); }
        }
        private int _totalOpexVarianceToolTip;

        /// <summary>
        /// Like the Opex RAG, this value is a nullable decimal. Of the seven TotalOpex tooltips,
        /// three are int (budget, total, variance), two are nullable decimal (RAG, Wv) and two are
        /// strings (month, trend).
        /// </summary>
        public decimal? TotalOpexWvToolTip
        {
            get { return _totalOpexWvToolTip; }
            set { Set(() => TotalOpexWvToolTip, ref _totalOpexWvToolTip, value); }
        }
        private decimal? _totalOpexWvToolTip;

        /// <summary>
        /// The two over/under tooltips are strings, so whatever they show arrives already formatted
        /// as text. They are not numbers like the budget, total and variance above.
        /// </summary>
        public string TotalOverUnderBudgetToolTip
        {
            get { return _totalOverUnderBudgetToolTip; }
            set { Set(() => TotalOverUnderBudgetToolTip, ref _totalOverUnderBudgetToolTip, value); }
        }
        private string _totalOverUnderBudgetToolTip;

        public string TotalOverUnderWorstvesselOpexToolTip
        {
            get { return _totalOverUnderWorstvesselOpexToolTip; }
            set { Set(() => TotalOverUnderWorstvesselOpexToolTip, ref _totalOverUnderWorstvesselOpexToolTip, value); }
        }
        private string _totalOverUnderWorstvesselOpexToolTip;

        /// <summary>
        /// The overdue inspection RAG and overdue technical inspection trend tooltips are worded
        /// differently. Each copies its footer total on the details view model:
        /// TotalOverdueInspectionsRag and TotalOverdueTechnicalInspectionTrend.
        /// </summary>
        public string TotalOverdueInspectionsRagToolTip
        {
            get { return _totalOverdueInspectionsRagToolTip; }
            set { Set(() => TotalOverdueInspectionsRagToolTip, ref _totalOverdueInspectionsRagToolTip, value); }
        }
        private string _totalOverdueInspectionsRagToolTip;

        public string TotalOverdueTechnicalInspectionTrendToolTip
        {
            get { return _totalOverdueTechnicalInspectionTrendToolTip; }
            set { Set(() => TotalOverdueTechnicalInspectionTrendToolTip, ref _totalOverdueTechnicalInspectionTrendToolTip, value); }
        }
        private string _totalOverdueTechnicalInspectionTrendToolTip;

        public string TotalPSCDeficienciesRAGToolTip
        {
            get { return _totalPSCDeficienciesRAGToolTip; }
            set { Set(() => TotalPSCDeficienciesRAGToolTip, ref _totalPSCDeficienciesRAGToolTip, value); }
        }
        private string _totalPSCDeficienciesRAGToolTip;

        public string TotalPSCDeficienciesTrendToolTip
        {
            get { return _totalPSCDeficienciesTrendToolTip; }
            set { Set(() => TotalPSCDeficienciesTrendToolTip, ref _totalPSCDeficienciesTrendToolTip, value); }
        }
        private string _totalPSCDeficienciesTrendToolTip;

        public string TotalPSCDetentionsTrendToolTip
        {
            get { return _totalPSCDetentionsTrendToolTip; }
            set { Set(() => TotalPSCDetentionsTrendToolTip, ref _totalPSCDetentionsTrendToolTip, value); }
        }
        private string _totalPSCDetentionsTrendToolTip;

        /// <summary>
        /// PSC detentions mixes casings, PscDetentionsRag here and PSCDetentionsTrend above, again
        /// copying the footer totals. Any reference must use this exact casing, as C# member names
        /// are case sensitive.
        /// </summary>
        public string TotalPscDetentionsRagToolTip
        {
            get { return _totalPscDetentionsRagToolTip; }
            set { Set(() => TotalPscDetentionsRagToolTip, ref _totalPscDetentionsRagToolTip, value); }
        }
        private string _totalPscDetentionsRagToolTip;

        /// <summary>
        /// This pair matches TotalRention and TotalRentionTrend on the details view model.
        /// TotalRention is the one total there whose name carries no RAG suffix, and this tooltip
        /// follows it.
        /// </summary>
        public string TotalRentionToolTip
        {
            get { return _totalRentionToolTip; }
            set { Set(() => TotalRentionToolTip, ref _totalRentionToolTip, value); }
        }
        private string _totalRentionToolTip;

        public string TotalRentionTrendToolTip
        {
            get { return _totalRentionTrendToolTip; }
            set { Set(() => TotalRentionTrendToolTip, ref _totalRentionTrendToolTip, value); }
        }
        private string _totalRentionTrendToolTip;

        public string TotalRightShipRAGToolTip
        {
            get { return _totalRightShipRAGToolTip; }
            set { Set(() => TotalRightShipRAGToolTip, ref _totalRightShipRAGToolTip, value); }
        }
        private string _totalRightShipRAGToolTip;

        public string TotalRightShipTrendToolTip
        {
            get { return _totalRightShipTrendToolTip; }
            set { Set(() => TotalRightShipTrendToolTip, ref _totalRightShipTrendToolTip, value); }
        }
        private string _totalRightShipTrendToolTip;

        /// <summary>
        /// Serious incidents close the list. Like every measure here, they get a RAG and a trend
        /// tooltip only; no tooltip exists for red counts such as TotalSeriousIncidentsRed.
        /// </summary>
        public string TotalSeriousIncidentsRagToolTip
        {
            get { return _totalSeriousIncidentsRagToolTip; }
            set { Set(() => TotalSeriousIncidentsRagToolTip, ref _totalSeriousIncidentsRagToolTip, value); }
        }
        private string _totalSeriousIncidentsRagToolTip;

        public string TotalSeriousIncidentsTrendToolTip
        {
            get { return _totalSeriousIncidentsTrendToolTip; }
            set { Set(() => TotalSeriousIncidentsTrendToolTip, ref _totalSeriousIncidentsTrendToolTip, value); }
        }
        private string _totalSeriousIncidentsTrendToolTip;
    }
}
