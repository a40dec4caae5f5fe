/*
 * Lets the user pick one report e-form and hands its EtpId back to whoever opened this view.
 * RefreshAsync first reads an EformNavigationParameter, then loads the vessel header and then the
 * list of e-forms available for mapping. Each selection change in the list calls
 * RaiseCommandChanges, which re-evaluates whether the map command can run. Running the command
 * passes the selected EtpId to the callback from the navigation parameter and closes the view.
 * Cleanup releases both child view models and drops the callback and the command.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.Eforms;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportEform
{
    public class MapReportEformViewModel : BaseNavigationViewModel
    {

        #region Private Member Variables
        /// <summary>
        /// Callback taken from the navigation parameter; it receives the EtpId of the chosen e-form
        /// when the map command runs.
        /// </summary>
        private Action<string> OnReportEformSelectedToMap;

        private string _vesselId;
        /// <summary>
        /// EtpId to preselect; it reaches the collection only when the collection is first created.
        /// </summary>
        private string _selectedReportEformEtpId;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private ReportEformToMapEntityCollection _reportEforms;
        #endregion

        #region Constructor

        public MapReportEformViewModel() : base("Map Report E-Form", "Map Report E-Form", null)
        {
        }

        #endregion

        #region Public Properties

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public ReportEformToMapEntityCollection ReportEforms
        {
            get { return _reportEforms; }
            set { Set(() => ReportEforms, ref _reportEforms, value); }
        }
        #endregion

        #region Commands

        #region MapReportEformCommand

        private RelayCommand _mapReportEformCommand;

        public RelayCommand MapReportEformCommand
        {
            get
            {
                // Created on first access; CanMapReportEform keeps it disabled until an item is
                // selected and RaiseCanExecuteChanged is called.
                return _mapReportEformCommand ??
                       (_mapReportEformCommand = new RelayCommand(MapReportEform, CanMapReportEform));
            }
        }



        #endregion

        #endregion

        #region Public Methods

        /// <summary>
        /// Parameters must be read before loading, because the header and the collection both use
        /// the fields set there.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractNavigationParameter(parameter);

            await GetViewDataAsync();
        }

        public override void RaiseCommandChanges()
        {
            if (MapReportEformCommand != null)
            {
                // Re-runs CanMapReportEform; the collection calls this method on every selection
                // change.
                MapReportEformCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion

        #region Private Methods

        private void ExtractNavigationParameter(object parameter)
        {
            // Any other parameter type is ignored, so the fields keep their earlier values, or
            // stay null on the first load.
            if (parameter is EformNavigationParameter navigationParameter)
            {
                _vesselId = navigationParameter.VesselId;
                _selectedReportEformEtpId = navigationParameter.SelectedReportFormEtpId;
                OnReportEformSelectedToMap = navigationParameter.OnEformSelectedToMap;
            }
        }

        private async Task GetViewDataAsync()
        {
            // The header is awaited before the e-form list is refreshed.
            await GetVesselHeaderDetail();
            GetReportEformsToMap();
        }

        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused; later refreshes only update its
            // VesselId.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            // The busy count is released in finally, so a failing RefreshDetail does not leave the
            // view busy.
            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void GetReportEformsToMap()
        {
            // Created once, so the preselected EtpId from the first navigation stays fixed in it;
            // the selection hook wires list changes to command state.
            if (ReportEforms == null)
            {
                ReportEforms = new ReportEformToMapEntityCollection(NavigationContext, _selectedReportEformEtpId)
                {
                    OnSelectedReportEformChanged = RaiseCommandChanges
                };
            }

            ReportEforms.Refresh();
        }

        private bool CanMapReportEform()
        {
            // Needs both a loaded list and a selected item.
            return ReportEforms != null && ReportEforms.SelectedItem != null;
        }

        private void MapReportEform()
        {
            // The callback runs only when it was supplied and an item is selected; the view closes
            // in either case.
            if (OnReportEformSelectedToMap != null && 
                ReportEforms != null && ReportEforms.SelectedItem != null)
            {
                OnReportEformSelectedToMap(ReportEforms.SelectedItem.EtpId);
            }

            CloseAfterSave();
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Children are cleaned up and nulled and the callback cleared before the base cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_reportEforms != null)
            {
                _reportEforms.Cleanup();
                _reportEforms = null;
            }

            _mapReportEformCommand = null;
            OnReportEformSelectedToMap = null;

            base.Cleanup();
        }

        #endregion
    }
}
