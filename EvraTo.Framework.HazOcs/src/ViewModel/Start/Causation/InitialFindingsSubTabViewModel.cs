using GalaSoft.MvvmLight.Command;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Causation
{
    /// <summary>
    /// Initial finding ViewModel, sub tab of investigation tab
    /// </summary>
    public class InitialFindingsSubTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        #region Instance Variables
        /// <summary>
        /// The vessel identifier
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// The incident identifier
        /// </summary>
        private string _incidentId;

        /// <summary>
        /// The vessel is in management
        /// </summary>
        private bool _isVesselInManagement;

        /// <summary>
        /// The permission to edit report.
        /// </summary>
        private bool _hasPermissions;

        /// <summary>
        /// Is read only mode flag
        /// </summary>
        private bool _isReadOnlyMode;

        /// <summary>
        /// The initial finding
        /// </summary>
        private HazOccInitialFindingViewModel _initialFindings;
        #endregion

        #region Properties
        /// <summary>
        /// Get or sets the flag of the view model has permission or not.
        /// </summary>
        public bool HasPermissions
        {
            get { return _hasPermissions; }
            set { this.Set(() => HasPermissions, ref _hasPermissions, value); }
        }

        /// <summary>
        /// Get or sets the flag of the view model is read only mode or not.
        /// </summary>
        public bool IsReadOnlyMode
        {
            get { return _isReadOnlyMode; }
            set { this.Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value); }
        }

        /// <summary>
        /// Gets or sets the initial finding.
        /// </summary>
        public HazOccInitialFindingViewModel InitialFindings
        {
            get { return _initialFindings; }
            set { this.Set(() => InitialFindings, ref _initialFindings, value); }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Save command instance.
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// Gets the Save
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        /// <summary>
        /// Cancel command instance.
        /// </summary>
        private RelayCommand _cancelCommand;

        /// <summary>
        /// Gets the Cancel
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }

        /// <summary>
        /// Edit report command instance.
        /// </summary>
        private RelayCommand _editReportCommand;

        /// <summary>
        /// Gets the EditReport
        /// </summary>
        public RelayCommand EditReportCommand
        {
            get
            {
                return _editReportCommand ?? (_editReportCommand = new RelayCommand(EditReport, CanEditReport));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// <code>InitialFindingsSubTabViewModel</code> class constructor.
        /// </summary>
        /// <param name="context"> navigation context</param>
        /// <param name="isVesselInManagement">is vessel inmanagement</param>
        public InitialFindingsSubTabViewModel(INavigationContext context, bool isVesselInManagement) : base(context, "SHIPS FINDINGS", true)
        {
            // initial setup
            _isReadOnlyMode = true;
            _isVesselInManagement = isVesselInManagement;
        }

        /// <summary>
        /// <code>InitialFindingsSubTabViewModel</code> class constructor.
        /// </summary>
        public InitialFindingsSubTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "SHIPS FINDINGS", true)
        {
            // Is it design mode?
            if (IsInDesignMode)
            {
                _hasPermissions = true;
                this.IsReadOnlyMode = true;
                this.InitialFindings = new HazOccInitialFindingViewModel(new HazOccInitialFinding()
                {
                    Analysis = "Description for medical illness for Passenger accident.",
                    Risk = "Risk for the passenger accident report."
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initialises this instance.
        /// </summary>
        public override void Initialise()
        {
            // check permission
            _hasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs", "261A58AE-E79D-4261-B3D5-0EC607755A6E").Permission;
        }

        /// <summary>
        /// Refresh the view model.
        /// </summary>
        /// <param name="parameter">Incident Identifier to Refresh</param>
        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            // The previous findings are unhooked and cleaned up before the reload, so their
            // PropertyChanged and SaveExecuted events can no longer reach this tab.
            CleanupInitialFindings();

            IsReadOnlyMode = true;

            // This reads Parameter and not the incoming argument. A closed report turns permission
            // off, and only Initialise can turn it back on.
            SetPermissions();

            // When the parameter is null, the ids from the previous refresh are kept, so the
            // findings for the earlier incident are reloaded.
            if (parameter != null)
            {
                _vesselId = parameter.VesselId;
                _incidentId = parameter.Identifier;
            }

            RaiseCommandChanges();
            // This call is not awaited. InitialFindings stays null until the load completes, so
            // Save and Cancel are disabled during that time.
            GetInitialFindings();
        }

        /// <summary>
        /// Set permissions.
        /// </summary>
        private void SetPermissions()
        {
            if (this.Parameter != null && this.Parameter.IncidentCommon != null)
            {
                this.HasPermissions = !this.Parameter.IncidentCommon.IsClosed && this.HasPermissions;
            }
        }

        /// <summary>
        /// Cleanups the initial findings.
        /// </summary>
        private void CleanupInitialFindings()
        {
            if (_initialFindings != null)
            {
                _initialFindings.PropertyChanged -= InitialFindings_PropertyChanged;
                _initialFindings.SaveExecuted -= InitialFindings_SaveExecuted;
                _initialFindings.Cleanup();
                _initialFindings = null;
            }
        }

        /// <summary>
        /// Gets the inital findings.
        /// </summary>
        private async Task GetInitialFindings()
        {
            // add is busy...
            AddIsBusy();

            // release previous cancellation token...
            ReleaseCurrentCancelationToken();
            // obtain one..
            System.Threading.CancellationToken cancelToken = CreateCurrentCancelationToken();

            HazOccInitialFinding initialFinding = null;

            try
            {
                // Both the vessel id and the incident id are needed. If either is blank, no
                // request is made and an empty finding is shown instead.
                if (!string.IsNullOrWhiteSpace(_vesselId)
                    && !string.IsNullOrWhiteSpace(_incidentId))
                {
                    initialFinding = await VMService.DataService.VesselHazoccService.GetHazOccInitialFinding(_vesselId, _incidentId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // remove the busy when an identifier is provided...
                RemoveIsBusy();
            }

            if (initialFinding != null)
            {
                InitialFindings = new HazOccInitialFindingViewModel(initialFinding, NavigationContext, _vesselId);
            }
            else
            {
                // An empty finding is created whenever the load is skipped, cancelled or returns
                // nothing, so the view always has something to bind to.
                InitialFindings = new HazOccInitialFindingViewModel(new HazOccInitialFinding(), NavigationContext, _vesselId);
            }
            // Every property change on the findings updates the Save, Cancel and Edit button
            // states.
            this.InitialFindings.PropertyChanged += InitialFindings_PropertyChanged;
            this.InitialFindings.SaveExecuted += InitialFindings_SaveExecuted;
        }

        /// <summary>
        /// Initial findings property property changed
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="eventArgs">event arguments</param>
        private void InitialFindings_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Initial findings save executed
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="events">event arguments</param>
        private void InitialFindings_SaveExecuted(object sender, Common.Events.EventArgs<bool> events)
        {
            // To refresh if save is done.
            if (events != null && events.Data)
            {
                Refresh(this.Parameter);
            }
        }

        /// <summary>
        /// Edits the report.
        /// </summary>
        private void EditReport()
        {
            if (_hasPermissions)
            {
                IsReadOnlyMode = !IsReadOnlyMode;
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance can EditReport.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can EditReport; otherwise, <c>false</c>.
        /// </returns>
        private bool CanEditReport()
        {
            return _isVesselInManagement && _hasPermissions && IsReadOnlyMode;
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Unlike DirectCauseSubTabViewModel, these checks go through the properties, and
            // reading a property creates its command. That means the checks are always true and
            // all three commands get created here.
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

        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can save; otherwise, false.
        /// </returns>
        public bool CanSave()
        {
            return InitialFindings != null
                && InitialFindings.IsDirty;
        }

        /// <summary>
        /// Saves the system.
        /// </summary>
        public void Save()
        {
            SaveInitialFindings();
        }

        /// <summary>
        /// Saves the system.
        /// </summary>
        private async Task SaveInitialFindings()
        {
            AddIsBusy();
            try
            {
                // Exceptions from Save are not caught here, apart from the busy flag always being
                // released.
                await InitialFindings.Save();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        private void Cancel()
        {
            Refresh(this.Parameter);
        }

        /// <summary>
        /// Determines whether this instance can cancel.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can cancel; otherwise, false.
        /// </returns>
        public bool CanCancel()
        {
            return InitialFindings != null
                && InitialFindings.IsDirty;
        }

        /// <summary>
        /// Performs the cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // The null checks make no difference, since each field ends up null either way.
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

            CleanupInitialFindings();

            base.Cleanup();
        }
        #endregion
    }
}
