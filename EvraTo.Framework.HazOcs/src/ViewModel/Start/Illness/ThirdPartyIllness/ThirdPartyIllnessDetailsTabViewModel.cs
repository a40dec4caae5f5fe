/*
 * Drives a tab that shows and edits a third party's personal details for one hazardous-occurrence
 * report, taken from the base class's Parameter. Refresh discards all prior state, locks the tab
 * read-only, narrows permissions by incident status and builds a parent-report lookup. It then
 * loads nationalities and the third-party detail in parallel, and only after both finish, the
 * linked parent report preview. Picking a parent in the lookup writes its ReportID into the
 * detail's ParentReportId. Save validates and saves the detail, and a successful save or a Cancel
 * reruns Refresh.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Illness.ThirdPartyIllness
{
    public class ThirdPartyIllnessDetailsTabViewModel : TabItemViewModel<HazOccPreviewResponseViewModel>
    {
        private bool _isVesselInManagement = false;
        /// <summary>
        /// Captured once at construction to the second with Kind Unspecified, so it does not move
        /// forward while the instance lives; exposed read-only through MaxDateOfBirth.
        /// </summary>
        private DateTime _maxDateOfBirth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTimeKind.Unspecified);

        private BaseScrollItem<hazOccLookupWrapper> _selectedParent;
        private HazOccControlViewModel _parentLookup;
        private bool _isReadOnlyMode;
        private List<MarineLookup> _nationalityLookup;
        private HazOccThirdPartyAccidentDetailViewModel _thirdPartyDetail;
        private bool _hasPermissions;

        public BaseScrollItem<hazOccLookupWrapper> SelectedParent
        {
            get { return _selectedParent; }
            set
            {
                // MvvmLight's Set returns true only when the value actually changed, so
                // reassigning the same item does not touch ParentReportId.
                if (Set(() => SelectedParent, ref _selectedParent, value))
                {
                    OnSelectedParentChanged();
                }
            }
        }
        public HazOccControlViewModel ParentLookup
        {
            get { return _parentLookup; }
            set { Set(() => ParentLookup, ref _parentLookup, value); }
        }
        public bool IsReadOnlyMode
        {
            get { return _isReadOnlyMode; }
            set { Set(() => IsReadOnlyMode, ref _isReadOnlyMode, value); }
        }
        public List<MarineLookup> NationalityLookup
        {
            get { return _nationalityLookup; }
            set { Set(() => NationalityLookup, ref _nationalityLookup, value); }
        }
        public HazOccThirdPartyAccidentDetailViewModel ThirdPartyDetail
        {
            get { return _thirdPartyDetail; }
            set { Set(() => ThirdPartyDetail, ref _thirdPartyDetail, value); }
        }
        public bool HasPermissions
        {
            get { return _hasPermissions; }
            set { Set(() => HasPermissions, ref _hasPermissions, value); }
        }
        public DateTime MaxDateOfBirth
        {
            get { return _maxDateOfBirth; }
        }
        private RelayCommand _editReportCommand;
        public RelayCommand EditReportCommand
        {
            get
            {
                // Created lazily on first access; Cleanup nulls the backing field so a later
                // access builds a fresh command.
                return _editReportCommand ?? (_editReportCommand = new RelayCommand(EditReport, CanEditReport));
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
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #region Ctor
        public ThirdPartyIllnessDetailsTabViewModel()
            : base(NavigationContext.DesignContext(), "PERSONAL DETAILS", false)
        {
            if (IsInDesignMode)
            {
            }
        }
        public ThirdPartyIllnessDetailsTabViewModel(INavigationContext navigationContext, bool isVesselInManagement)
            : base(navigationContext, "PERSONAL DETAILS", false, false)
        {
            // Starting permission from the module security key; SetPermissions only ever ANDs with
            // it, so repeated refreshes can keep or lower it but never raise it again for this
            // instance.
            HasPermissions = VMService.ModuleService.GetSecurityKey("HazOcs", "B951F3F3-A013-412B-A685-9A44529C69A4").Permission;

            _isVesselInManagement = isVesselInManagement;
        }
        #endregion

        #region Refresh Data
        public override void Refresh(HazOccPreviewResponseViewModel parameter)
        {
            // Sub-objects are torn down before anything is rebuilt, so InitialiseParentLookup
            // always sees a null ParentLookup and handlers from the old detail are detached.
            CleanupNationalityLookup();
            CleanupThirdPartyDetails();
            CleanupParentLookup();
            CleanupSelectedParent();

            IsReadOnlyMode = true;
            // Commands re-query here because ThirdPartyDetail is now null, which makes CanSave
            // false until loading finishes.
            RaiseCommandChanges();

            SetPermissions();

            InitialiseParentLookup();
            // The task is not awaited, so Refresh returns before data arrives and the busy
            // indicator covers the load.
            var t = OnInitialiseAsync();
        }
        #endregion
        #region Lookup

        private void InitialiseParentLookup()
        {
            // Without a Parameter no lookup is made; with one, it covers the vessel's reports from
            // twelve months before now, excluding nothing else visible here, and reports selection
            // through the callback below.
            if (ParentLookup == null && Parameter != null)
            {
                ParentLookup = new HazOccControlViewModel(
                   NavigationContext,
                   Parameter.VesselId,
                   DateTime.Now.AddMonths(-12),
                   Parameter.Identifier,
                   ParentLookup_SelectedItemChanged);
            }
        }

        private void ParentLookup_SelectedItemChanged(BaseScrollItem<hazOccLookupWrapper> selectedItem)
        {
            SelectedParent = selectedItem;
        }
        #endregion

        private void OnSelectedParentChanged()
        {
            if (_thirdPartyDetail != null)
            {
                // A null selection, or one without an Entity, clears ParentReportId instead of
                // leaving the previous link.
                _thirdPartyDetail.ParentReportId = _selectedParent != null && _selectedParent.Entity != null ? _selectedParent.Entity.ReportID : null;
            }
        }

        private void SetPermissions()
        {
            if (Parameter != null && Parameter.IncidentCommon != null)
            {
                // A closed incident removes edit permission whatever the security key granted.
                HasPermissions = (!Parameter.IncidentCommon.IsClosed && HasPermissions);
            }
        }
        #region SaveCommand   
        private bool CanSave()
        {
            // Reevaluated on every PropertyChanged of the detail via RaiseCommandChanges, so the
            // button enables as soon as the detail becomes dirty.
            return ThirdPartyDetail != null && ThirdPartyDetail.IsDirty;
        }
        private void Save()
        {
            if (ThirdPartyDetail != null && ThirdPartyDetail.Validate())
            {
                // Fire-and-forget; a failed Validate leaves nothing saved and no busy state
                // raised.
                var r = SaveAsync();
            }
        }
        private async Task SaveAsync()
        {
            AddIsBusy();
            try
            {
                await ThirdPartyDetail.Save();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        #region Main Data

        private async Task GetThirdPartyDetailAsync(CancellationToken token)
        {
            var response = default(HazOccThirdPartyAccidentDetail);
            AddIsBusy();
            try
            {
                // A blank or whitespace Identifier skips the service call and leaves response
                // null.
                if (Parameter != null && !string.IsNullOrWhiteSpace(Parameter.Identifier))
                {
                    response = await VMService.DataService.VesselHazoccService.GetThirdPartyAccidentDetail(Parameter.Identifier, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // If the call was skipped, returned null or was cancelled, a new empty detail is
            // created instead, tagged with the report Identifier so a later save attaches to this
            // report.
            if (response != null)
            {
                ThirdPartyDetail = new HazOccThirdPartyAccidentDetailViewModel(response, NavigationContext);
            }
            else
            {
                ThirdPartyDetail = new HazOccThirdPartyAccidentDetailViewModel(NavigationContext);

                ThirdPartyDetail.Entity.ImrId = Parameter != null ? Parameter.Identifier : null;
            }

            if (ThirdPartyDetail != null)
            {
                // These handlers are removed in CleanupThirdPartyDetails before the detail is
                // released.
                ThirdPartyDetail.PropertyChanged += ThirdPartyPropertyChanged;
                ThirdPartyDetail.SaveExecuted += ThirdPartyDetail_SaveExecuted;
            }
        }

        private void ThirdPartyDetail_SaveExecuted(object sender, Common.Events.EventArgs<bool> result)
        {
            if (result != null && result.Data)
            {
                // Only a true result reloads; that reload also drops back to read-only mode.
                Refresh(Parameter);
            }
        }

        private void ThirdPartyPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private async Task OnInitialiseAsync()
        {
            ReleaseCurrentCancelationToken();
            var ct = CreateCurrentCancelationToken();

            // Both loads share the same token and run concurrently; the parent lookup must wait
            // because ParentReportId only exists once the detail has loaded.
            var lookupTasks = Task.WhenAll(GetNationalityLookup(ct), GetThirdPartyDetailAsync(ct));

            await lookupTasks;

            await GetParentReportDetails(GetCurrentCancellationToken());
        }

        private async Task GetParentReportDetails(CancellationToken token)
        {
            AddIsBusy();

            var inc = default(IncidentPreview);
            try
            {
                // Nothing is fetched when the detail has no linked parent, leaving SelectedParent
                // null from Refresh.
                if (_thirdPartyDetail != null && !string.IsNullOrWhiteSpace(_thirdPartyDetail.ParentReportId))
                {
                    inc = await VMService.DataService.VesselHazoccService.GetIncidentPreviewById(_thirdPartyDetail.ParentReportId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (inc != null)
            {
                // Writes the backing field to bypass the setter, so OnSelectedParentChanged does
                // not run and the loaded ParentReportId is not overwritten by this partial item,
                // whose Entity lacks a ReportID.
                _selectedParent = new BaseScrollItem<hazOccLookupWrapper>(new hazOccLookupWrapper(new IncidentPreview()
                {
                    ShipReferenceNumber = inc.ShipReferenceNumber,
                    Type = inc.Type
                }));

                // Raised manually because the setter was bypassed; the view still needs to show
                // the parent's reference number and type.
                RaisePropertyChanged(() => SelectedParent);
            }
        }

        private async Task GetNationalityLookup(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Uses the current cancellation token from the base class rather than the token
                // argument.
                NationalityLookup = await VMService.DataService.CrewOnboardAPI.GetNationalities(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion

        #region Commands
        private bool CanEditReport()
        {
            // Editing is offered only for vessels in management and only while locked, so
            // EditReport in practice only unlocks; locking again happens through Cancel or a
            // successful save.
            return _isVesselInManagement && IsReadOnlyMode;
        }
        private void EditReport()
        {
            IsReadOnlyMode = !IsReadOnlyMode;

            // Refreshes all three commands since CanEditReport depends on IsReadOnlyMode and the
            // view's enabled states must follow.
            RaiseCommandChanges();
        }
        private void RaiseCommandChanges()
        {
            if (CancelCommand != null) CancelCommand.RaiseCanExecuteChanged();
            if (SaveCommand != null) SaveCommand.RaiseCanExecuteChanged();
            if (EditReportCommand != null) EditReportCommand.RaiseCanExecuteChanged();
        }
        private bool CanCancel()
        {
            return true;
        }
        private void Cancel()
        {
            // Discards unsaved edits by reloading everything from the service and re-locking the
            // tab.
            Refresh(Parameter);
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Releases the same sub-objects Refresh clears, then drops the commands so they are
        /// rebuilt on next use.
        /// </summary>
        public override void Cleanup()
        {
            CleanupNationalityLookup();
            CleanupThirdPartyDetails();
            CleanupParentLookup();
            CleanupSelectedParent();

            _editReportCommand = null;
            _saveCommand = null;
            _cancelCommand = null;
        }
        private void CleanupNationalityLookup()
        {
            if (NationalityLookup != null)
            {
                // Empties the list instance itself as well as dropping the reference.
                NationalityLookup.Clear();
                NationalityLookup = null;
            }
        }
        private void CleanupThirdPartyDetails()
        {
            if (_thirdPartyDetail != null)
            {
                // Handlers are detached before Cleanup so events raised during or after teardown
                // do not reach this tab.
                _thirdPartyDetail.PropertyChanged -= ThirdPartyPropertyChanged;
                _thirdPartyDetail.SaveExecuted -= ThirdPartyDetail_SaveExecuted;
                _thirdPartyDetail.Cleanup();
                _thirdPartyDetail = null;
            }
        }
        private void CleanupSelectedParent()
        {
            if (_selectedParent != null)
            {
                // The field is used directly, so clearing it raises no SelectedParent change and
                // does not rewrite ParentReportId.
                _selectedParent.Cleanup();
                _selectedParent = null;
            }
        }
        private void CleanupParentLookup()
        {
            if (_parentLookup != null)
            {
                _parentLookup.Cleanup();
                _parentLookup = null;
            }
        }
        #endregion

    }
}
