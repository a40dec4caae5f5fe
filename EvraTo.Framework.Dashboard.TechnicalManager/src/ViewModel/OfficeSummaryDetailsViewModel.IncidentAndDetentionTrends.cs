/*
 * Turns lists of fleet rows into integer RAG codes for serious incidents and PSC detentions. The
 * trend methods compare the smallest current trend value in the list with the smallest prior one.
 * The RAG methods total counts over the list and escalate from Green through Amder to Red. Each
 * call recomputes its aggregates, and the methods share no state.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModels;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Common.Model.Dashboards;
using System.Linq;
using System.Collections.Generic;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
    public partial class OfficeSummaryDetailsViewModel : BaseTileViewModel
    {
        /// <summary>
        /// Each Min call scans the whole list again. For example, current and prior minimums of 2
        /// and 3 give Red, 3 and 3 give Amder, and 4 and 3 give Green.
        /// </summary>
        private int GetSolmelixSeriousIncidentsTrend(List<OfficeMatrixFleet> data)
        {
            if (data.Min(y => y.SolmelixSeriousIncidentsTrend) < data.Min(y => y.SolmelixSeriousIncidentsTrendPrior))
            {
                return (int)RAGStatus.Red;
            }
            else if (data.Min(y => y.SolmelixSeriousIncidentsTrend) == data.Min(y => y.SolmelixSeriousIncidentsTrendPrior))
            {
                return (int)RAGStatus.Amder;
            }
            else if (data.Min(y => y.SolmelixSeriousIncidentsTrend) > data.Min(y => y.SolmelixSeriousIncidentsTrendPrior))
            {
                return (int)RAGStatus.Green;
            }
            else
            {
                // Reached only when none of the three comparisons holds.
                return (int)RAGStatus.NA;
            }
        }

        /// <summary>
        /// Applies the same rule as the serious-incident trend to the PSC detention trend fields.
        /// </summary>
        private int GetTotalPSCDetentionsTrend(List<OfficeMatrixFleet> data)
        {
            if (data.Min(y => y.SolmelixPscDetentionsTrend) < data.Min(y => y.SolmelixPscDetentionsTrendPrior))
            {
                return (int)RAGStatus.Red;
            }
            else if (data.Min(y => y.SolmelixPscDetentionsTrend) == data.Min(y => y.SolmelixPscDetentionsTrendPrior))
            {
                return (int)RAGStatus.Amder;
            }
            else if (data.Min(y => y.SolmelixPscDetentionsTrend) > data.Min(y => y.SolmelixPscDetentionsTrendPrior))
            {
                return (int)RAGStatus.Green;
            }
            else
            {
                return (int)RAGStatus.NA;

            }
        }

        /// <summary>
        /// A non-zero current total takes precedence over the R3M total. An empty list sums to zero
        /// and so yields Green.
        /// </summary>
        private int GetTotalSeriousIncidentsRag(List<OfficeMatrixFleet> data)
        {
            if (data.Sum(y => y.SeriousIncidents) > 0)
            {
                return (int)RAGStatus.Red;
            }
            else if (data.Sum(y => y.SeriousIncidentsR3M) > 0)
            {
                // Amder needs the current total to be exactly zero, so totals of 0 and 2 give
                // Amder; any other case falls through to Green.
                if(data.Sum(y => y.SeriousIncidents) == 0)
                {
                    return (int)RAGStatus.Amder;
                }                
            }            
            
            return (int)RAGStatus.Green;            
        }

        /// <summary>
        /// Detention totals of 1 give Red, 0 and 1 give Amder, and 0 and 0 give Green.
        /// </summary>
        private int GetTotalPscDetentionsRag(List<OfficeMatrixFleet> data)
        {
            if (data.Sum(y => y.PscDetentions) > 0)
            {
                return (int)RAGStatus.Red;
            }
            else if (data.Sum(y => y.PscDetentionsR3M) > 0)
            {
                if (data.Sum(y => y.PscDetentions) == 0)
                {
                    return (int)RAGStatus.Amder;
                }
            }
            
            return (int)RAGStatus.Green;                   
        }
    }
}
