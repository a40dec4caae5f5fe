/*
 * Presents the investigation findings of one hazardous-occurrence report as a sub-tab that opens
 * read-only and can be switched into edit mode. Refresh clears the current finding, recomputes
 * permissions, takes the vessel and incident keys from the parameter, and starts a background load
 * that builds a fresh finding view model. The tab subscribes to that view model's change and save
 * events. Changes re-evaluate the Save, Cancel and Edit commands, and a successful save refreshes
 * the tab. Cancel discards edits by refreshing the same way.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Causation
{
    public class InvFindingsSubTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        /// <summary>
        /// Keys for the service lookup; a null parameter to Refresh leaves the previous values in
        /// place.
        /// </summary>
        private string _vesselId;
        private string _incidentId;
        private bool _isVesselInManagement;
        private bool _hasPermissions;
        private bool _isReadOnlyMode;

        /// <summary>
        /// Owned by this tab: it is unsubscribed and cleaned up before each reload and on Cleanup.
        /// </summary>
        private HazOccInvestigationFindingViewModel _investigationFindings;

        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _editReportCommand;

        public bool HasPermissions
        {
            get => _hasPermissions;
            set => Set(() => HasPermissions, ref _hasPermissions, value);
        }

        public bool IsReadOnlyMode
        {
            get => _isReadOnlyMode;
            set => Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value);
        }

        public HazOccInvestigationFindingViewModel InvestigationFindings
        {
            get => _investigationFindings;
            set => Set(() => InvestigationFindings, ref _investigationFindings, value);
        }

        /// <summary>
        /// The command is created on first access, so RaiseCommandChanges also creates any command
        /// not yet bound.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                       ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand
                       ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }

        public RelayCommand EditReportCommand
        {
            get
            {
                return _editReportCommand
                       ?? (_editReportCommand = new RelayCommand(EditReport, CanEditReport));
            }
        }

        /// <summary>
        /// Starts read-only; editing needs the vessel to be in management, the permission and a
        /// call to EditReport.
        /// </summary>
        public InvFindingsSubTabViewModel(INavigationContext context, bool isVesselInManagement)
            : base(context, "INVESTIGATION FINDINGS", false)
        {
            _isReadOnlyMode = true;
            _isVesselInManagement = isVesselInManagement;
        }

        /// <summary>
        /// Design-time constructor; it fills in sample data only when IsInDesignMode is true.
        /// </summary>
        public InvFindingsSubTabViewModel()
            : base(NavigationContext.DesignContext(), "INVESTIGATION FINDINGS", false)
        {
            if (IsInDesignMode)
            {
                _hasPermissions = true;
                IsReadOnlyMode = true;
                InvestigationFindings = new HazOccInvestigationFindingViewModel(new HazOccInvestigationFinding
                {
                    Analysis = @"Description for medical illness for Passenger accident.",
                    Risk = @"Risk for the passenger accident report."
                }, NavigationContext.DesignContext());
            }
        }

        //Set Permission
        public override void Initialise()
        {
            // Writes the backing field directly, so no change notification is raised; Refresh
            // later narrows this value through SetPermissions.
            _hasPermissions =
                VMService.ModuleService.GetSecurityKey("HazOcs",
                        "261A58AE-E79D-4261-B3D5-0EC607755A6E")
                    .Permission;
        }

        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            // The old finding is detached first so its events cannot trigger commands or refreshes
            // while the replacement loads.
            CleanupInvestigationFindings();
            // Any refresh, including Cancel and a successful save, drops the user back to
            // read-only mode.
            IsReadOnlyMode = true;
            SetPermissions();

            if (parameter != null)
            {
                _vesselId = parameter.VesselId;
                _incidentId = parameter.Identifier;
            }

            RaiseCommandChanges();

            // The load is not awaited, so Refresh returns while InvestigationFindings may still be
            // null; CanSave and CanCancel treat null as not dirty.
            var unusedTask = GetInvestigationFindingDetail(parameter);
        }

        public override bool Validate()
        {
            // The child is validated before the base call, so its validation runs even when the
            // base check fails.
            var investigationFidingsValid = true;
            if (_investigationFindings != null)
                investigationFidingsValid = _investigationFindings.Validate();

            return base.Validate() && investigationFidingsValid;
        }

        /// <summary>
        ///     To Set Permission Based On IncidentDetails
        /// </summary>
        private void SetPermissions()
        {
            if (Parameter != null && Parameter.IncidentCommon != null)
            {
                // Reads the base Parameter rather than the Refresh argument. Because the current
                // value is ANDed in, a closed incident sets it to false, and it stays false on
                // later refreshes until Initialise reads the key again.
                HasPermissions = !Parameter.IncidentCommon.IsClosed && HasPermissions;
            }
        }

        /// <summary>
        /// To clean the InvestigationFindings details
        /// </summary>
        private void CleanupInvestigationFindings()
        {
            if (_investigationFindings != null)
            {
                _investigationFindings.PropertyChanged -= InvestigationFindings_PropertyChanged;
                _investigationFindings.SaveExecuted -= InvestigationFindings_SaveExecuted;
                _investigationFindings.Cleanup();
                _investigationFindings = null;
            }
        }

        /// <summary>
        /// To Edit the Report
        /// </summary>
        private void EditReport()
        {
            if (_hasPermissions)
            {
                // Entering edit mode makes CanEditReport false, so the command cannot switch back;
                // returning to read-only happens through Refresh.
                IsReadOnlyMode = !IsReadOnlyMode;
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// To check the edit report command..
        /// </summary>
        /// <returns></returns>
        private bool CanEditReport()
        {
            return _isVesselInManagement && _hasPermissions && IsReadOnlyMode;
        }

        /// <summary>
        /// To Get Investigation Finding Detail.
        /// </summary>
        private async Task GetInvestigationFindingDetail(HazOccPreviewResponseViewModel parameter)
        {
            AddIsBusy();
            // Cancels any load still running from an earlier refresh before starting a new one, so
            // only the latest request proceeds.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            HazOccInvestigationFinding investigationFinding = null;
            try
            {
                // Uses the stored keys rather than the parameter; without both keys nothing is
                // fetched and an empty finding is shown.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_incidentId))
                {
                    investigationFinding =
                        await VMService.DataService.VesselHazoccService.GetHazOccInvestigationFinding(_vesselId,
                            _incidentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null result, whether from missing keys, a cancelled call or no stored finding,
            // still produces an empty editable finding, so InvestigationFindings is non-null once
            // the load ends.
            if (investigationFinding != null)
            {
                InvestigationFindings = new HazOccInvestigationFindingViewModel(investigationFinding,
                    NavigationContext, _vesselId);
            }
            else
            {
                InvestigationFindings = new HazOccInvestigationFindingViewModel(new HazOccInvestigationFinding(),
                    NavigationContext,
                    _vesselId);
            }

            // Subscribed here and removed in CleanupInvestigationFindings, which keeps one
            // subscription per finding instance.
            InvestigationFindings.PropertyChanged += InvestigationFindings_PropertyChanged;
            InvestigationFindings.SaveExecuted += InvestigationFindings_SaveExecuted;
        }

        /// <summary>
        /// To Raise The Change For Commands.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Called after mode, permission or finding changes so bound buttons re-query CanSave,
            // CanCancel and CanEditReport.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }

            if (EditReportCommand != null)
            {
                EditReportCommand.RaiseCanExecuteChanged();
            }
        }

        #region Events

        private void InvestigationFindings_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        private void InvestigationFindings_SaveExecuted(object sender, EventArgs<bool> events)
        {
            // A reload follows only when the save reports success (Data true); a failed save keeps
            // the user's edits on screen.
            if (events != null && events.Data)
            {
                Refresh(Parameter);
            }
        }

        #endregion

        #region Save

        public bool CanSave()
        {
            return InvestigationFindings != null && InvestigationFindings.IsDirty;
        }

        public void Save()
        {
            if (Validate())
            {
                // The save runs in the background; its outcome comes back through SaveExecuted,
                // not through this method.
                var unusedTask = SaveInvestigationFinding();
            }
        }

        private async Task SaveInvestigationFinding()
        {
            AddIsBusy();
            try
            {
                await InvestigationFindings.Save();
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        #region Cancel

        private void Cancel()
        {
            // Reloading from the service throws away unsaved edits and restores read-only mode.
            Refresh(Parameter);
        }

        public bool CanCancel()
        {
            return InvestigationFindings != null && InvestigationFindings.IsDirty;
        }
        #endregion

        public override void Cleanup()
        {
            // Drops the cached commands so later access creates new instances; the finding view
            // model is then detached and cleaned before the base cleanup.
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            if (_cancelCommand != null)
            {
                _cancelCommand = null;
            }

            if (_editReportCommand != null)
            {
                _editReportCommand = null;
            }

            CleanupInvestigationFindings();

            base.Cleanup();
        }
    }
}
