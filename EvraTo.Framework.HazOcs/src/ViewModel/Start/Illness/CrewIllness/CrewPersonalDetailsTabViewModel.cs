/*
 * Backs the personal details tab of a crew illness report. It loads one crew illness detail from
 * the hazardous occurrence data service and offers save, cancel and edit commands over it. Each
 * Refresh clears dirty state, reads the incident date, vessel and permission from the preview
 * parameter, forces read-only mode and starts the load without awaiting it. The load replaces
 * CrewIllnessDetail, pushes the vessel id, illness date and view mode into it, and subscribes to
 * its save and property-change events. A completed save reloads the detail, cancel re-runs
 * Refresh, and Cleanup detaches the handlers.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Illness.CrewIllness
{
    public class CrewPersonalDetailsTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        #region Fields

        private string _vesselId;
        /// <summary>
        /// True from the constructor until the first load finishes, so only the first detail built
        /// is given true by SetCrewLookupAndRankDetails.
        /// </summary>
        private bool _isInitialLoad;
        /// <summary>
        /// Holds the incident date with its time stripped; a refresh with no incident date keeps
        /// the earlier value, or DateTime.MinValue if none was ever set.
        /// </summary>
        private DateTime _illnessDateTime;
        /// <summary>
        /// Fixed once at construction, truncated to whole seconds with Unspecified kind, and never
        /// updated; it is exposed as the upper bound for a date of birth.
        /// </summary>
        private DateTime _maxDateOfBirth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
            DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTimeKind.Unspecified);

        private bool _isVesselInManagement;
        private bool _hasPermissions;
        private bool _isReadOnlyMode;
        private CrewIllnessDetailViewModel _crewIllnessDetail;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _editReportCommand;

        #endregion Fields

        #region Properties

        public bool HasPermissions
        {
            get { return _hasPermissions; }
            set { Set(() => HasPermissions, ref _hasPermissions, value); }
        }

        public bool IsReadOnlyMode
        {
            get { return _isReadOnlyMode; }
            set { Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value); }
        }

        public CrewIllnessDetailViewModel CrewIllnessDetail
        {
            get { return _crewIllnessDetail; }
            set { Set(() => CrewIllnessDetail, ref _crewIllnessDetail, value); }
        }

        public DateTime MaxDateOfBirth => _maxDateOfBirth;

        #endregion Properties

        #region Commands

        /// <summary>
        /// Commands are built on first access, so RaiseCommandChanges only notifies commands that
        /// have already been bound.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel));

        public RelayCommand EditReportCommand =>
            _editReportCommand ?? (_editReportCommand = new RelayCommand(EditReport, CanEditReport));

        #endregion Commands

        #region Initialisation

        public CrewPersonalDetailsTabViewModel(INavigationContext navigationContext, bool isVesselInManagement) :
            base(navigationContext,"PERSONAL DETAILS")
        {
            _isInitialLoad = true;
            // This is only the starting value; ExtractParameters recomputes it on each refresh and
            // SetPermissions then narrows it.
            HasPermissions =
                VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;
            _isVesselInManagement = isVesselInManagement;
        }

        public CrewPersonalDetailsTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "PERSONAL DETAILS", true)
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Can only turn permission off: it ANDs the current value with "incident not closed", so a
        /// closed incident always ends with HasPermissions false here.
        /// </summary>
        private void SetPermissions()
        {
            if (Parameter != null && Parameter.IncidentCommon != null)
            {
                HasPermissions = (!Parameter.IncidentCommon.IsClosed) && HasPermissions;
            }
        }

        /// <summary>
        /// Recomputes permission from scratch: the security key must grant it, IncidentCommon must
        /// exist, and the incident must be open or a safe observation. For example, a closed
        /// safe-observation incident gets true here, but SetPermissions then sets it to false. With
        /// a null Parameter, both the vessel id and the permission keep their previous values.
        /// </summary>
        private void ExtractParameters()
        {
            if (Parameter != null)
            {
                _vesselId = Parameter.VesselId;
                HasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission &&
                                 Parameter.IncidentCommon != null &&
                                 (!Parameter.IncidentCommon.IsClosed ||
                                  Parameter.IncidentCommon.IsSafeObs);
            }
        }

        #endregion Initialisation

        #region Event Handlers

        /// <summary>
        /// The incident date comes from the argument, while the vessel and permission come from the
        /// Parameter property. ExtractParameters must run before SetPermissions because it
        /// overwrites HasPermissions.
        /// </summary>
        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            ClearIsDirty();
            NavigationContext?.ClearIsDirty();
            if (parameter?.IncidentDate != null)
            {
                _illnessDateTime = parameter.IncidentDate.Value.Date;
            }
            ExtractParameters();
            IsReadOnlyMode = true;
            SetPermissions();
            // The load is not awaited, so Refresh returns before the detail is replaced.
            Task getDataTask = GetData();
        }

        #endregion Event Handlers

        #region Commands

        /// <summary>
        /// Both checks must pass. Before any detail has loaded, only the base validation counts.
        /// </summary>
        public override bool Validate()
        {
            var isCrewIllnessValid = true;
            if (_crewIllnessDetail != null)
            {
                isCrewIllnessValid = _crewIllnessDetail.Validate();
            }
            return base.Validate() && isCrewIllnessValid;
        }

        #endregion Commands

        #region Methods

        #region Data Retrieval/Initialisation
        private async Task GetData()
        {
            await GetCrewIllnessDetail();
        }

        /// <summary>
        /// Releasing the previous token before making a new one lets a newer load cancel an earlier
        /// fetch still in flight. If the identifier is blank or the fetch is cancelled, result
        /// stays null and an empty detail is created instead.
        /// </summary>
        private async Task GetCrewIllnessDetail()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            CrewIllnessDetail result = null;
            try
            {
                if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.Identifier))
                {
                    result = await VMService.DataService.VesselHazoccService.GetCrewIllnessDetail(Parameter.Identifier, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing OperationCanceledException is Successful
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                CrewIllnessDetail = new CrewIllnessDetailViewModel(result, NavigationContext);
            }
            else
            {
                CrewIllnessDetail = new CrewIllnessDetailViewModel(NavigationContext);
            }
            // The crew lookup gets the same vessel and the illness date, so both must already be
            // extracted by Refresh.
            CrewIllnessDetail.VesselId = _vesselId;
            if (CrewIllnessDetail.CrewLookup != null)
            {
                CrewIllnessDetail.CrewLookup.VesselId = _vesselId;
                CrewIllnessDetail.CrewLookup.SelectedTransactionDate = _illnessDateTime;
            }
            CrewIllnessDetail.SetViewMode(IsReadOnlyMode);
            CrewIllnessDetail.SetCrewLookupAndRankDetails(_isInitialLoad);
            CrewIllnessDetail.SetStartMarkDirty();
            // Handlers are attached after the setup calls, so those calls do not reach
            // CrewIllnessDetail_PropertyChanged on this detail.
            CrewIllnessDetail.SaveExecuted += SaveExecuted;
            CrewIllnessDetail.PropertyChanged += CrewIllnessDetail_PropertyChanged;

            _isInitialLoad = false;
        }

        /// <summary>
        /// After a save, the tab leaves edit mode and reloads only the detail; ExtractParameters
        /// and SetPermissions are not re-run on this path.
        /// </summary>
        private void SaveExecuted(object sender, Common.Events.EventArgs<bool> e)
        {
            ClearIsDirty();
            NavigationContext?.ClearIsDirty();
            IsReadOnlyMode = true;
            RaiseCommandChanges();
            Task getDetailTask = GetCrewIllnessDetail();
        }

        private void CrewIllnessDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        #endregion Data Retrieval/Initialisation

        #region Command Helpers

        /// <summary>
        /// Only for managed vessels and only while read-only, so the command disables itself once
        /// editing starts.
        /// </summary>
        private bool CanEditReport()
        {
            return _isVesselInManagement && IsReadOnlyMode;
        }

        /// <summary>
        /// The command can run without permission; then the mode stays the same, but the view mode
        /// is still pushed and the commands are still re-queried.
        /// </summary>
        private void EditReport()
        {
            if (_hasPermissions)
            {
                IsReadOnlyMode = !IsReadOnlyMode;
            }
            CrewIllnessDetail?.SetViewMode(IsReadOnlyMode);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Save is enabled only while the detail reports changes. It is re-evaluated whenever the
        /// detail raises PropertyChanged.
        /// </summary>
        private bool CanSave()
        {
            return CrewIllnessDetail != null && CrewIllnessDetail.IsDirty;
        }

        /// <summary>
        /// If validation fails, nothing is sent. The save runs without being awaited, and the
        /// reload comes later through the SaveExecuted event.
        /// </summary>
        private void Save()
        {
            if (Validate())
            {
                Task saveTask = SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            AddIsBusy();
            try
            {
                await CrewIllnessDetail.Save();
            }
            catch (OperationCanceledException)
            {
                // Do nothing OperationCanceledException is Successful
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public bool CanCancel()
        {
            return CrewIllnessDetail != null && CrewIllnessDetail.IsDirty;
        }

        private void Cancel()
        {
            // Discards edits by reloading everything from the service with the current Parameter.
            Refresh(Parameter);
        }

        #endregion Command Helpers

        #region Private Methods

        private void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            _editReportCommand?.RaiseCanExecuteChanged();
            _cancelCommand?.RaiseCanExecuteChanged();
        }

        #endregion Private Methods

        #endregion Methods

        #region Cleanup

        /// <summary>
        /// Handlers are detached from the current detail before it is cleaned up and dropped. The
        /// command fields are nulled so the next access rebuilds them.
        /// </summary>
        public override void Cleanup()
        {
            if (_crewIllnessDetail != null)
            {
                _crewIllnessDetail.SaveExecuted -= SaveExecuted;
                _crewIllnessDetail.PropertyChanged -= CrewIllnessDetail_PropertyChanged;

                _crewIllnessDetail.Cleanup();
                _crewIllnessDetail = null;
            }
            _saveCommand = null;
            _cancelCommand = null;
            _editReportCommand = null;

            base.Cleanup();
        }

        #endregion Cleanup
    }
}
