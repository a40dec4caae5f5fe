/*
 * Hosts two child view models for office performance, a summary and a details view, that share one
 * ShowDetails flag. Both receive ToggleDetails as a callback and are filled from a single call for
 * office summary data.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.Model.Dashboards.TechnicalManager;
using EvraTo.Framework.Dashboard.TechnicalManager.Enumerations;
using EvraTo.Framework.Dashboard.TechnicalManager.Model;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModels;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModel.Activities;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
    public class PerformanceExtendedViewModel : BaseTileViewModel
    {
        /// <summary>
        /// Shared visibility state for the two children; it changes through ToggleDetailsCommand or
        /// the callback handed to each child.
        /// </summary>
        private bool _showDetails;
        private RelayCommand _toggleDetailsCommand;
        public OfficeSummaryDetailsViewModel OfficeSummaryDetailsViewModel { get; set; }
        public OfficeSummaryViewModel OfficeSummaryViewModel { get; set; }
        public bool ShowDetails
        {
            get => _showDetails;
            set { Set(() => ShowDetails, ref _showDetails, value); }
        }
        public RelayCommand ToggleDetailsCommand => _toggleDetailsCommand ??
                                                  (_toggleDetailsCommand = new RelayCommand(ToggleDetails));

        private void ToggleDetails()
        {
            ShowDetails = !ShowDetails;
        }

        public PerformanceExtendedViewModel()
        {
            // Each child gets the same ToggleDetails delegate, so either one can flip this view
            // model's ShowDetails.
            OfficeSummaryViewModel = new OfficeSummaryViewModel(ToggleDetails);
            OfficeSummaryDetailsViewModel = new OfficeSummaryDetailsViewModel(ToggleDetails);
        }

        public override async void Refresh(object parameter)
        {
            AddIsBusy();
            try
            {
                // One fetch feeds both children, so the summary and the details views show the
                // same data set.
                var data = await VMService.DataService.TechnicalManagerDashboardService.GetOfficeSummaryData(GetCurrentCancellationToken());

                // If the fetch or either RefreshData call throws, the exception is discarded. If
                // the summary update throws, the details view is not updated on that run.
                OfficeSummaryViewModel.RefreshData(data);
                OfficeSummaryDetailsViewModel.RefreshData(data);
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Runs after the busy flag is released, whether or not the load succeeded.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Cleans up each child before nulling it, then drops the cached command and calls
        /// base.Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (OfficeSummaryDetailsViewModel != null)
            {
                OfficeSummaryDetailsViewModel.Cleanup();
                OfficeSummaryDetailsViewModel = null;
            }

            if (OfficeSummaryViewModel != null)
            {
                OfficeSummaryViewModel.Cleanup();
                OfficeSummaryViewModel = null;
            }
            _toggleDetailsCommand = null;
            base.Cleanup();
        }
    }
}
