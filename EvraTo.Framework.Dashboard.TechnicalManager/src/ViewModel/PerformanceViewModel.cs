/*
 * Shows the three best and three worst offices by ScoreRatio on a dashboard tile. A command
 * broadcasts a navigation message asking for the "Performance" view. Refresh awaits the load
 * before calling the base refresh.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Dashboard.TechnicalManager.Enumerations;
using EvraTo.Framework.Dashboard.TechnicalManager.Model;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModels;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
    public class PerformanceViewModel : BaseTileViewModel
    {
        private List<PerformanceSummary> _topPerformingOffices;
        private List<PerformanceSummary> _nonPerformingOffices;
        public List<PerformanceSummary> TopPerformingOffices
        {
            get { return _topPerformingOffices; }
            set { Set(() => TopPerformingOffices, ref _topPerformingOffices, value); }
        }
        public List<PerformanceSummary> NonPerformingOffices
        {
            get { return _nonPerformingOffices; }
            set { Set(() => NonPerformingOffices, ref _nonPerformingOffices, value); }
        }
        private RelayCommand _navigateToSummaryCommand;
        public RelayCommand NavigateToSummaryCommand
        {
            get => _navigateToSummaryCommand ?? (_navigateToSummaryCommand = new RelayCommand(NavigateToSummary));
        }

        /// <summary>
        /// Sends the parameter through the default Messenger, so every recipient registered for
        /// TechnicalManagerNavigationParameter receives it with ViewName "Performance"; this view
        /// model does no navigation itself.
        /// </summary>
        private void NavigateToSummary()
        {
            var data = new TechnicalManagerNavigationParameter
            {
                ViewName = "Performance"
            };
            Messenger.Default.Send<TechnicalManagerNavigationParameter>(data);
        }

        public PerformanceViewModel()
        {

        }

        /// <summary>
        /// Raises the busy flag for the duration of the fetch. Any exception is discarded and
        /// leaves both lists as they were.
        /// </summary>
        private async Task GetData()
        {
            AddIsBusy();
            try
            {
                var data = await VMService.DataService.TechnicalManagerDashboardService.GetOfficeSummaryData(GetCurrentCancellationToken());
                // With ratios 0.9, 0.7, 0.5 and 0.2, the top list is 0.9, 0.7, 0.5 and the bottom
                // list is 0.2, 0.5, 0.7, so 0.5 and 0.7 appear in both lists. With three or fewer
                // offices, both lists hold every office.
                TopPerformingOffices = data.OrderByDescending(o => o.ScoreRatio).Take(3).Select(x => new PerformanceSummary() { Name = x.Office, SortOrder = x.ScoreRatio }).ToList();
                NonPerformingOffices = data.OrderBy(o => o.ScoreRatio).Take(3).Select(x => new PerformanceSummary() { Name = x.Office, SortOrder = x.ScoreRatio }).ToList();
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Awaiting GetData means base.Refresh runs only after the data is set and the busy flag is
        /// released.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            await GetData();
            base.Refresh(parameter);
        }

        /// <summary>
        /// Clears each list and then assigns null through the property setter, which raises a
        /// change notification for the bound view before base.Cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (TopPerformingOffices != null)
            {
                TopPerformingOffices.Clear();
                TopPerformingOffices = null;
            }

            if (NonPerformingOffices != null)
            {
                NonPerformingOffices.Clear();
                NonPerformingOffices = null;
            }
            _navigateToSummaryCommand = null;
            base.Cleanup();
        }
    }
}
