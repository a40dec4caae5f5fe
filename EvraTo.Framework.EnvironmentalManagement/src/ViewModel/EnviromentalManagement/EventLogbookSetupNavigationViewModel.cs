/*
 * Drives the logbook setup screen for one vessel. RefreshAsync stores the navigation parameter in
 * _envParam and loads two lists at the same time: the editable setup rows and the office
 * applicable logbooks. The select-all flag pushes its value down to the enabled rows. Each row's
 * PropertyChanged recomputes that flag and the Activate command's enablement. ActivateCommand
 * validates the rows, saves the selected enabled ones, then alerts, broadcasts a landing page
 * refresh, clears dirty flags and closes. Cleanup releases both collections.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement
{
    public class EventLogbookSetupNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set by RefreshAsync; both loaders and the row setup read VesselId from this field.
        /// </summary>
        EnvironmentalManagementParameter _envParam;
        SpecialisedObservableCollection<EnvironmentLogbookSetupDetailResponseViewModel> _setupDetails;
        /// <summary>
        /// property setting for set and get data
        /// </summary>       
        public SpecialisedObservableCollection<EnvironmentLogbookSetupDetailResponseViewModel> SetupDetails
        {
            get { return _setupDetails; }
            set { Set(() => SetupDetails, ref _setupDetails, value); }
        }

        bool _isLogbookAllSelected;
        /// <summary>
        /// property setting for select All logbook
        /// </summary>       
        public bool IsLogbookAllSelected
        {
            get { return _isLogbookAllSelected; }
            set
            {
                // Set returns true only on an actual change, so rows are touched only then. Rows
                // with check boxes disabled keep their selection: with three rows of which two are
                // enabled, setting true selects just those two.
                if (Set(() => IsLogbookAllSelected, ref _isLogbookAllSelected, value))
                {
                    bool isSelectAll = _isLogbookAllSelected;
                    if (SetupDetails != null && SetupDetails.Any(x => x.IsLogbookCheckEnable))
                    {
                        SetupDetails.Where(x => x.IsLogbookCheckEnable).ToList().ForEach(y => y.IsLogbookSelected = isSelectAll);
                    }
                }
            }
        }

        /// <summary>
        /// Recomputed after each load: true when at least one row has its check box enabled.
        /// </summary>
        bool _isLogbookAllEnable;
        /// <summary>
        /// property setting for set and and all select and deselect icon
        /// </summary>       
        public bool IsLogbookAllEnable
        {
            get { return _isLogbookAllEnable; }
            set { Set(() => IsLogbookAllEnable, ref _isLogbookAllEnable, value); }
        }

        /// <summary>
        /// Taken from the parameter on refresh; when true, every loaded row gets its check box
        /// disabled.
        /// </summary>
        bool _isViewMode;
        /// <summary>
        /// property setting for get and set IsViewMode
        /// </summary>       
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        SpecialisedObservableCollection<EnvironmentVesselApplicableLogbookDetailViewModel> _officeApplicableLogbook;
        /// <summary>
        /// property setting for get and set office applicable logbook
        /// </summary>       
        public SpecialisedObservableCollection<EnvironmentVesselApplicableLogbookDetailViewModel> OfficeApplicableLogbook
        {
            get { return _officeApplicableLogbook; }
            set { Set(() => OfficeApplicableLogbook, ref _officeApplicableLogbook, value); }
        }

        #region Command
        RelayCommand _activateCommand;
        /// <summary>
        /// Command representing the Activate functionality
        /// </summary>
        public RelayCommand ActivateCommand
        {
            get
            {
                // Created once on first access; its CanExecute is re-evaluated whenever a row
                // property changes, through PropertyChanges.
                return _activateCommand ?? (_activateCommand = new RelayCommand(Activate, CanActivate));
            }
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public EventLogbookSetupNavigationViewModel()
            : base("Log Book Setup", "Log Book Setup", null)
        {

        }

        public override async Task RefreshAsync(object parameter)
        {
            // A parameter of another type yields null, which leaves IsViewMode false.
            _envParam = parameter as EnvironmentalManagementParameter;
            IsViewMode = (_envParam != null) && _envParam.IsViewMode;
            // The old token is released and a fresh one is made, then shared by both loads.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Both loads run concurrently, and each adds and removes its own busy mark.
            await Task.WhenAll(
                GetLogbookSetupDetails(_envParam,token), 
                GetOfficeLogbookSetup(_envParam, token));
        }

        public override bool Validate()
        {
            var isValidate = true;
            if (SetupDetails != null && SetupDetails.Any())
            {
                // Validate sits on the left of && so it runs on every row, even after one fails,
                // and each row gets its own check. For rows that fail then pass, the result is
                // still false.
                SetupDetails.ToList().ForEach(x => isValidate = x.Validate() && isValidate);
            }
            return base.Validate() && isValidate;
        }

        async Task GetLogbookSetupDetails(EnvironmentalManagementParameter envParam, CancellationToken token)
        {
            EnvironmentLogbookSetupDetailRequest setupRequest = new EnvironmentLogbookSetupDetailRequest { VesselId = _envParam.VesselId };
            List<EnvironmentLogbookSetupDetailResponse> response = null;
            // The finally block keeps AddIsBusy and RemoveIsBusy paired, even on cancellation or
            // an exception.
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetEnvironmentLogbookSetupDetail(setupRequest,token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null, empty or cancelled response leaves SetupDetails as it was.
            if (response != null && response.Any())
            {
                SetupDetails = new SpecialisedObservableCollection<EnvironmentLogbookSetupDetailResponseViewModel>(response.Select(x => new EnvironmentLogbookSetupDetailResponseViewModel(x, NavigationContext, false)));
                if (SetupDetails != null && SetupDetails.Any())
                {
                    SetupDetails.ToList().ForEach(x =>
                    {
                        // Any row property change, not only selection, re-runs PropertyChanges.
                        x.PropertyChanged += PropertyChanges;
                        x.VesselId = _envParam.VesselId;
                        x.SetStartMarkDirty();
                        if (IsViewMode) { x.IsLogbookCheckEnable = false; }
                    });
                }
            }
            // For example, in view mode every row is disabled, so the select-all control is
            // disabled too.
            IsLogbookAllEnable = SetupDetails != null && SetupDetails.Any(x => x.IsLogbookCheckEnable);
        }

        private void PropertyChanges(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // "All selected" means the list is non-empty and no enabled row is unselected;
            // disabled rows are ignored. For a selected enabled row plus an unselected disabled
            // row, the result is true.
            bool isAllSelected = SetupDetails != null && SetupDetails.Any() && !(SetupDetails.Any(x => x.IsLogbookCheckEnable && !x.IsLogbookSelected));
            if (isAllSelected && !IsLogbookAllSelected)
            {
                // Writes the field and raises the notification directly, bypassing the setter.
                // This keeps the setter from pushing the value back onto the rows and overwriting
                // their individual selections.
                _isLogbookAllSelected = true;
                RaisePropertyChanged(() => IsLogbookAllSelected);
            }
            else if (!isAllSelected && IsLogbookAllSelected)
            {
                _isLogbookAllSelected = false;
                RaisePropertyChanged(() => IsLogbookAllSelected);
            }
            // Row edits can change whether anything is selected, so the command's enablement is
            // refreshed here.
            ActivateCommand?.RaiseCanExecuteChanged();
        }

        #region Command Validation
        private bool CanActivate()
        {
            // Needs at least one row that is both selected and enabled, plus the Permission flag
            // of the module service's security key.
            return (SetupDetails != null && SetupDetails.Any(x => x.IsLogbookSelected && x.IsLogbookCheckEnable)) &&
                VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "ACE4F272-9D09-4604-A99D-BB4240BF7511").Permission;
        }

        private void Activate()
        {
            // Rows are validated on the UI thread first; the save runs without being awaited.
            if(Validate())
                _ = ActivateAsync();
        }
        private async Task ActivateAsync()
        {
            // Checked again, since selection or permission may have changed before this runs.
            if (CanActivate())
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                UpdateResponse<bool> response = null;
                AddIsBusy();
                try
                {
                    // Sends the Entity of each enabled, selected row; unselected or disabled rows
                    // are not sent.
                    response = await VMService.DataService.VesselEnvManService.SaveEnvironmentLogbookSetupDetail(SetupDetails.Where(x => x.IsLogbookCheckEnable && x.IsLogbookSelected).Select(y => y.Entity).ToList(), true, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // On failure or cancellation nothing more happens: no alert, dirty flags stay set
                // and the view stays open.
                if (response != null && response.OperationSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Log book setup done successfully.");
                    Messenger.Default.Send(true, "RefreshLandingPage");
                    // Dirty flags are cleared before CloseAfterSave runs.
                    ClearAllIsDirty();
                    base.CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Clears dirty state on this view model, the collection, each row, the navigation context
        /// and that context's parent, where present.
        /// </summary>
        private void ClearAllIsDirty()
        {
            ClearIsDirty();
            if (SetupDetails != null)
            {
                SetupDetails.ClearIsDirty();
                if (SetupDetails.Any())
                {
                    SetupDetails.ToList().ForEach(x => x.ClearIsDirty());
                }
            }
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
            }
        }

        #endregion

        async Task GetOfficeLogbookSetup(EnvironmentalManagementParameter envParam, CancellationToken token)
        {
            // Requests the vessel logbook view of the applicable logbooks for the same vessel.
            var request = new EnvironmentVesselApplicableLogbookDetailRequest
            {
                VesselId = _envParam.VesselId,
                IsVesselLogbookView = true,
            };

            List<EnvironmentVesselApplicableLogbookDetail> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselEnvManService.GetEnvironmentVesselApplicableLogbookDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Unlike the setup rows, this list is always replaced: null, empty or cancelled
            // responses give an empty collection bound to NavigationContext.
            if (response != null && response.Any())
            {
                OfficeApplicableLogbook = new SpecialisedObservableCollection<EnvironmentVesselApplicableLogbookDetailViewModel>(NavigationContext, 
                    response.Select(x => new EnvironmentVesselApplicableLogbookDetailViewModel(x, NavigationContext)));
            }
            else
            {
                OfficeApplicableLogbook = new SpecialisedObservableCollection<EnvironmentVesselApplicableLogbookDetailViewModel>(NavigationContext);
            }
        }

        public override void Cleanup()
        {
            // SetupDetails is cleared through its property, which raises a change notification.
            // The office list is cleared through its field, which raises none.
            if (SetupDetails != null)
            {
                SetupDetails.Cleanup();
                SetupDetails = null;
            }
            if (_officeApplicableLogbook != null)
            {
                _officeApplicableLogbook.Cleanup();
                _officeApplicableLogbook = null;
            }
            base.Cleanup();
        }
    }
}
