/*
 * Shows the job safety analysis library for one vessel: its vessel header and its list of library
 * jobs. RefreshAsync reads the vessel id and name from a JSANavigationParameter and cancels
 * earlier work. It then awaits the header load and the list load in turn, and finally re-evaluates
 * the buttons. Selecting a library job enables two commands: creating a new job from that library
 * entry, and opening the entry read-only in the library wizard. The refresh command reloads only
 * the list.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.JSALibrary;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.ViewLibrary
{
    public class ViewLibraryStartViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set only from a JSANavigationParameter. Its value survives a refresh that passes no such
        /// parameter.
        /// </summary>
        private string _vesselId;
        private string _vesselName;
        private SpecialisedObservableCollection<JsaLibraryJobDetailResponseViewModel> _jsaLibrary;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private RelayCommand _createJobCommand;
        private RelayCommand _refreshCommand;
        private RelayCommand _viewJsaLibraryCommand;

        public SpecialisedObservableCollection<JsaLibraryJobDetailResponseViewModel> JsaLibrary
        {
            get { return _jsaLibrary; }
            set { Set(() => JsaLibrary, ref _jsaLibrary, value); }
        }
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        public RelayCommand CreateJobCommand
        {
            get { return _createJobCommand ?? (_createJobCommand = new RelayCommand(CreateJob, CanCreateJob)); }
        }
        public RelayCommand RefreshCommand
        {
            get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshPage)); }
        }
        public RelayCommand ViewJsaLibraryCommand
        {
            get { return _viewJsaLibraryCommand ?? (_viewJsaLibraryCommand = new RelayCommand(ViewJsaLibrary, CanViewJsaLibrary)); }
        }

        public ViewLibraryStartViewModel() : base("Job Safety Analysis Library", "Job Safety Analysis Library", new ResourceIcon("JobSafetyAnalysisGeometry"))
        {
        }
        
        public async override Task RefreshAsync(object? parameter)
        {
            // Any other parameter type keeps the previous vessel id and name.
            if (parameter != null && parameter is JSANavigationParameter)
            {
                JSANavigationParameter? param = parameter as JSANavigationParameter;
                if (param != null)
                {
                    _vesselId = param.vesselId;
                    _vesselName = param.vesselName;
                }
            }

            // cacelling previous requests that might be in progress
            ReleaseCurrentCancelationToken();
            // The token is taken after the release, so this refresh's list request is tied to the
            // new token.
            var token = GetCurrentCancellationToken();

            // get vessel details from vesselId received in parameter
            await GetVesselHeaderDetail();

            // get jsa jobs list based on vesselId
            await GetJsaLibraryJobDetailsListAsync(token);

            // raising command changes to enable/disable button as when needed
            RaiseCommandChanges();
        }

        /// <summary>
        /// Both commands are created lazily. A command not yet accessed has no bound button to
        /// update, so it is skipped.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if(_createJobCommand != null)
            {
                _createJobCommand.RaiseCanExecuteChanged();
            }
            if(_viewJsaLibraryCommand != null)
            {
                _viewJsaLibraryCommand.RaiseCanExecuteChanged();
            }
        }

        private async Task GetJsaLibraryJobDetailsListAsync(System.Threading.CancellationToken token)
        {
            // The response stays null when the call is cancelled. A cancellation is swallowed.
            List<JsaLibraryJobDetailResponse>? response = null;
            JsaLibraryJobDetailRequest request = new JsaLibraryJobDetailRequest
            {
                VesselId = _vesselId
            };
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselJSAService.GetJsaLibraryDetailsListForVesselJsa(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A null response (cancelled request) leaves the previous collection in place; an empty
            // response replaces it with an empty list.
            if (response != null)
            {
                // A new collection is built on every successful load, so any earlier selection is
                // gone. The selection handler is attached to this new collection.
                JsaLibrary = new SpecialisedObservableCollection<JsaLibraryJobDetailResponseViewModel>();
                JsaLibrary.AddRange(response.Select(x => new JsaLibraryJobDetailResponseViewModel(x, NavigationContext)).ToList());
                // Any change of selection re-evaluates both commands, so the buttons follow the
                // selection.
                JsaLibrary.OnSelectedItemChanged += OnSelectedItemChange;
            }
        }

        private bool CanCreateJob()
        {
            // CanViewJsaLibrary below applies the same rule: both commands need a selected library
            // job.
            return JsaLibrary != null && JsaLibrary.SelectedItem != null;
        }

        private void CreateJob()
        {
            // A null JobId with IsInEditMode false starts a new job. JsaLibraryJobId and
            // IsFromJsaLibrary tell the wizard which library job to start from.
            JSANavigationParameter parameter = new JSANavigationParameter()
            {
                vesselId = _vesselId,
                JobId = null,
                vesselName = _vesselName,
                IsInEditMode = false,
                JsaLibraryJobId = JsaLibrary != null && JsaLibrary.SelectedItem != null ? JsaLibrary.SelectedItem.JobId : null,
                IsFromJsaLibrary = true,
            };
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateCreateJobWizardView(NavigationContext, parameter);
        }

        private void OnSelectedItemChange(JsaLibraryJobDetailResponseViewModel obj)
        {
            RaiseCommandChanges();
        }

        private async Task GetVesselHeaderDetail()
        {
            // The header view model is reused across refreshes. Its VesselId is reassigned and
            // reloaded on every RefreshAsync, so it follows the latest vessel.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new Framework.Common.Module.ViewModel.Marine.VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;

            AddIsBusy();
            if (VesselHeaderDetail != null)
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            RemoveIsBusy();
        }

        private void RefreshPage()
        {
            // The list reload runs without being awaited.
            Task refreshTask = RefreshPageAsync();
        }

        private async Task RefreshPageAsync()
        {
            // Unlike RefreshAsync, it does not call ReleaseCurrentCancelationToken first, and it
            // reloads only the list, not the vessel header.
            var token = GetCurrentCancellationToken();
            await GetJsaLibraryJobDetailsListAsync(token);
        }

        private bool CanViewJsaLibrary()
        {
            return JsaLibrary != null && JsaLibrary.SelectedItem != null;
        }

        private void ViewJsaLibrary()
        {
            // Opens the selected library job in the library wizard with IsInViewMode set.
            MarineMaintenanceParameter parameter = new MarineMaintenanceParameter()
            {
                JobId = JsaLibrary != null && JsaLibrary.SelectedItem != null ? JsaLibrary.SelectedItem.JobId : null,
                IsInViewMode = true
            };
            VMService.ModuleNavigationService.MarineMaintenance.NavigateToCreateJSALibraryWizardView(NavigationContext, parameter);
        }
        /// <summary>
        /// The collection is released before the command fields are nulled and the base cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
            if(_jsaLibrary != null)
            {
                _jsaLibrary.Cleanup();
                _jsaLibrary = null;
            }
            _createJobCommand = null;
            _viewJsaLibraryCommand = null;
            _refreshCommand = null;
            base.Cleanup();
        }
    }
}
