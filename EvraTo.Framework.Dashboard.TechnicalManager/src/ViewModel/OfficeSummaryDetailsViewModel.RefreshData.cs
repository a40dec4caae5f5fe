/*
 * Rebuilds the office summary grid and its footer from a list of fleet rows. The bound row
 * collection is created on first use or cleaned, and then each footer figure is set. RAG and
 * average values take the smallest value found across all rows, most red totals are read from the
 * first row, and trend values come from helper methods that receive the whole list. The footer
 * tooltip object then gets text or numbers built from the same rows, and each trend tooltip is fed
 * the difference between a current and a prior minimum. The rows are added to the collection after
 * the totals, two change notifications are raised, and the refresh-date step runs last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModels;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
    public partial class OfficeSummaryDetailsViewModel : BaseTileViewModel
    {
        /// <summary>
        /// The incoming list needs at least one row for the totals below. Min over a non-nullable
        /// field throws InvalidOperationException on an empty sequence, and over a nullable field
        /// it returns null. A null list makes the first Min throw ArgumentNullException.
        /// </summary>
        public void RefreshData(List<OfficeMatrixFleet> officeData)
        {
            // The first call creates the collection with the current NavigationContext. Later
            // calls run CleanOfficeDetailsList on the existing instance instead of replacing it,
            // so the property keeps pointing at one collection object.
            if (OfficeDetailsList != null)
            {
                CleanOfficeDetailsList();
            }
            else
            {
                OfficeDetailsList = new SpecialisedObservableCollection<OfficeMatrixFleet>(NavigationContext);
            }

            // tempList is the same list object as officeData, not a copy; every total below reads
            // the caller's rows directly.
            var tempList = officeData;

            // Footer RAG values use the smallest value over all rows. For example, rows rated 1, 3
            // and 2 give 1.
            TotalSeriousIncidentsRag = tempList.Min(x => x.SolmelixSeriousIncidentsRAG);

            // Min over nullable values skips nulls and returns null when nothing remains. For
            // example, rows of 2, null and 3 give 2.
            TotalCrewOverdueRAG = tempList.Where(z => z.SolmelixOverdueReliefsAverage != null)
                .Min(y => y.SolmelixOverdueReliefsAverage);

            // Red totals are taken from the first row alone rather than combined across rows, so
            // the values in the other rows play no part here.
            TotalCrewOverdueReliefsRed = tempList.FirstOrDefault().SolmelixOverdueReliefsRedTotal;

            // Trend values are worked out by helpers that take the whole row list rather than a
            // single aggregated figure.
            TotalCrewOverdueTrend = GetTotalCrewOverdueTrend(tempList);

            TotalCriticalPmsRAG = tempList.Min(y => y.SolmelixCriticalPmsAverage);

            TotalCriticalPmsTrend = GetTotalCriticalPmsTrend(tempList);

            TotalEmissionsRag = tempList.Where(z => z.SolmelixEmissionsRag != null).Min(y => y.SolmelixEmissionsRag);

            TotalEmissionsTrend = GetTotalEmissionsTrend(tempList);

            TotalFuelEfficiencyRAG = tempList.Min(y => y.SolmelixFuelEfficiencyAverage);

            TotalFuelEfficiencyTrend = GetTotalFuelEfficiencyTrend(tempList);

            TotalLTIFRAG = tempList.Min(y => y.SolmelixLtifAverage);

            TotalLtifred = tempList.FirstOrDefault().SolmelixLtifRedTotal;

            TotalLTIFTrend = GetSolmelixTotalLTIFTrend(tempList);

            TotalMedicalIllnessRAG = tempList.Where(z => z.SolmelixMedicalIllnessRateAverage != null)
                .Min(y => y.SolmelixMedicalIllnessRateAverage);

            TotalMedicalIllnessTrend = GetTotalMedicalIllnessTrend(tempList);

            TotalOffHireDaysTrend = GetTotalOffHireDaysTrend(tempList);

            TotalOffHireRag = tempList.Min(x => x.SolmelixOffHireAverage);

            // Unlike the other red totals, the off-hire red figure is the minimum across rows, not
            // the first row's value.
            TotalOffhireRed = tempList.Min(y => y.SolmelixOffHireRedTotal);

            TotalOmvFindingsRAG = tempList.Min(y => y.SolmelixOmFindingsAverage);

            TotalOmvfindingsRed = tempList.FirstOrDefault().SolmelixOmFindingsRedTotal;

            TotalOmvFindingsTrend = GetTotalOmvFindingsTrend(tempList);

            TotalOmvRejectionsRag = tempList.Min(x => x.SolmelixOMRejectionsRAG);

            TotalOmvrejectionsRed = tempList.FirstOrDefault().SolmelixOmRejectionsRedTotal;

            TotalOmvRejectionsTrend = GetTotalOmvRejectionsTrend(tempList);

            TotalOpexRAG = tempList.Min(y => y.SolmelixOpexAverage);

            TotalOpexRed = tempList.FirstOrDefault().SolmelixOpexRedTotal;

            TotalOpexTrend = GetTotalOpexTrend(tempList);

            TotalOverdueInspectionsRag = tempList.Min(x => x.SolmelixOverdueInspectionRAG);

            TotalOverdueTechnicalInspectionsRed =
                tempList.FirstOrDefault().SolmelixOverdueInspectionRedTotal;

            TotalOverdueTechnicalInspectionTrend = GetTotalOverdueTechnicalInspectionTrend(tempList);

            TotalPSCDeficienciesRAG = tempList.Min(z => z.SolmelixPscDeficienciesAverage);

            TotalPscdeficienciesRed = tempList.FirstOrDefault().SolmelixPscDeficienciesRedTotal;

            TotalPSCDeficienciesTrend = GetTotalPSCDeficienciesTrend(tempList);

            TotalPscDetentionsRag = tempList.Min(x => x.SolmelixPSCDetentionsRAG);

            TotalPscdetentionsRed = tempList.FirstOrDefault().SolmelixPscDetentionsRedTotal;

            TotalPSCDetentionsTrend = GetTotalPSCDetentionsTrend(tempList);

            TotalRightShipRAG = tempList.Min(y => y.SolmelixRightShipAverage);

            TotalRightShipRed = tempList.FirstOrDefault().SolmelixRightShipRedTotal;

            TotalRightShipTrend = GetTotalRightShipTrend(tempList);

            TotalSeriousIncidentsRag = tempList.Min(x => x.SolmelixSeriousIncidentsRAG);

            TotalSeriousIncidentsRed = tempList.FirstOrDefault().SolmelixSeriousIncidentsRedTotal;

            TotalSeriousIncidentsTrend = GetSolmelixSeriousIncidentsTrend(tempList);

            // Retention follows the same rule as the RAG values: the lowest retention average
            // among the rows.
            TotalRention = tempList.Min(x => x.SolmelixRetentionAverage);

            TotalRentionTrend = GetCrewRetentionTrend(tempList);

            // Rows are added only after every footer total has been assigned.
            OfficeDetailsList.AddRange(tempList);

            // Counts are joined into the text by string concatenation, which turns a number into
            // its text and adds nothing for a null nullable value.
            this.OfficeSummaryFooterCellToolTip.TotalSeriousIncidentsRagToolTip =
                tempList.Min(x => x.SolmelixSeriousIncidentsLastMonthTotal)
                + " Serious Incidents last month,\r\n"
                + tempList.Min(x => x.SolmelixSeriousIncidentsLast3MonthsTotal)
                + " Serious Incidents last 3 months";

            // Each trend tooltip gets the current minimum minus the prior minimum, so a current 4
            // and a prior 6 pass -2. If either side is a nullable value that is null, the
            // difference is null as well. The last argument is passed through unchanged to the
            // helper.
            this.OfficeSummaryFooterCellToolTip.TotalSeriousIncidentsTrendToolTip =
                GetCombinedTrendToolTip("(Serious Incidents Ratio)",
                tempList.Min(y => y.SolmelixSeriousIncidentsTrend) -
                    tempList.Min(y => y.SolmelixSeriousIncidentsTrendPrior), true);

            this.OfficeSummaryFooterCellToolTip.TotalPscDetentionsRagToolTip =
                tempList.Min(x => x.SolmelixPscDetentionsLastMonthTotal)
                + " Detentions last month \n" +
                tempList.Min(x => x.SolmelixPscDetentionsLast3MonthsTotal)
                + " Detentions last 3 months";

            this.OfficeSummaryFooterCellToolTip.TotalPSCDetentionsTrendToolTip =
                GetCombinedTrendToolTip("(PSC Detentions)",
                tempList.Min(y => y.SolmelixPscDetentionsTrend)
                    - tempList.Min(y => y.SolmelixPscDetentionsTrendPrior), true);

            // ToString on a nullable minimum that is null gives an empty string, which leaves only
            // the label text.
            this.OfficeSummaryFooterCellToolTip.TotalPSCDeficienciesRAGToolTip =
                "PSC Deficiency Ratio L3M = " +
                tempList.Min(y => y.SolmelixPscDeficienciesAverage).ToString();

            this.OfficeSummaryFooterCellToolTip.TotalPSCDeficienciesTrendToolTip =
                 GetCombinedTrendToolTip("(PSC Deficiency Ratio L3M)",
                tempList.Min(z => z.SolmelixPscDeficienciesTrend)
                - tempList.Min(y => y.SolmelixPscDeficienciesTrendPrior), true);

            this.OfficeSummaryFooterCellToolTip.TotalLTIFRAGToolTip =
                "Fleet(Lost Time Injury Frequency) L3M = " +
                tempList.Min(y => y.SolmelixLtifAverage).ToString();

            this.OfficeSummaryFooterCellToolTip.TotalLTIFTrendToolTip =
                GetCombinedTrendToolTip("(Lost Time Injuriy Frequency L3M)",
                tempList.Min(y => y.SolmelixLtifTrend)
                    - tempList.Min(y => y.SolmelixLtifTrendPrior), true);

            // When every row's off-hire average is null, Min returns null and the figure is left
            // blank. "0.##" keeps at most two decimals, so 4.5 shows as
            // "4.5" and 4.567 as "4.57".
            this.OfficeSummaryFooterCellToolTip.TotalOffHireRagToolTip =
                "OffHire Ratio to Vessels = " +
                 string.Format("{0:0.##}", tempList.Min(y => y.SolmelixOffHireAverage)) + " hours";


            this.OfficeSummaryFooterCellToolTip.TotalOffHireDaysTrendToolTip =
                GetCombinedTrendToolTip("(Offire Ratio to Vessels)",
                tempList.Min(y => y.SolmelixOffHireTrend)
                - tempList.Min(y => y.SolmelixOffHireTrendPrior), true);

            this.OfficeSummaryFooterCellToolTip.TotalRightShipRAGToolTip =
                "Average RightShip =" +
                tempList.Min(x => x.SolmelixRightShipAverage).ToString();

            // RightShip passes false as the last argument, unlike the incident, PSC, LTIF and
            // off-hire trend tooltips above.
            this.OfficeSummaryFooterCellToolTip.TotalRightShipTrendToolTip =
               GetCombinedTrendToolTip("(Right Ship)",
               tempList.Min(y => y.SolmelixRightShipTrend)
               - tempList.Min(y => y.SolmelixRightShipTrendPrior), false);

            this.OfficeSummaryFooterCellToolTip.TotalOmvFindingsRAGToolTip =
                "OM Findings ratio L6M = " +
                tempList.Min(y => y.SolmelixOmFindingsAverage).ToString();

            this.OfficeSummaryFooterCellToolTip.TotalOmvFindingsTrendToolTip =
                GetCombinedTrendToolTip("(OM Findings ratio L6M)",
                tempList.Min(y => y.SolmelixOmFindingsTrend)
                - tempList.Min(y => y.SolmelixOmFindingsTrendPrior), false);

            this.OfficeSummaryFooterCellToolTip.TotalOmvRejectionsRagToolTip =
                "OM Rejections LM = " + tempList.Min(y => y.SolmelixOmRejectionsLastMonthTotal).ToString()
                + "\nOM Rejections L3M = " + tempList.Min(y => y.SolmelixOmRejectionsLast3MonthsTotal).ToString()
                + "\nOM Rejections L6M = " + tempList.Min(y => y.SolmelixOmRejectionsLast6MonthsTotal).ToString();

            this.OfficeSummaryFooterCellToolTip.TotalOmvRejectionsTrendToolTip =
                 GetCombinedTrendToolTip("(OM Rejections LM)",
                tempList.Min(y => y.SolmelixOmRejectionsTrend)
                - tempList.Min(y => y.SolmelixOmRejectionsTrendPrior), true);

            // The opex month label comes from the first row only.
            this.OfficeSummaryFooterCellToolTip.TotalOpexMonthToolTip
                = tempList.FirstOrDefault().OpexMonth;

            // Each opex money figure is the row minimum converted to a whole number, or 0 when
            // every row's value is null. When the value is fractional, Convert.ToInt32 rounds half
            // to even, so 2.5 becomes 2 and 3.5 becomes 4.
            this.OfficeSummaryFooterCellToolTip.TotalOpexTotalToolTip =
                tempList.Min(y => y.SolmelixOpexActualTotal).HasValue ?
                Convert.ToInt32(tempList.Min(y => y.SolmelixOpexActualTotal)) : 0;

            this.OfficeSummaryFooterCellToolTip.TotalOpexBudgetToolTip =
                tempList.Min(y => y.SolmelixOpexBudgetTotal).HasValue ?
                Convert.ToInt32(tempList.Min(y => y.SolmelixOpexBudgetTotal)) : 0;

            this.OfficeSummaryFooterCellToolTip.TotalOpexVarianceToolTip =
                tempList.Min(y => y.SolmelixOpexVarianceTotal).HasValue ?
                Convert.ToInt32(tempList.Min(y => y.SolmelixOpexVarianceTotal)) : 0;

            this.OfficeSummaryFooterCellToolTip.TotalOpexRAGToolTip =
                tempList.Min(y => y.SolmelixOpexOfficeAverage);

            this.OfficeSummaryFooterCellToolTip.TotalOpexWvToolTip =
                tempList.Min(y => y.SolmelixOpexWorstVesselOpenAverage);

            // A negative minimum variance reads as over budget. Zero or a positive value reads as
            // under budget, and so does a null minimum, because comparing null with 0 gives false.
            // For example, -1200 gives "(over Budget)" and 0 gives "(under Budget)".
            this.OfficeSummaryFooterCellToolTip.TotalOverUnderBudgetToolTip =
                tempList.Min(y => y.SolmelixOpexVarianceTotal) < 0 ? "(over Budget)" : "(under Budget)";

            // The same sign rule is applied to the worst-vessel average.
            this.OfficeSummaryFooterCellToolTip.TotalOverUnderWorstvesselOpexToolTip =
                 tempList.Min(y => y.SolmelixOpexWorstVesselOpenAverage) < 0 ? "(over Budget)" : "(under Budget)";

            // A percent sign is appended after the helper's text, as it also is for critical PMS,
            // fuel efficiency and retention below.
            this.OfficeSummaryFooterCellToolTip.TotalOpexTrendToolTip =
                GetCombinedTrendToolTip("OPEX%",
                tempList.Min(y => y.SolmelixOpexTrend)
                - tempList.Min(y => y.SolmelixOpexTrendPrior), true) + "%";

            // Each vessel count is the minimum of that band's total across rows, and the three
            // bands are joined with line breaks.
            this.OfficeSummaryFooterCellToolTip.TotalOverdueInspectionsRagToolTip =
                tempList.Min(y => y.SolmelixOverdueInspection05Total)
                + " Vessels last Insp between 0 - 5 months,\n" +
                tempList.Min(y => y.SolmelixOverdueInspection56Total)
                + " Vessels last Insp between 5 - 6 months,\n" +
                tempList.Min(y => y.SolmelixOverdueInspection6PlusTotal)
                + " Vessels last Insp over 6 months";

            this.OfficeSummaryFooterCellToolTip.TotalOverdueTechnicalInspectionTrendToolTip =
                GetCombinedTrendToolTip("(Overdue 6Mth + Tech Inspection)",
                tempList.Min(y => y.SolmelixOverdueInspectionTrend)
                    - tempList.Min(y => y.SolmelixOverdueInspectionTrendPrior), true);

            // SolmelixOverdueReliefsAverage is nullable, so when no row has a value the label is
            // followed directly by "%".
            this.OfficeSummaryFooterCellToolTip.TotalCrewOverdueRAGToolTip =
                "Crew Overdue EOC +30 days = " +
                tempList.Min(y => y.SolmelixOverdueReliefsAverage).ToString() + "%";

            this.OfficeSummaryFooterCellToolTip.TotalCrewOverdueTrendToolTip =
                GetCombinedTrendToolTip("(Crew Overdue EOC +30 days)",
                tempList.Min(y => y.SolmelixOverdueReliefsTrend)
                - tempList.Min(y => y.SolmelixOverdueReliefsTrendPrior), true);

            this.OfficeSummaryFooterCellToolTip.TotalMedicalIllnessRAGToolTip =
                "Medical Illness Rate L3M = " +
                tempList.Min(y => y.SolmelixMedicalIllnessRateAverage).ToString();

            // The medical illness, emissions, critical PMS and fuel efficiency trend tooltips all
            // pass false as the last argument.
            this.OfficeSummaryFooterCellToolTip.TotalMedicalIllnessTrendToolTip =
                GetCombinedTrendToolTip("Medical Illness Rate",
                tempList.Min(y => y.SolmelixMedicalIllnessRateTrend)
                - tempList.Min(y => y.SolmelixMedicalIllnessRateTrendPrior), false);

            this.OfficeSummaryFooterCellToolTip.TotalEmissionsRagToolTip =
                "CO2 Emissions last  month versus 12 month average = "
                + tempList.Min(y => y.SolmelixEmissionsAverage).ToString() + "%";

            this.OfficeSummaryFooterCellToolTip.TotalEmissionsTrendToolTip =
                GetCombinedTrendToolTip("CO2 Emissions",
                tempList.Min(y => y.SolmelixEmissionsTrend)
                - tempList.Min(y => y.SolmelixEmissionsTrendPrior), false);

            this.OfficeSummaryFooterCellToolTip.TotalCriticalPmsRAGToolTip =
                "Critical PMS last month = " +
                tempList.Min(y => y.SolmelixCriticalPmsAverage).ToString() + "%";

            this.OfficeSummaryFooterCellToolTip.TotalCriticalPmsTrendToolTip =
                GetCombinedTrendToolTip("Critical PMS",
                tempList.Min(y => y.SolmelixCriticalPmsTrend)
                - tempList.Min(y => y.SolmelixCriticalPmsTrendPrior), false) + "%";


            this.OfficeSummaryFooterCellToolTip.TotalFuelEfficiencyRAGToolTip =
                "Fuel Efficiency L3M = " +
                tempList.Min(y => y.SolmelixFuelEfficiencyAverage).ToString() + "%";

            this.OfficeSummaryFooterCellToolTip.TotalFuelEfficiencyTrendToolTip =
                GetCombinedTrendToolTip("Fuel Efficiency",
                tempList.Min(y => y.SolmelixFuelEfficiencyTrend)
                - tempList.Min(y => y.SolmelixFuelEfficiencyTrendPrior), false) + "%";


            // The retention tooltip is only the number and a percent sign, with no label text.
            this.OfficeSummaryFooterCellToolTip.TotalRentionToolTip =
                tempList.Min(y => y.SolmelixRetentionAverage).ToString() + "%";

            this.OfficeSummaryFooterCellToolTip.TotalRentionTrendToolTip =
                GetCombinedTrendToolTip("(Crew Senior Retention)",
                tempList.Min(y => y.SolmelixRetentionTrend)
                - tempList.Min(y => y.SolmelixRetentionTrendPrior), true) + "%";

            // Only these two properties are announced explicitly here, after every value above is
            // in place.
            RaisePropertyChanged(() => OfficeDetailsList);
            RaisePropertyChanged(() => TotalSeriousIncidentsRag);


            // Runs last, once the row list and all footer values have been set.
            GetLastRefreshedDate();

        }
    }
}
