using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CBMReport;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder.CBMJobs
{
    /// <summary>
    /// View model for the history of a completed fluid-analysis (lube-oil or fuel-oil) CBM job. It
    /// shows the same job details, triggered jobs and landing form as the fuel-oil history, and
    /// adds the external CBM report opened with the parameters the caller passes in.
    /// </summary>
    public class FluidAnalysisHistoryViewModel : FuelOilHistoryViewModel
    {
        #region Private Fields
        private CbmReportParameter _cbmExternalReportParameters;
        private CbmExternalReportViewModel _cbmExternalReport;
        private GalaSoft.MvvmLight.Command.RelayCommand _viewCbmReportCommand;
        #endregion

        #region Public Properties

        /// <summary>
        /// The work order history and vessel the external CBM report is opened for.
        /// </summary>
        public CbmReportParameter CbmExternalReportParameters
        {
            get => _cbmExternalReportParameters;
            set
            {
                this.Set(() => CbmExternalReportParameters, ref _cbmExternalReportParameters, value);
                ViewCbmReportCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// The external CBM report, built when the user asks to view it.
        /// </summary>
        public CbmExternalReportViewModel CbmExternalReport
        {
            get => _cbmExternalReport;
            set => this.Set(() => CbmExternalReport, ref _cbmExternalReport, value);
        }

        public GalaSoft.MvvmLight.Command.RelayCommand ViewCbmReportCommand =>
            _viewCbmReportCommand ?? (_viewCbmReportCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewCbmReport, CanViewCbmReport));

        #endregion

        #region Constructor
        public FluidAnalysisHistoryViewModel()
        {
        }

        public FluidAnalysisHistoryViewModel(INavigationContext context, ReportWorkOrderViewModel workOrderDetail, UserMenuItem selectedVessel) : base(context, workOrderDetail, selectedVessel)
        {
        }
        #endregion

        #region Private Methods

        private bool CanViewCbmReport()
        {
            return CbmExternalReportParameters != null && !string.IsNullOrWhiteSpace(CbmExternalReportParameters.WorkOrderHistoryId);
        }

        private void ViewCbmReport()
        {
            if (_cbmExternalReport != null)
            {
                _cbmExternalReport.Cleanup();
            }
            CbmExternalReport = new CbmExternalReportViewModel(NavigationContext, CbmExternalReportParameters);
        }

        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            if (_cbmExternalReport != null)
            {
                _cbmExternalReport.Cleanup();
                _cbmExternalReport = null;
            }
            _viewCbmReportCommand = null;
            _cbmExternalReportParameters = null;
            base.Cleanup();
        }
        #endregion
    }
}
