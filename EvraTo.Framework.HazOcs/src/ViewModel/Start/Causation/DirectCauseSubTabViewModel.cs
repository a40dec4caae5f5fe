using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Causation
{
    /// <summary>
    /// Direct cause ViewModel, sub tab of investigation tab
    /// </summary>
    public class DirectCauseSubTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        #region Variables
        /// <summary>
        /// The system parameter
        /// </summary>
        private HazOccPreviewResponseViewModel _parameter;

        /// <summary>
        /// The vessel is in management
        /// </summary>
        private bool _isVesselInManagement;

        /// <summary>
        /// Pjd Ids
        /// </summary>
        private List<string> _linkPmsLibraryPjbIds;

        /// <summary>
        /// Has permissions
        /// </summary>
        private bool _hasPermissions;

        /// <summary>
        /// Is read only mode flag
        /// </summary>
        private bool _isReadOnlyMode;

        /// <summary>
        /// Header of substandard acts.
        /// </summary>
        private ExpanderHeaderViewModel _subStandardActsHeader;

        /// <summary>
        /// Header of substandard conditions.
        /// </summary>
        private ExpanderHeaderViewModel _subStandardConditionsHeader;

        /// <summary>
        /// The direct cause view model
        /// </summary>
        private HazOccDirectCauseViewModel _directCause;

        /// <summary>
        /// Is Other Act Enabled Flag
        /// </summary>
        private bool _isOtherActEnabled;

        /// <summary>
        /// Is Other Condition enabled flag
        /// </summary>
        private bool _isOtherConditionEnabled;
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
        /// Get or sets header of substandard acts.
        /// </summary>
        public ExpanderHeaderViewModel SubStandardActsHeader
        {
            get { return _subStandardActsHeader; }
            set { this.Set(() => SubStandardActsHeader, ref _subStandardActsHeader, value); }
        }

        /// <summary>
        /// Get or sets header of substandard conditions.
        /// </summary>
        public ExpanderHeaderViewModel SubStandardConditionsHeader
        {
            get { return _subStandardConditionsHeader; }
            set { this.Set(() => SubStandardConditionsHeader, ref _subStandardConditionsHeader, value); }
        }

        /// <summary>
        /// Gets or sets the direct cause ViewModel
        /// </summary>
        public HazOccDirectCauseViewModel DirectCause
        {
            get { return _directCause; }
            set { this.Set(() => DirectCause, ref _directCause, value); }
        }

        /// <summary>
        /// Gets or sets the IsOtherActEnabled flag
        /// </summary>
        public bool IsOtherActEnabled
        {
            get { return _isOtherActEnabled; }
            set { this.Set(() => IsOtherActEnabled, ref _isOtherActEnabled, value); }
        }

        /// <summary>
        /// Gets or sets the IsOtherConditionEnabled flag
        /// </summary>
        public bool IsOtherConditionEnabled
        {
            get { return _isOtherConditionEnabled; }
            set { this.Set(() => IsOtherConditionEnabled, ref _isOtherConditionEnabled, value); }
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
        /// <code>DirectCauseSubTabViewModel</code> class constructor.
        /// </summary>
        /// <param name="context"> navigation context</param>
        /// <param name="isVesselInManagement"> is vessel inmanagement</param>
        public DirectCauseSubTabViewModel(INavigationContext context, bool isVesselInManagement, List<string> linkPmsLibraryPjbIds)
            : base(context, "DIRECT CAUSE", false, false)
        {
            // check permission
            HasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs", "261A58AE-E79D-4261-B3D5-0EC607755A6E").Permission;

            _isVesselInManagement = isVesselInManagement;
            _linkPmsLibraryPjbIds = linkPmsLibraryPjbIds;
        }

        /// <summary>
        /// <code>DirectCauseSubTabViewModel</code> class constructor.
        /// </summary>
        public DirectCauseSubTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "DIRECT CAUSE", false, false)
        {
            // Is it design mode?
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Refresh the view model.
        /// </summary>
        /// <param name="parameter">Refresher settings.</param>
        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            // Keep the incoming parameter before anything else, because GetDirectCause and the
            // later steps read the identifier from this field.
            _parameter = parameter;

            //make sure read-only is set
            IsReadOnlyMode = true;

            // The old direct cause and headers are cleaned up first, which also unhooks
            // Save_Executed, so a view model that has been replaced can no longer trigger a
            // refresh.
            CleanupDirectCause();
            CleanupHeaders();

            // Headers are rebuilt only when they are null, and the cleanup just before this always
            // clears them, so every refresh creates new header instances.
            InitialiseHeaders();
            RaiseCommandChanges();
            // SetPermissions can only turn permission off. After a closed report has cleared
            // HasPermissions, a later refresh never turns it back on, because only the constructor
            // reads the security key.
            SetPermissions();

            // This call is not awaited, so Refresh returns before the data arrives and DirectCause
            // keeps its old value until the load finishes.
            GetDirectCause();
        }

        /// <summary>
        /// Set permissions.
        /// </summary>
        private void SetPermissions()
        {
            if (this.Parameter != null && this.Parameter.IncidentCommon != null)
            {
                // A closed report removes edit permission, and the value stored earlier still
                // applies when the report is open, so the flag can only stay the same or become
                // false.
                this.HasPermissions = !this.Parameter.IncidentCommon.IsClosed && this.HasPermissions;
            }
        }

        /// <summary>
        /// Update Other Details Enability
        /// </summary>
        private void UpdateOtherDetailsEnability()
        {
            // The free-text "other" fields are enabled only while in edit mode and while the
            // matching "other" option is selected. This is run again whenever the mode or the
            // selection changes.
            IsOtherActEnabled = !_isReadOnlyMode && DirectCause != null && DirectCause.IsOtherActSelected;
            IsOtherConditionEnabled = !_isReadOnlyMode && DirectCause != null && DirectCause.IsOtherConditionSelected;
        }

        /// <summary>
        /// Extract the system by identifier and fill the view model.
        /// </summary>
        private async Task GetDirectCause()
        {
            //add is busy...
            AddIsBusy();

            // The value stays null if there is no identifier, or if the request is cancelled. In
            // either case an empty direct cause is created further down, so DirectCause is never
            // left null after a load.
            HazOccDirectCause directCause = null;

            //release previous cancellation token...
            ReleaseCurrentCancelationToken();

            //obtain one..
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                if (_parameter != null
                    && !string.IsNullOrWhiteSpace(_parameter.Identifier))
                {
                    directCause = await VMService.DataService.VesselHazoccService.GetHazOccDirectCauses(_parameter.Identifier, GetLookupCodes(), token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                //remove the busy when an identifier is provided...
                RemoveIsBusy();
            }

            if (directCause != null)
            {
                // The callbacks let the child view model refresh command states and field
                // enablement whenever its own data or its "other" selection changes.
                DirectCause = new HazOccDirectCauseViewModel(directCause, NavigationContext) { ExternalChanges = RaiseCommandChanges, OtherSelectedChanged = UpdateOtherDetailsEnability };
            }
            else
            {
                DirectCause = new HazOccDirectCauseViewModel(NavigationContext) { ExternalChanges = RaiseCommandChanges, OtherSelectedChanged = UpdateOtherDetailsEnability };
            }

            // This handler is removed again in CleanupDirectCause. If that removal were skipped, a
            // replaced instance would still call Refresh on this tab.
            DirectCause.SaveExecuted += Save_Executed;
            DirectCause.IncidentId = _parameter == null ? null : _parameter.Identifier;

            UpdateOtherDetailsEnability();
        }

        /// <summary>
        /// Gets the Substandard Act and Condition Stat Codes for CTS
        /// </summary>
        /// <returns>List of Substandard Act and Condition Stat Codes</returns>
        private List<HazOccStatCodes> GetLookupCodes()
        {
            List<HazOccStatCodes> statCodes = new List<HazOccStatCodes>();
            // Only the substandard act and substandard condition codes are requested, so lookups
            // for other categories are not loaded.
            statCodes.Add(HazOccStatCodes.HazardousSubStandardAct);
            statCodes.Add(HazOccStatCodes.HazardousSubStandardCondition);
            return statCodes;
        }

        /// <summary>
        /// Initialises the headers.
        /// </summary>
        private void InitialiseHeaders()
        {
            if (_subStandardActsHeader == null)
            {
                SubStandardActsHeader = new ExpanderHeaderViewModel(NavigationContext, "Substandard Acts");
            }

            if (_subStandardConditionsHeader == null)
            {
                SubStandardConditionsHeader = new ExpanderHeaderViewModel(NavigationContext, "Substandard Conditions");
            }
        }

        /// <summary>
        /// Event Trigger when Save Completed
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private void Save_Executed(object sender, EventArgs<bool> e)
        {
            // To check Linking of Wo Job is Available or Not
            if (_linkPmsLibraryPjbIds != null && _linkPmsLibraryPjbIds.Any())
            {
                // This runs without being awaited. SaveLinkingDetails calls Refresh only once the
                // link request has finished, so the reload happens after linking and not before.
                SaveLinkingDetails();
            }
            else
            {
                Refresh(Parameter);
            }
        }

        /// <summary>
        /// Save Linking Details
        /// </summary>
        private async Task SaveLinkingDetails()
        {
            await SaveHazoccReportedOnJob();

            Refresh(Parameter);
        }

        /// <summary>
        /// Save Hazocc Reported On Job
        /// </summary>
        private async Task SaveHazoccReportedOnJob()
        {
            if (!string.IsNullOrWhiteSpace(Parameter.Identifier) && !string.IsNullOrWhiteSpace(Parameter.VesselId))
            {
                SaveHazoccReportedOnJobRequest request = new SaveHazoccReportedOnJobRequest { ImrId = Parameter.Identifier, VesselId = Parameter.VesselId };
                request.PmsLibraryPjdIds = new List<PmsLibraryPjdIdDetail>();
                // Blank ids are skipped. If every id is blank, the request is never sent and no
                // alert is shown.
                _linkPmsLibraryPjbIds.ForEach(x =>
                {
                    if (!string.IsNullOrWhiteSpace(x))
                    {
                        request.PmsLibraryPjdIds.Add(new PmsLibraryPjdIdDetail() { PmsLibraryPjbId = x, IsDeleted = false });
                    }
                });

                if (request.PmsLibraryPjdIds != null && request.PmsLibraryPjdIds.Any())
                {
                    //add is busy...
                    AddIsBusy();

                    UpdateResponse<Boolean> response = null;

                    try
                    {
                        // This uses the token created by the most recent load. It is reused here
                        // and no new token is made, so starting another load through
                        // ReleaseCurrentCancelationToken can cancel this request.
                        response = await VMService.DataService.VesselHazoccService.SaveHazoccReportedOnJob(request, GetCurrentCancellationToken());
                    }
                    catch (System.OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // A cancelled request leaves the response null, so it is reported as a
                    // failure.
                    if (response != null && response.OperationSuccess)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Info, "Linked WO Job Succesfully");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Linked WO Job Failed");
                    }
                }
            }
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // The backing fields are checked rather than the properties, so no command is created
            // just to raise its change event; a command the view has not bound yet has nothing to
            // notify.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            if (_cancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }

            if (_editReportCommand != null)
            {
                EditReportCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can save; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSave()
        {
            // Save is allowed when this tab, the direct cause, or any of its question answers has
            // unsaved changes.
            return IsDirty || (_directCause != null && (_directCause.IsDirty || _directCause.IsAnyQuestionDirty()));
        }

        /// <summary>
        /// Saves the system.
        /// </summary>
        private void Save()
        {
            if (_directCause != null)
            {
                // SetSave is called before Validate, presumably so that validation sees the direct
                // cause in its saving state.
                _directCause.SetSave();
            }

            if (this.Validate())
            {
                SaveAsync();
            }
        }

        /// <summary>
        /// Saves the system.
        /// </summary>
        private async Task SaveAsync()
        {
            //add is busy
            AddIsBusy();

            try
            {
                // A refresh is not started here. It comes later, through the SaveExecuted event
                // that reaches Save_Executed.
                await _directCause.Save();
            }
            catch (OperationCanceledException) { }
            finally
            {
                //remove is busy...
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Determines whether this instance can cancel.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can cancel; otherwise, <c>false</c>.
        /// </returns>
        private bool CanCancel()
        {
            return IsDirty || (_directCause != null && (_directCause.IsDirty || _directCause.IsAnyQuestionDirty()));
        }

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        private void Cancel()
        {
            // Cancelling throws away edits by reloading from the server and puts the tab back into
            // read-only mode.
            Refresh(Parameter);
        }

        /// <summary>
        /// Determines whether this instance can EditReport.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can EditReport; otherwise, <c>false</c>.
        /// </returns>
        private bool CanEditReport()
        {
            // Editing is offered only for a vessel under management, only while in read-only mode,
            // and only with permission. Once editing has started, the command turns itself off, so
            // it cannot switch back to read-only.
            return _isVesselInManagement && _isReadOnlyMode && _hasPermissions;
        }

        /// <summary>
        /// Edit report
        /// </summary>
        private void EditReport()
        {
            if (_hasPermissions)
            {
                IsReadOnlyMode = !IsReadOnlyMode;
            }

            RaiseCommandChanges();
            UpdateOtherDetailsEnability();
        }

        /// <summary>
        /// Perform cleanups
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;
            _cancelCommand = null;
            _editReportCommand = null;

            // The parameter is cleaned up here, and this is the only place that happens; Refresh
            // simply overwrites the field without cleaning up the old one.
            if (_parameter != null)
            {
                _parameter.Cleanup();
                _parameter = null;
            }

            CleanupHeaders();
            CleanupDirectCause();

            base.Cleanup();
        }

        /// <summary>
        /// Perform header cleanups
        /// </summary>
        private void CleanupHeaders()
        {
            if (_subStandardActsHeader != null)
            {
                _subStandardActsHeader.Cleanup();
                _subStandardActsHeader = null;
            }

            if (_subStandardConditionsHeader != null)
            {
                _subStandardConditionsHeader.Cleanup();
                _subStandardConditionsHeader = null;
            }
        }

        /// <summary>
        /// perform cleanup of direct cause
        /// </summary>
        private void CleanupDirectCause()
        {
            if (_directCause != null)
            {
                _directCause.SaveExecuted -= Save_Executed;
                _directCause.Cleanup();
                _directCause = null;
            }
        }
        #endregion
    }
}
