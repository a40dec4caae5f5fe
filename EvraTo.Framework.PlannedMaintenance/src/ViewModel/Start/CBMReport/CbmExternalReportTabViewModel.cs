/*
 * Provides the CBM REPORT tab, which holds the report parameters given at construction and creates
 * the CbmExternalReportViewModel that shows the report the first time it is refreshed. Cleanup
 * releases that view model, so a later Refresh would build a fresh one.
 */
using System;
using CefSharp.Wpf;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CBMReport
{
    public class CbmExternalReportTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Stored by the full constructor and handed to the report view model; the design-time
        /// constructor leaves it null.
        /// </summary>
        private CbmReportParameter _cbmExternalReportParameters;
        private CbmExternalReportViewModel _cbmExternalReportView;
        public CbmExternalReportViewModel CbmExternalReportView
        {
            get { return _cbmExternalReportView; }
            set
            {
              Set(() => CbmExternalReportView, ref _cbmExternalReportView, value);
            }
        }
        public CbmExternalReportTabViewModel(INavigationContext navigationContext, bool canChangeTabOnDirty, CbmReportParameter cbmReportParameter)
            : base(
                navigationContext,
                "CBM REPORT",
                canChangeTabOnDirty,
                false)
        {
            _cbmExternalReportParameters = cbmReportParameter;
        }
        /// <summary>
        /// Design-time constructor using a design navigation context and no report parameters; its
        /// IsInDesignMode branch is empty.
        /// </summary>
        public CbmExternalReportTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(),
                "CBM REPORT",
                false)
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
            // The busy indicator is raised around the construction and always lowered in the
            // finally block, even when an OperationCanceledException is swallowed.
            AddIsBusy();

            try
            {
                //Make sure we have somehting to Load
                if (_cbmExternalReportView == null)
                {
                    // The report view model is built once and kept; later refreshes reuse it, so
                    // the parameters passed at construction are the only ones it ever sees. It is
                    // assigned through the property, so a change notification is raised for
                    // CbmExternalReportView here.
                    CbmExternalReportView = new CbmExternalReportViewModel(NavigationContext, _cbmExternalReportParameters);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// The report view model is cleaned up before the base cleanup, and the field is cleared
        /// directly, so no change notification is raised for CbmExternalReportView.
        /// </summary>
        public override void Cleanup()
        {
            if (_cbmExternalReportView != null)
            {
                _cbmExternalReportView.Cleanup();
                _cbmExternalReportView = null;
            }
            base.Cleanup();
        }
    }
}
