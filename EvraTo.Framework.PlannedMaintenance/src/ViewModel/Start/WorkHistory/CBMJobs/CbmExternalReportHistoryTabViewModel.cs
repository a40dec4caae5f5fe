/*
 * Hosts one external CBM report view model inside a tab and builds it lazily from the report
 * parameter given at construction. The constructor calls Refresh, which creates the inner view
 * model only when none exists and wraps that creation in the busy counter. Cleanup tears down the
 * inner view model and clears it, so a later Refresh would build a fresh one.
 */
using System;
using GalaSoft.MvvmLight;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CBMReport;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory.CBMJobs
{
    public class CbmExternalReportHistoryTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Only handed on to the inner view model and never reassigned after construction.
        /// </summary>
        private readonly CbmReportParameter _cbmExternalReportParameters;

        private CbmExternalReportViewModel _cbmExternalReportView;
        public CbmExternalReportViewModel CbmExternalReportView
        {
            get { return _cbmExternalReportView; }
            set { Set(() => CbmExternalReportView, ref _cbmExternalReportView, value); }
        }

        public CbmExternalReportHistoryTabViewModel(
            INavigationContext navigationContext,
            bool canChangeTabOnDirty,
            CbmReportParameter cbmReportParameter)
            : base(navigationContext, "CBM REPORT", canChangeTabOnDirty, false)
        {
            _cbmExternalReportParameters = cbmReportParameter;
            // Loads the report at once, so the tab has content without an outside Refresh call.
            Refresh(null);
        }

        public CbmExternalReportHistoryTabViewModel() : base(NavigationContext.DesignContext(), "CBM REPORT", false)
        {
            if (IsInDesignMode)
            {
            }
        }

        public override void Refresh(object parameter)
        {
            LoadCbmExternalReportView();
        }

        private void LoadCbmExternalReportView()
        {
            AddIsBusy();
            try
            {
                // With this guard, repeated Refresh calls reuse the existing report view instead
                // of rebuilding it.
                if (_cbmExternalReportView == null)
                {
                    CbmExternalReportView = new CbmExternalReportViewModel(NavigationContext, _cbmExternalReportParameters);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs even when creation throws, so each AddIsBusy is balanced and the busy state
                // is released.
                RemoveIsBusy();
            }
        }

        public override void Cleanup()
        {
            if (_cbmExternalReportView != null)
            {
                _cbmExternalReportView.Cleanup();
                // Clearing the field rather than the property skips the Set change notification.
                _cbmExternalReportView = null;
            }
            base.Cleanup();
        }
    }
}
