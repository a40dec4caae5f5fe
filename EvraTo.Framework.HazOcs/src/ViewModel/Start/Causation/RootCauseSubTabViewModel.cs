/*
 * Shows and edits the root cause of a hazardous occurrence on a sub-tab, with expander headers for
 * job factors, human factors and management failure. Refresh puts the tab back into read-only
 * mode, rebuilds the headers, narrows the permission flag and starts loading the root cause, with
 * Save_Executed attached to it. Save validates and saves through the root cause view model. When
 * SaveExecuted is raised, any job ids passed to the constructor are linked and the tab refreshes.
 * EditReport leaves read-only mode, and the three commands re-check their state through
 * RaiseCommandChanges.
 */
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Resource.Module;
using EvraTo.Framework.Resource.Properties;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Resource.Properties.Fluent;
using EvraTo.Contracts.Custom.HazardousOccurrences;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Causation
{
    public class RootCauseSubTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        #region Members

        /// <summary>
        /// Kept from the last Refresh; Cleanup also calls this object's Cleanup.
        /// </summary>
        private HazOccPreviewResponseViewModel _parameter;
        /// <summary>
        /// Constructor flag; EditReport can only be enabled when it is true.
        /// </summary>
        private bool _isVesselInManagement;
        /// <summary>
        /// Job ids to link after a save. Blank entries are skipped when the request is built, and a
        /// null or empty list makes a save just refresh.
        /// </summary>
        private List<string> _linkPmsLibraryPjbIds;
        #endregion

        #region Public Properties

        /// <summary>
        /// Set from the module security key in the constructor and then narrowed by SetPermissions.
        /// </summary>
        private bool _hasPermissions;
        public bool HasPermissions
        {
            get { return _hasPermissions; }
            set { Set(() => HasPermissions, ref _hasPermissions, value); }
        }

        /// <summary>
        /// Refresh always sets this to true, and EditReport toggles it.
        /// </summary>
        private bool _isReadOnlyMode = false;
        public bool IsReadOnlyMode
        {
            get { return _isReadOnlyMode; }
            set { Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value); }
        }

        private ExpanderHeaderViewModel _humanFactorsHeader;
        public ExpanderHeaderViewModel HumanFactorsHeader
        {
            get { return _humanFactorsHeader; }
            set
            {
                Set(() => HumanFactorsHeader, ref _humanFactorsHeader, value);
            }
        }

        private ExpanderHeaderViewModel _jobFactorsHeader;
        public ExpanderHeaderViewModel JobFactorsHeader
        {
            get { return _jobFactorsHeader; }
            set
            {
                Set(() => JobFactorsHeader, ref _jobFactorsHeader, value);
            }
        }

        private ExpanderHeaderViewModel _managementFailureHeader;
        public ExpanderHeaderViewModel ManagementFailureHeader
        {
            get { return _managementFailureHeader; }
            set
            {
                Set(() => ManagementFailureHeader, ref _managementFailureHeader, value);
            }
        }

        private HazOccRootCauseViewModel _rootCause;
        public HazOccRootCauseViewModel RootCause
        {
            get { return _rootCause; }
            set
            {
                Set(() => RootCause, ref _rootCause, value);
            }
        }

        #endregion

        #region Commands

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));
            }
        }

        private RelayCommand _editReportCommand;
        public RelayCommand EditReportCommand
        {
            get
            {
                return _editReportCommand ?? (_editReportCommand = new RelayCommand(EditReport, CanEditReport));
            }
        }
        #endregion

        #region Constructors
        public RootCauseSubTabViewModel(INavigationContext context, bool isVesselInManagement, List<string> linkPmsLibraryPjbIds)
            : base(context, "ROOT CAUSE", false, false)
        {
            // The permission is read once here, from the HazOcs module's security key lookup.
            HasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs", "261A58AE-E79D-4261-B3D5-0EC607755A6E").Permission;
            this._isVesselInManagement = isVesselInManagement;
            this._linkPmsLibraryPjbIds = linkPmsLibraryPjbIds;
        }

        public RootCauseSubTabViewModel()
               : base(NavigationContext.DesignContext(), "ROOT CAUSE", false, false)
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion

        #region Refresh

        /// <summary>
        /// The order matters. The old root cause is cleaned up and unsubscribed before a new one
        /// loads. The headers are cleared first so that InitialiseHeaders, which only creates null
        /// headers, builds fresh ones. The load is not awaited, so RootCause stays empty until it
        /// finishes.
        /// </summary>
        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            _parameter = parameter;
            IsReadOnlyMode = true;
            CleanupRootCause();
            CleanupHeaders();
            InitialiseHeaders();
            RaiseCommandChanges();
            SetPermissions();
            var getRootCauze = GetRootCause();
        }

        private void SetPermissions()
        {
            if (Parameter != null && Parameter.IncidentCommon != null)
            {
                // Combines with the current value, so a closed incident switches it off and a
                // later Refresh cannot switch it back on; an open incident leaves it as it was.
                HasPermissions = !Parameter.IncidentCommon.IsClosed && HasPermissions;
            }
        }

        private async Task GetRootCause()
        {
            AddIsBusy();
            HazOccRootCause rootCause = null;
            // Cancels any load still running from an earlier Refresh before creating a new current
            // token.
            ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            try
            {
                if (_parameter != null && !string.IsNullOrWhiteSpace(_parameter.Identifier))
                {
                    rootCause = await VMService.DataService.VesselHazoccService.GetHazOccRootCauses(_parameter.Identifier, GetLookupCodes(), token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A missing or cancelled result still yields an empty root cause view model, so Save
            // has an object to work on after every load that gets this far.
            if (rootCause != null)
            {
                RootCause = new HazOccRootCauseViewModel(rootCause, NavigationContext) { ExternalChanges = RaiseCommandChanges }; ;
            }
            else
            {
                RootCause = new HazOccRootCauseViewModel(NavigationContext) { ExternalChanges = RaiseCommandChanges }; ;
            }

            // Subscribed on each new instance and removed in CleanupRootCause, so the handler is
            // attached to one root cause at a time.
            RootCause.SaveExecuted += Save_Executed;
            // Null when no parameter was given.
            RootCause.IncidentId = _parameter?.Identifier;
        }

        /// <summary>
        /// The three statistic code groups the root cause request asks for: active failures, latent
        /// failures and root cause.
        /// </summary>
        private List<HazOccStatCodes> GetLookupCodes()
        {
            List<HazOccStatCodes> lookUpCodes = new List<HazOccStatCodes>();
            lookUpCodes.Add(HazOccStatCodes.ActiveFailures);
            lookUpCodes.Add(HazOccStatCodes.LatentFailures);
            lookUpCodes.Add(HazOccStatCodes.RootCause);
            return lookUpCodes;
        }

        /// <summary>
        /// Handles SaveExecuted from the root cause; the bool payload is not read. When there are
        /// job ids, the refresh waits for the link save; otherwise it refreshes at once.
        /// </summary>
        private void Save_Executed(object sender, EventArgs<bool> e)
        {
            if (_linkPmsLibraryPjbIds != null && _linkPmsLibraryPjbIds.Any() == true)
            {
                var saveDetail = SaveLinkingDetails();
            }
            else
            {
                Refresh(Parameter);
            }
        }

        private async Task SaveLinkingDetails()
        {
            await SaveHazoccReportedOnJob();

            Refresh(Parameter);
        }

        private async Task SaveHazoccReportedOnJob()
        {
            // Needs both Identifier and VesselId; if either is blank, nothing is sent and no
            // message is shown.
            if (string.IsNullOrWhiteSpace(Parameter.Identifier) == false && string.IsNullOrWhiteSpace(Parameter.VesselId) == false)
            {
                var request = new SaveHazoccReportedOnJobRequest
                {
                    ImrId = Parameter.Identifier,
                    VesselId = Parameter.VesselId,
                };
                request.PmsLibraryPjdIds = new List<PmsLibraryPjdIdDetail>();
                // Example: ids "A", "", null and "B" give two entries, A and B, each with
                // IsDeleted set to false.
                _linkPmsLibraryPjbIds.ForEach(x =>
                {
                    //To not add null
                    if (string.IsNullOrWhiteSpace(x) == false)
                    {
                        request.PmsLibraryPjdIds.Add(
                            new PmsLibraryPjdIdDetail { 
                                PmsLibraryPjbId = x,
                                IsDeleted = false
                            });
                    }

                });
                //Adding of Pms Id assignment if any
                if (request.PmsLibraryPjdIds != null && request.PmsLibraryPjdIds.Any() == true)
                {
                    AddIsBusy();
                    UpdateResponse<bool> response = null;
                    try
                    {
                        response = await VMService.DataService.VesselHazoccService.SaveHazoccReportedOnJob(request, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // A cancelled call leaves response null, so it is reported as a failure, the
                    // same as an unsuccessful response.
                    if (response != null && response.OperationSuccess)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, $"Linked WO Job Succesfully");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, $"Linked WO Job Failed");
                    }
                }
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// Only commands that already exist are notified; the null checks stop a getter from
        /// creating one just to raise an event.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();
            if (_cancelCommand != null)
                CancelCommand.RaiseCanExecuteChanged();
            if (_editReportCommand != null)
                EditReportCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Enabled when this tab or the loaded root cause reports unsaved changes; CanCancel uses
        /// the same test.
        /// </summary>
        private bool CanSave()
        {
            return IsDirty || (_rootCause != null && _rootCause.IsDirty);
        }

        /// <summary>
        /// SetSave runs before Validate, and SaveAsync starts only when validation passes; its task
        /// is not awaited.
        /// </summary>
        private void Save()
        {
            if (_rootCause != null)
            {
                _rootCause.SetSave();
            }
            if (this.Validate())
            {
                var save = SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            AddIsBusy();

            // Cancellation is swallowed, and the busy flag is released in every case.
            try
            {
                await _rootCause.Save();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        private bool CanCancel()
        {
            return IsDirty || (_rootCause != null && _rootCause.IsDirty);
        }

        /// <summary>
        /// Discards edits by reloading from the service, which also returns the tab to read-only
        /// mode.
        /// </summary>
        private void Cancel()
        {
            Refresh(Parameter);
        }

        /// <summary>
        /// Enabled only while read-only, so once EditReport switches to editing, this command turns
        /// off until the next Refresh.
        /// </summary>
        private bool CanEditReport()
        {
            return _isVesselInManagement && _isReadOnlyMode && _hasPermissions;
        }

        /// <summary>
        /// Without permission nothing toggles, but the command states are still re-evaluated.
        /// </summary>
        private void EditReport()
        {
            if (_hasPermissions)
            {

                IsReadOnlyMode = !IsReadOnlyMode;
            }

            RaiseCommandChanges();
        }
        #endregion

        #region Headers
        /// <summary>
        /// Creates only the headers that are null, so a second call keeps the existing ones;
        /// Refresh clears them first to get new headers.
        /// </summary>
        private void InitialiseHeaders()
        {
            if (_jobFactorsHeader == null) { JobFactorsHeader = new ExpanderHeaderViewModel(NavigationContext, "Job Factors"); }

            if (_humanFactorsHeader == null) { HumanFactorsHeader = new ExpanderHeaderViewModel(NavigationContext, "Human Factors"); }

            if (_managementFailureHeader == null) { ManagementFailureHeader = new ExpanderHeaderViewModel(NavigationContext, "Management Failure"); }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Drops the lazily created commands and cleans up the parameter, the headers and the root
        /// cause before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;
            _cancelCommand = null;
            _editReportCommand = null;

            if (_parameter != null)
            {
                _parameter.Cleanup();
                _parameter = null;
            }

            CleanupHeaders();
            CleanupRootCause();

            base.Cleanup();
        }

        /// <summary>
        /// Unsubscribes before cleanup, so a later SaveExecuted from the old object no longer
        /// triggers a refresh here.
        /// </summary>
        private void CleanupRootCause()
        {
            if (_rootCause != null)
            {
                _rootCause.SaveExecuted -= Save_Executed;
                _rootCause.Cleanup();
                _rootCause = null;
            }
        }

        private void CleanupHeaders()
        {
            if (_humanFactorsHeader != null)
            {
                _humanFactorsHeader.Cleanup();
                _humanFactorsHeader = null;
            }

            if (_jobFactorsHeader != null)
            {
                _jobFactorsHeader.Cleanup();
                _jobFactorsHeader = null;
            }

            if (_managementFailureHeader != null)
            {
                _managementFailureHeader.Cleanup();
                _managementFailureHeader = null;
            }


        }
        #endregion
    }
}
