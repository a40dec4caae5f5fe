/*
 * Holds the measures of one office row in the technical manager office matrix as a data contract,
 * each sent under its property name, so renaming a property changes the wire name. RAG codes and
 * raw counts are plain ints, red and period totals are nullable ints, and averages, totals, trends
 * and prior trends are nullable decimals. Plain ints read 0 when missing from the payload and
 * nullable members read null, so only the nullable ones let a consumer tell a missing value from
 * zero. IsExpanded has no DataMember attribute, so it is not serialised and stays with the client.
 */
using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Dashboards.TechnicalManager
{
    /// <summary>
    /// One office row of the technical manager office matrix: the fleet KPI averages, trends,
    /// RAG values and red totals the dashboard service returns for the office.
    /// </summary>
    [DataContract]
    public class OfficeMatrixFleet : BaseViewModel
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Office { get; set; }
        /// <summary>
        /// OpexMonth is text, not a date, so comparing or ordering months needs it parsed first.
        /// </summary>
        [DataMember]
        public string OpexMonth { get; set; }
        /// <summary>
        /// These four RAG members are plain ints and read 0 when absent; SolmelixEmissionsRag below
        /// is a nullable decimal instead, so code handling all RAG values alike has to convert that
        /// one.
        /// </summary>
        [DataMember]
        public int SolmelixSeriousIncidentsRAG { get; set; }
        [DataMember]
        public int SolmelixOMRejectionsRAG { get; set; }
        [DataMember]
        public int SolmelixOverdueInspectionRAG { get; set; }
        [DataMember]
        public int SolmelixPSCDetentionsRAG { get; set; }
        /// <summary>
        /// Serious incidents and PSC detentions each come as a count plus an R3M companion, all
        /// four plain ints.
        /// </summary>
        [DataMember]
        public int SeriousIncidents { get; set; }
        [DataMember]
        public int SeriousIncidentsR3M { get; set; }
        [DataMember]
        public int PscDetentions { get; set; }
        [DataMember]
        public int PscDetentionsR3M { get; set; }
        /// <summary>
        /// Red totals, one per measure, nullable so an office without a value sends null rather
        /// than 0.
        /// </summary>
        [DataMember]
        public int? SolmelixLtifRedTotal { get; set; }
        [DataMember]
        public int? SolmelixOffHireRedTotal { get; set; }
        [DataMember]
        public int? SolmelixOmFindingsRedTotal { get; set; }
        [DataMember]
        public int? SolmelixOmRejectionsRedTotal { get; set; }
        [DataMember]
        public int? SolmelixOpexRedTotal { get; set; }
        [DataMember]
        public int? SolmelixOverdueInspectionRedTotal { get; set; }
        [DataMember]
        public int? SolmelixOverdueReliefsRedTotal { get; set; }
        [DataMember]
        public int? SolmelixPscDeficienciesRedTotal { get; set; }
        [DataMember]
        public int? SolmelixPscDetentionsRedTotal { get; set; }
        [DataMember]
        public int? SolmelixRightShipRedTotal { get; set; }
        [DataMember]
        public int? SolmelixSeriousIncidentsRedTotal { get; set; }
        /// <summary>
        /// Period totals: last month and last 3 months for each measure, and last 6 months for OM
        /// rejections only.
        /// </summary>
        [DataMember]
        public int? SolmelixOmRejectionsLastMonthTotal { get; set; }
        [DataMember]
        public int? SolmelixOmRejectionsLast3MonthsTotal { get; set; }
        [DataMember]
        public int? SolmelixOmRejectionsLast6MonthsTotal { get; set; }
        [DataMember]
        public int? SolmelixPscDetentionsLastMonthTotal { get; set; }
        [DataMember]
        public int? SolmelixPscDetentionsLast3MonthsTotal { get; set; }
        [DataMember]
        public int? SolmelixSeriousIncidentsLastMonthTotal { get; set; }
        [DataMember]
        public int? SolmelixSeriousIncidentsLast3MonthsTotal { get; set; }
        /// <summary>
        /// Overdue inspection totals in three bands named 05, 56 and 6Plus; the class does not add
        /// them up, so any overall figure is computed by the consumer.
        /// </summary>
        [DataMember]
        public int? SolmelixOverdueInspection05Total { get; set; }
        [DataMember]
        public int? SolmelixOverdueInspection56Total { get; set; }
        [DataMember]
        public int? SolmelixOverdueInspection6PlusTotal { get; set; }
        /// <summary>
        /// NumAffectedKpi and Trend are nullable ints, unlike the per-measure trends below, which
        /// are decimals.
        /// </summary>
        [DataMember]
        public int? NumAffectedKpi { get; set; }
        [DataMember]
        public int? Trend { get; set; }
        /// <summary>
        /// Averages and totals are nullable decimals; decimal holds base-10 figures exactly, so a
        /// value such as 0.1 picks up no binary rounding.
        /// </summary>
        [DataMember]
        public decimal? SolmelixMedicalIllnessRateAverage { get; set; }
        [DataMember]
        public decimal? SolmelixOpexVarianceTotal { get; set; }
        [DataMember]
        public decimal? SolmelixOverdueReliefsAverage { get; set; }
        [DataMember]
        public decimal? SolmelixCriticalPmsAverage { get; set; }
        /// <summary>
        /// The only RAG member typed as a nullable decimal; the four RAG members above are ints.
        /// </summary>
        [DataMember]
        public decimal? SolmelixEmissionsRag { get; set; }
        [DataMember]
        public decimal? SolmelixEmissionsAverage { get; set; }
        [DataMember]
        public decimal? ScoreRatio { get; set; }
        [DataMember]
        public decimal? SolmelixFuelEfficiencyAverage { get; set; }
        [DataMember]
        public decimal? SolmelixLtifAverage { get; set; }
        [DataMember]
        public decimal? SolmelixOffHireAverage { get; set; }
        [DataMember]
        public decimal? SolmelixOmFindingsAverage { get; set; }
        /// <summary>
        /// Actual and budget totals sit beside SolmelixOpexVarianceTotal, which arrives as its own
        /// member; the class does not derive it from these two.
        /// </summary>
        [DataMember]
        public decimal? SolmelixOpexActualTotal { get; set; }
        [DataMember]
        public decimal? SolmelixOpexBudgetTotal { get; set; }
        [DataMember]
        public decimal? SolmelixOpexWorstVesselOpenAverage { get; set; }
        [DataMember]
        public decimal? SolmelixOpexOfficeAverage { get; set; }
        [DataMember]
        public decimal? SolmelixOpexAverage { get; set; }
        [DataMember]
        public decimal? SolmelixPscDeficienciesAverage { get; set; }
        [DataMember]
        public decimal? SolmelixRetentionAverage { get; set; }
        [DataMember]
        public decimal? SolmelixRightShipAverage { get; set; }
        /// <summary>
        /// Every trend member from here down has a TrendPrior partner, so current and prior can be
        /// compared; for example a trend of 1.2 against a prior of 0.9 gives a difference of 0.3,
        /// and either being null leaves no comparison.
        /// </summary>
        [DataMember]
        public decimal? SolmelixCriticalPmsTrend { get; set; }
        [DataMember]
        public decimal? SolmelixCriticalPmsTrendPrior { get; set; }
        [DataMember]
        public decimal? SolmelixEmissionsTrend { get; set; }
        [DataMember]
        public decimal? SolmelixEmissionsTrendPrior { get; set; }
        [DataMember]
        public decimal? SolmelixFuelEfficiencyTrend { get; set; }
        [DataMember]
        public decimal? SolmelixFuelEfficiencyTrendPrior { get; set; }
        [DataMember]
        public decimal? SolmelixLtifTrend { get; set; }
        [DataMember]
        public decimal? SolmelixLtifTrendPrior { get; set; }
        [DataMember]
        public decimal? SolmelixMedicalIllnessRateTrend { get; set; }
        [DataMember]
        public decimal? SolmelixMedicalIllnessRateTrendPrior { get; set; }
        [DataMember]
        public decimal? SolmelixOffHireTrend { get; set; }
        [DataMember]
        public decimal? SolmelixOffHireTrendPrior { get; set; }
        [DataMember]
        public decimal? SolmelixOmFindingsTrend { get; set; }
        [DataMember]
        public decimal? SolmelixOmFindingsTrendPrior { get; set; }
        [DataMember]
        public decimal? SolmelixOmRejectionsTrend { get; set; }
        [DataMember]
        public decimal? SolmelixOmRejectionsTrendPrior { get; set; }
        [DataMember]
        public decimal? SolmelixOpexTrend { get; set; }
        [DataMember]
        public decimal? SolmelixOpexTrendPrior { get; set; }
        [DataMember]
        public decimal? SolmelixOverdueInspectionTrend { get; set; }
        [DataMember]
        public decimal? SolmelixOverdueInspectionTrendPrior { get; set; }
        [DataMember]
        public decimal? SolmelixOverdueReliefsTrend { get; set; }
        [DataMember]
        public decimal? SolmelixOverdueReliefsTrendPrior { get; set; }
        [DataMember]
        public decimal? SolmelixPscDeficienciesTrend { get; set; }
        [DataMember]
        public decimal? SolmelixPscDeficienciesTrendPrior { get; set; }
        [DataMember]
        public decimal? SolmelixPscDetentionsTrend { get; set; }
        [DataMember]
        public decimal? SolmelixPscDetentionsTrendPrior { get; set; }
        [DataMember]
        public decimal? SolmelixRightShipTrend { get; set; }
        [DataMember]
        public decimal? SolmelixRightShipTrendPrior { get; set; }
        [DataMember]
        public decimal? SolmelixSeriousIncidentsTrend { get; set; }
        [DataMember]
        public decimal? SolmelixSeriousIncidentsTrendPrior { get; set; }
        /// <summary>
        /// With DataContractSerializer the wire order is alphabetical when no Order is set, so
        /// moving members within this class changes nothing on the wire.
        /// </summary>
        [DataMember]
        public decimal? SolmelixRetentionTrend { get; set; }
        [DataMember]
        public decimal? SolmelixRetentionTrendPrior { get; set; }

        /// <summary>
        /// Whether the office row is expanded to show its fleet cells; set by the dashboard as
        /// the user opens a row.
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            // Passes the new value and the backing field to the base class's Set helper instead of
            // assigning _isExpanded directly, so any handling the base does on change applies.
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }
        /// <summary>
        /// Starts false, so a new row begins collapsed.
        /// </summary>
        private bool _isExpanded;
    }
}
