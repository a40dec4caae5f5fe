/*
 * Loads the office summary rows for the technical manager dashboard and turns them into footer
 * totals and tooltip texts. GetData marks the tile busy and awaits the service with the tile's
 * current cancellation token. When rows come back, it sets each Total property, mostly to the
 * smallest value across rows, reads most red totals from the first row, and passes the rows to
 * per-metric trend helpers. It then appends the rows to OfficeDetailsList, writes tooltip strings
 * onto OfficeSummaryFooterCellToolTip and raises change notifications for the list and the
 * serious-incidents RAG. The busy mark is removed on every exit path, and a cancelled load ends
 * without an error.
 */
#region using
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Dashboards;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.TechnicalManager.Model;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModels;
#endregion

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
    public partial class OfficeSummaryDetailsViewModel : BaseTileViewModel
    {
        #region Methods
        /// <summary>
        /// Fills the summary state in one pass, but only when the service returns at least one row.
        /// A null or empty result leaves every total, tooltip and the list exactly as they were.
        /// </summary>
        private async Task GetData()
        {
            // Paired with RemoveIsBusy in the finally block below, so the busy count drops again
            // whether the load finishes, is cancelled or throws.
            this.AddIsBusy();
            try
            {
                // The token comes from the tile. Cancelling it ends up in the
                // OperationCanceledException handler below rather than in the data branch.
                List<OfficeMatrixFleet> data = await this.VMService.DataService.TechnicalManagerDashboardService.GetOfficeSummaryData(this.GetCurrentCancellationToken());
                // This guard makes the FirstOrDefault calls below return the list's first element
                // rather than the type default.
                if (data != null && data.Any())
                {
                    // The RAG total is the lowest value over all office rows. For values 1, 2 and
                    // 3 the total is 1.
                    TotalSeriousIncidentsRag = data.Min(x => x.SolmelixSeriousIncidentsRAG);
                    // This one also takes the minimum. For averages of 2, 3 and null,
                    // the total is 2.
                    TotalCrewOverdueRAG = data.Where(z => z.SolmelixOverdueReliefsAverage.HasValue).Min(y => y.SolmelixOverdueReliefsAverage);
                    // Red totals here and in the lines below are read from the first row only and
                    // are not aggregated across rows.
                    TotalCrewOverdueReliefsRed = data.FirstOrDefault().SolmelixOverdueReliefsRedTotal;
                    TotalCrewOverdueTrend = GetTotalCrewOverdueTrend(data);

                    TotalCriticalPmsRAG = data.Min(y => y.SolmelixCriticalPmsAverage);
                    TotalCriticalPmsTrend = GetTotalCriticalPmsTrend(data);
                    // Min over nullable values already skips nulls, so the HasValue filter gives
                    // the same result. If no row has a value, the total is null.
                    TotalEmissionsRag = data.Where(z => z.SolmelixEmissionsRag.HasValue).Min(y => y.SolmelixEmissionsRag);
                    TotalEmissionsTrend = GetTotalEmissionsTrend(data);
                    TotalFuelEfficiencyRAG = data.Min(y => y.SolmelixFuelEfficiencyAverage);

                    TotalFuelEfficiencyTrend = GetTotalFuelEfficiencyTrend(data);

                    TotalLTIFRAG = data.Min(y => y.SolmelixLtifAverage);
                    TotalLtifred = data.FirstOrDefault().SolmelixLtifRedTotal;

                    TotalLTIFTrend = GetSolmelixTotalLTIFTrend(data);
                    TotalMedicalIllnessRAG = data.Where(z => z.SolmelixMedicalIllnessRateAverage.HasValue).Min(y => y.SolmelixMedicalIllnessRateAverage);

                    TotalMedicalIllnessTrend = GetTotalMedicalIllnessTrend(data);
                    TotalOffHireDaysTrend = GetTotalOffHireDaysTrend(data);

                    TotalOffHireRag = data.Min(x => x.SolmelixOffHireAverage);
                    // Unlike the other red totals, which read the first row, the off-hire red
                    // total is the minimum across rows.
                    TotalOffhireRed = data.Min(y => y.SolmelixOffHireRedTotal);
                    TotalOmvFindingsRAG = data.Min(y => y.SolmelixOmFindingsAverage);

                    TotalOmvfindingsRed = data.FirstOrDefault().SolmelixOmFindingsRedTotal;

                    TotalOmvFindingsTrend = GetTotalOmvFindingsTrend(data);
                    TotalOmvRejectionsRag = data.Min(y => y.SolmelixOMRejectionsRAG);
                    TotalOmvrejectionsRed = data.FirstOrDefault().SolmelixOmRejectionsRedTotal;
                    TotalOmvRejectionsTrend = GetTotalOmvRejectionsTrend(data);

                    TotalOpexRAG = data.Min(y => y.SolmelixOpexAverage);
                    TotalOpexRed = data.FirstOrDefault().SolmelixOpexRedTotal;
                    TotalOpexTrend = GetTotalOpexTrend(data);

                    TotalOverdueInspectionsRag = data.Min(y => y.SolmelixOverdueInspectionRAG);

                    TotalOverdueTechnicalInspectionsRed = data.FirstOrDefault().SolmelixOverdueInspectionRedTotal;
                    TotalOverdueTechnicalInspectionTrend = GetTotalOverdueTechnicalInspectionTrend(data);

                    TotalPSCDeficienciesRAG = data.Min(z => z.SolmelixPscDeficienciesAverage);

                    TotalPscdeficienciesRed = data.FirstOrDefault().SolmelixPscDeficienciesRedTotal;
                    TotalPSCDeficienciesTrend = GetTotalPSCDeficienciesTrend(data);

                    TotalPscDetentionsRag = data.Min(x => x.SolmelixPSCDetentionsRAG);
                    TotalPscdetentionsRed = data.FirstOrDefault().SolmelixPscDetentionsRedTotal;
                    TotalPSCDetentionsTrend = GetTotalPSCDetentionsTrend(data);

                    TotalRightShipRAG = data.Min(y => y.SolmelixRightShipAverage);
                    TotalRightShipRed = data.FirstOrDefault().SolmelixRightShipRedTotal;
                    TotalRightShipTrend = GetTotalRightShipTrend(data);


                    TotalSeriousIncidentsRed = data.FirstOrDefault().SolmelixSeriousIncidentsRedTotal;
                    TotalSeriousIncidentsTrend = GetSolmelixSeriousIncidentsTrend(data);
                    // Retention uses the same lowest-value rule as the RAG totals, with its trend
                    // computed separately.
                    TotalRention = data.Min(x => x.SolmelixRetentionAverage);
                    TotalRentionTrend = GetCrewRetentionTrend(data);

                    // Adds the fetched rows to the detail list that the change notification below
                    // announces.
                    OfficeDetailsList.AddRange(data);
                    // Concatenating a nullable minimum that is null adds nothing to the text, so
                    // the count would be missing before " Serious Incidents".
                    OfficeSummaryFooterCellToolTip.TotalSeriousIncidentsRagToolTip = data.Min(x => x.SolmelixSeriousIncidentsLastMonthTotal) + " Serious Incidents last month,\r\n" + data.Min(x => x.SolmelixSeriousIncidentsLast3MonthsTotal) + " Serious Incidents last 3 months";
                    // The difference is the minimum current trend minus the minimum prior trend.
                    // With minima of 5 and 3, the helper receives 2. If either minimum is null,
                    // the difference is null.
                    OfficeSummaryFooterCellToolTip.TotalSeriousIncidentsTrendToolTip = GetCombinedTrendToolTip("(Serious Incidents Ratio)", (data.Min(x => x.SolmelixSeriousIncidentsTrend)) - (data.Min(x => x.SolmelixSeriousIncidentsTrendPrior)), true);
                    OfficeSummaryFooterCellToolTip.TotalPscDetentionsRagToolTip = data.Min(x => x.SolmelixPscDetentionsLastMonthTotal) + " Detentions last month \n" + data.Min(x => x.SolmelixPscDetentionsLast3MonthsTotal) + " Detentions last 3 months";
                    OfficeSummaryFooterCellToolTip.TotalPSCDetentionsTrendToolTip = GetCombinedTrendToolTip("(PSC Detentions)", data.Min(x => x.SolmelixPscDetentionsTrend) - data.Min(x => x.SolmelixPscDetentionsTrendPrior), true);
                    OfficeSummaryFooterCellToolTip.TotalPSCDeficienciesRAGToolTip = "PSC Deficiency Ratio L3M = " + data.Min(x => x.SolmelixPscDeficienciesAverage);
                    OfficeSummaryFooterCellToolTip.TotalPSCDeficienciesTrendToolTip = GetCombinedTrendToolTip("(PSC Deficiency Ratio L3M)", (data.Min(z => z.SolmelixPscDeficienciesTrend)) - (data.Min(z => z.SolmelixPscDeficienciesTrendPrior)), true);
                    OfficeSummaryFooterCellToolTip.TotalLTIFRAGToolTip = "Fleet(Lost Time Injury Frequency) L3M = " + data.Min(y => y.SolmelixLtifAverage);
                    OfficeSummaryFooterCellToolTip.TotalLTIFTrendToolTip = GetCombinedTrendToolTip("(Lost Time Injuriy Frequency L3M)", (data.Min(y => y.SolmelixLtifTrend)) - (data.Min(y => y.SolmelixLtifTrendPrior)), true);
                    // If every row's SolmelixOffHireAverage is null, the number is left out of the
                    // text, as with the other tooltips.
                    OfficeSummaryFooterCellToolTip.TotalOffHireRagToolTip = "OffHire Ratio to Vessels = " + data.Min(y => y.SolmelixOffHireAverage)?.ToString("0.##") + " hours";
                    OfficeSummaryFooterCellToolTip.TotalOffHireDaysTrendToolTip = GetCombinedTrendToolTip("(Offire Ratio to Vessels)", (data.Min(y => y.SolmelixOffHireTrend)) - (data.Min(y => y.SolmelixOffHireTrendPrior)), true);
                    OfficeSummaryFooterCellToolTip.TotalRightShipRAGToolTip = "Average RightShip = " + data.Min(x => x.SolmelixRightShipAverage);
                    // The RightShip, OM findings, medical illness, emissions, critical PMS and
                    // fuel efficiency trend tooltips pass false as the last argument. The other
                    // trend tooltips pass true.
                    OfficeSummaryFooterCellToolTip.TotalRightShipTrendToolTip = GetCombinedTrendToolTip("(Right Ship)", data.Min(y => y.SolmelixRightShipTrend) - data.Min(y => y.SolmelixRightShipTrendPrior), false);
                    OfficeSummaryFooterCellToolTip.TotalOmvFindingsRAGToolTip = "OM Findings ratio L6M = " + data.Min(y => y.SolmelixOmFindingsAverage);
                    OfficeSummaryFooterCellToolTip.TotalOmvFindingsTrendToolTip = GetCombinedTrendToolTip("(OM Findings ratio L6M)", (data.Min(y => y.SolmelixOmFindingsTrend) - data.Min(y => y.SolmelixOmFindingsTrendPrior)), false);
                    // One tooltip carries three windows on separate lines: last month, last three
                    // months and last six months.
                    OfficeSummaryFooterCellToolTip.TotalOmvRejectionsRagToolTip = "OM Rejections LM = " + data.Min(y => y.SolmelixOmRejectionsLastMonthTotal) + "\nOM Rejections L3M = " + data.Min(y => y.SolmelixOmRejectionsLast3MonthsTotal) + "\nOM Rejections L6M = " + data.Min(y => y.SolmelixOmRejectionsLast6MonthsTotal);
                    OfficeSummaryFooterCellToolTip.TotalOmvRejectionsTrendToolTip = GetCombinedTrendToolTip("(OM Rejections LM)", data.Min(y => y.SolmelixOmRejectionsTrend) - data.Min(y => y.SolmelixOmRejectionsTrendPrior), true);
                    OfficeSummaryFooterCellToolTip.TotalOpexMonthToolTip = data.FirstOrDefault().OpexMonth;
                    // A null minimum gives 0. Otherwise the minimum is converted to an int for
                    // display. The budget and variance lines below follow the same rule.
                    OfficeSummaryFooterCellToolTip.TotalOpexTotalToolTip = data.Min(y => y.SolmelixOpexActualTotal).HasValue ? Convert.ToInt32(data.Min(y => y.SolmelixOpexActualTotal)) : 0;
                    OfficeSummaryFooterCellToolTip.TotalOpexBudgetToolTip = data.Min(y => y.SolmelixOpexBudgetTotal).HasValue ? Convert.ToInt32(data.Min(y => y.SolmelixOpexBudgetTotal)) : 0;
                    OfficeSummaryFooterCellToolTip.TotalOpexVarianceToolTip = data.Min(y => y.SolmelixOpexVarianceTotal).HasValue ? Convert.ToInt32(data.Min(y => y.SolmelixOpexVarianceTotal)) : 0;
                    OfficeSummaryFooterCellToolTip.TotalOpexRAGToolTip = data.Min(y => y.SolmelixOpexOfficeAverage);
                    OfficeSummaryFooterCellToolTip.TotalOpexWvToolTip = data.Min(y => y.SolmelixOpexWorstVesselOpenAverage);
                    // When the variance minimum is null, the comparison with 0 is false, so the
                    // text reads "(under Budget)". Only a negative minimum reads "(over Budget)".
                    OfficeSummaryFooterCellToolTip.TotalOverUnderBudgetToolTip = data.Min(y => y.SolmelixOpexVarianceTotal) < 0 ? "(over Budget)" : "(under Budget)";
                    OfficeSummaryFooterCellToolTip.TotalOverUnderWorstvesselOpexToolTip = data.Min(y => y.SolmelixOpexWorstVesselOpenAverage) < 0 ? "(over Budget)" : "(under Budget)";
                    // The percent sign is appended after the helper's text, not inside it. The
                    // critical PMS, fuel efficiency and retention trend tooltips do the same.
                    OfficeSummaryFooterCellToolTip.TotalOpexTrendToolTip = GetCombinedTrendToolTip("OPEX%", (data.Min(y => y.SolmelixOpexTrend) - (data.Min(y => y.SolmelixOpexTrendPrior))), true) + "%";
                    // Splits vessels into three buckets by months since last inspection: 0 to 5, 5
                    // to 6, and over 6. Each count is the minimum across rows.
                    OfficeSummaryFooterCellToolTip.TotalOverdueInspectionsRagToolTip = data.Min(y => y.SolmelixOverdueInspection05Total) + " Vessels last Insp between 0 - 5 months,\n" + data.Min(y => y.SolmelixOverdueInspection56Total) + " Vessels last Insp between 5 - 6 months,\n" + data.Min(y => y.SolmelixOverdueInspection6PlusTotal) + " Vessels last Insp over 6 months";
                    OfficeSummaryFooterCellToolTip.TotalOverdueTechnicalInspectionTrendToolTip = GetCombinedTrendToolTip("(Overdue 6Mth + Tech Inspection)", (data.Min(y => y.SolmelixOverdueInspectionTrend) - (data.Min(y => y.SolmelixOverdueInspectionTrendPrior))), true);
                    OfficeSummaryFooterCellToolTip.TotalCrewOverdueRAGToolTip = "Crew Overdue EOC +30 days = " + data.Min(y => y.SolmelixOverdueReliefsAverage) + "%";
                    OfficeSummaryFooterCellToolTip.TotalCrewOverdueTrendToolTip = GetCombinedTrendToolTip("(Crew Overdue EOC +30 days)", (data.Min(y => y.SolmelixOverdueReliefsTrend) - (data.Min(y => y.SolmelixOverdueReliefsTrendPrior))), true);
                    OfficeSummaryFooterCellToolTip.TotalMedicalIllnessRAGToolTip = "Medical Illness Rate L3M = " + data.Min(y => y.SolmelixMedicalIllnessRateAverage);
                    OfficeSummaryFooterCellToolTip.TotalMedicalIllnessTrendToolTip = GetCombinedTrendToolTip("Medical Illness Rate", (data.Min(y => y.SolmelixMedicalIllnessRateTrend)) - (data.Min(y => y.SolmelixMedicalIllnessRateTrendPrior)), false);
                    OfficeSummaryFooterCellToolTip.TotalEmissionsRagToolTip = "CO2 Emissions last  month versus 12 month average = " + data.Min(y => y.SolmelixEmissionsAverage) + "%";
                    OfficeSummaryFooterCellToolTip.TotalEmissionsTrendToolTip = GetCombinedTrendToolTip("CO2 Emissions", (data.Min(y => y.SolmelixEmissionsTrend) - (data.Min(y => y.SolmelixEmissionsTrendPrior))), false);
                    OfficeSummaryFooterCellToolTip.TotalCriticalPmsRAGToolTip = "Critical PMS last month = " + data.Min(y => y.SolmelixCriticalPmsAverage) + "%";
                    OfficeSummaryFooterCellToolTip.TotalCriticalPmsTrendToolTip = GetCombinedTrendToolTip("Critical PMS", (data.Min(y => y.SolmelixCriticalPmsTrend) - (data.Min(y => y.SolmelixCriticalPmsTrendPrior))), false) + "%";
                    OfficeSummaryFooterCellToolTip.TotalFuelEfficiencyRAGToolTip = "Fuel Efficiency L3M = " + data.Min(y => y.SolmelixFuelEfficiencyAverage) + "%";
                    OfficeSummaryFooterCellToolTip.TotalFuelEfficiencyTrendToolTip = GetCombinedTrendToolTip("Fuel Efficiency", (data.Min(y => y.SolmelixFuelEfficiencyTrend) - (data.Min(y => y.SolmelixFuelEfficiencyTrendPrior))), false) + "%";
                    OfficeSummaryFooterCellToolTip.TotalRentionToolTip = data.Min(y => y.SolmelixRetentionAverage) + "%";
                    OfficeSummaryFooterCellToolTip.TotalRentionTrendToolTip = GetCombinedTrendToolTip("(Crew Senior Retention)", (data.Min(y => y.SolmelixRetentionTrend) - (data.Min(y => y.SolmelixRetentionTrendPrior))), true) + "%";
                    // Notification is raised explicitly only for the list and the
                    // serious-incidents RAG, and only after all totals and tooltips have been set.
                    RaisePropertyChanged(() => OfficeDetailsList);
                    RaisePropertyChanged(() => TotalSeriousIncidentsRag);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs after success, cancellation or any other exception. Any other exception
                // still leaves the method once the busy mark is removed.
                this.RemoveIsBusy();
            }
        }
        #endregion
    }
}
