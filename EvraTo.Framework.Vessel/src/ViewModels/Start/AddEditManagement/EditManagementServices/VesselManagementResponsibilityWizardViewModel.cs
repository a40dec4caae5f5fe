/*
 * Runs one wizard step that sets which management responsibilities apply to a vessel management
 * record and writes them back into the shared wizard request. The first time the step is selected,
 * it loads the responsibility types and the saved responsibilities for the management id at the
 * same time. It then builds an "available" list from the types and a "mapped" collection from the
 * saved records, splitting them into rows, upcoming details and history. The user picks available
 * types and adds copies of them to the mapped collection. Removing a key-contact row puts its type
 * back into the available list. GoNext merges the mapped rows, upcoming details and history into
 * SharedData.Entity.ResponsibilityServices, so the load has to finish before that merge has
 * anything to copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.AddEditManagement.EditManagementServices
{
    public class VesselManagementResponsibilityWizardViewModel: WizardStepViewModel<TransferManagementOfficeServiceRequestViewModel>
    {
        #region Fields

        /// <summary>
        /// Callback supplied by the wizard host. RaiseOnPropertyChange calls it whenever a mapped
        /// row changes or rows are added or removed, and Cleanup sets it to null.
        /// </summary>
        private Action _raiseCommandChanges;
        /// <summary>
        /// Responsibility types returned by GetManagementResponsibilityType. AddResponsibilities
        /// copies them as templates for new rows, and RemoveResponsibilities uses them to rebuild
        /// key-contact entries for the available list.
        /// </summary>
        private List<VesselManagementResponsibilityService> _responsibilities;
        /// <summary>
        /// Records already saved against the management id, sorted by type and then by
        /// ValidFromDate. It stays null when there is no management id.
        /// </summary>
        private List<VesselManagementResponsibilityService> _savedResponsibilities;
        /// <summary>
        /// Set only at the very end of a load that was not cancelled. If the step is selected again
        /// while a load is unfinished or after one was cancelled, the load starts over.
        /// </summary>
        private bool _isLoaded;
        /// <summary>
        /// Copied from sharedObject.VesselManagementId. While it is null, GetMappedResponsibilities
        /// skips the fetch and no saved rows appear.
        /// </summary>
        private string _welnerenId;

        #endregion

        #region Properties

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        

        private SpecialisedObservableCollection<VesselManagementResponsibilityServiceViewModel> _availableResponsibilities;
        public SpecialisedObservableCollection<VesselManagementResponsibilityServiceViewModel> AvailableResponsibilities
        {
            get { return _availableResponsibilities; }
            set { Set(() => AvailableResponsibilities, ref _availableResponsibilities, value); }
        }

        
        private VesselResponsibilityEditableCollectionViewModel _mappedResponsibilities;
        public VesselResponsibilityEditableCollectionViewModel MappedResponsibilities
        {
            get { return _mappedResponsibilities; }
            set { Set(() => MappedResponsibilities, ref _mappedResponsibilities, value); }
        }

        private bool _isSelectAll;
        public bool IsSelectAll
        {
            get
            {
                return _isSelectAll;
            }
            set
            {
                // SelectAllAction runs only when Set reports a real change. SelectionChangeAction
                // writes the backing field directly so that syncing the checkbox does not push a
                // selection onto every item.
                if (Set(() => IsSelectAll, ref _isSelectAll, value))
                {
                    SelectAllAction();
                }
            }
        }

        #endregion

        #region Commands

        private RelayCommand<IEnumerable<object>> _addResponsibilityCommand;
        public RelayCommand<IEnumerable<object>> AddResponsibilityCommand
        {
            get
            {
                // The command is created on first access. Other methods check the field for null
                // before calling RaiseCanExecuteChanged, so that check does not force the command
                // to be created.
                return _addResponsibilityCommand = _addResponsibilityCommand
                                                ?? new RelayCommand<IEnumerable<object>>(AddResponsibilities, CanAdd);
            }
        }

        private RelayCommand _viewHistoryCommand;

        public RelayCommand ViewHistoryCommand
        {
            get
            {
                return _viewHistoryCommand
                    ?? (_viewHistoryCommand = new RelayCommand(
                     ViewHistory, CanViewHistory));
            }
        }

        #endregion

        
        #region Constructor Region

        /// <summary>
        /// The parameter _vesselHeaderDetail shares the field's name. It is assigned through the
        /// property so that change notification fires.
        /// </summary>
        public VesselManagementResponsibilityWizardViewModel(INavigationContext navigationContext,
                                                            VesselHeaderDetailViewModel _vesselHeaderDetail,
                                                            TransferManagementOfficeServiceRequestViewModel sharedObject,
                                                            Action raiseCommandChanges

            ) : base(navigationContext, "Responsibility", raiseCommandChanges, sharedObject, 2)
        {
            VesselHeaderDetail = _vesselHeaderDetail;
            _raiseCommandChanges = raiseCommandChanges;
            // When no shared object is given, _welnerenId stays null and only the available types
            // are loaded.
            if (sharedObject != null)
            {
                _welnerenId = sharedObject.VesselManagementId;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The load task is not awaited. base.OnSelected runs at once while the two fetches are
        /// still in progress.
        /// </summary>
        protected override void OnSelected()
        {
            if (!_isLoaded)
            {
                Task taskVesselResp = GetInitialDetails();
            }
            base.OnSelected();
        }

        public override void ClearStepIsDirty()
        {
            // Dirty flags are cleared on both collections and on each of their items, but only
            // when both collections exist.
            if (AvailableResponsibilities != null && MappedResponsibilities != null)
            {
                AvailableResponsibilities.ClearIsDirty();
                AvailableResponsibilities.ForEach(x => x.ClearIsDirty());

                MappedResponsibilities.ClearIsDirty();
                MappedResponsibilities.ForEach(x => x.ClearIsDirty());
            }

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            base.ClearStepIsDirty();
        }

        public override void GoNext()
        {
            if (MappedResponsibilities != null && MappedResponsibilities.Any() && SharedData != null
                && SharedData.Entity != null)
            {
                if (SharedData.Entity.ResponsibilityServices == null)
                {
                    SharedData.Entity.ResponsibilityServices = new List<VesselManagementResponsibilityService>();
                }

                // Entries without a ResponsibilityServiceId are new records that an earlier GoNext
                // added. They are removed first so that going forward twice does not add them
                // twice. For example, two new rows added on the first pass are dropped here and
                // then added again from the mapped rows below.
                var unImportantResponsibilities = SharedData.Entity.ResponsibilityServices.Where(x => string.IsNullOrWhiteSpace(x.ResponsibilityServiceId)).ToList();
                if (unImportantResponsibilities != null && unImportantResponsibilities.Any())
                {
                    foreach (var emptyResponsibility in unImportantResponsibilities)
                    {
                        SharedData.Entity.ResponsibilityServices.Remove(emptyResponsibility);
                    }
                }

                foreach (var responsibility in MappedResponsibilities)
                {
                    // Rows without an id that are also deleted were added and then removed before
                    // ever being saved, so they are skipped. Saved rows that are deleted are kept
                    // so that their IsDeleted flag gets written.
                    if (!string.IsNullOrWhiteSpace(responsibility.ResponsibilityServiceId) || !responsibility.IsDeleted) //removed new records that afterwards got deleted
                    {
                        VesselManagementResponsibilityService savedCurrentEntity = null;

                        // Only saved rows are looked up by id. A new row leaves savedCurrentEntity
                        // null, so its Entity is added.
                        if (!string.IsNullOrWhiteSpace(responsibility.ResponsibilityServiceId))
                        {
                            //fetch existing current responsibility
                            savedCurrentEntity = SharedData.Entity.ResponsibilityServices.FirstOrDefault(x => x.ResponsibilityServiceId == responsibility.ResponsibilityServiceId);
                        }

                        //add current responsibility if it does not exist
                        if (savedCurrentEntity == null)
                        {
                            SharedData.Entity.ResponsibilityServices.Add(responsibility.Entity);
                        }
                        else //update current responsibility if it exists
                        {
                            // An update copies only the deleted flag and the dates.
                            // ResponsibleUser is copied only when it is set, so a row with no user
                            // keeps the user already on the entity.
                            savedCurrentEntity.IsDeleted = responsibility.IsDeleted;
                            savedCurrentEntity.ValidFromDate = responsibility.ValidFromDate;
                            savedCurrentEntity.ValidToDate = responsibility.ValidToDate;
                            if (responsibility.ResponsibleUser != null)
                            {
                                savedCurrentEntity.ResponsibleUser = responsibility.ResponsibleUser;
                            }
                        }

                        // Upcoming details are attached to key-contact rows by
                        // AddMappedResponsibilities. They are matched against the entity list by
                        // their own id and merged the same way as the row.
                        VesselManagementResponsibilityService savedInUpcomingDetails = null;

                        if (responsibility.UpcomingDetails != null && !string.IsNullOrWhiteSpace(responsibility.UpcomingDetails.ResponsibilityServiceId))
                        {
                            //fetch the upcoming responsibility if it exists
                            savedInUpcomingDetails = SharedData.Entity.ResponsibilityServices.FirstOrDefault(x => x.ResponsibilityServiceId == responsibility.UpcomingDetails.ResponsibilityServiceId);
                        }

                        //add upcoming details if it does not exist
                        if (savedInUpcomingDetails == null && responsibility.UpcomingDetails != null && responsibility.UpcomingDetails.Entity != null)
                        {
                            SharedData.Entity.ResponsibilityServices.Add(responsibility.UpcomingDetails.Entity);
                        }
                        else if (responsibility.UpcomingDetails != null) //update saved in upcomingDetails if it exists
                        {
                            savedInUpcomingDetails.IsDeleted = responsibility.UpcomingDetails.IsDeleted;
                            savedInUpcomingDetails.ValidFromDate = responsibility.UpcomingDetails.ValidFromDate;
                            savedInUpcomingDetails.ValidToDate = responsibility.UpcomingDetails.ValidToDate;
                            if (responsibility.UpcomingDetails.ResponsibleUser != null)
                            {
                                savedInUpcomingDetails.ResponsibleUser = responsibility.UpcomingDetails.ResponsibleUser;
                            }
                        }
                    }


                }

                // History holds saved records that are neither current nor upcoming. They are
                // merged like the rows but have no upcoming details.
                if (_mappedResponsibilities.ManagementResponsibilityHistory != null && _mappedResponsibilities.ManagementResponsibilityHistory.Any())
                {
                    foreach (var responsibility in MappedResponsibilities.ManagementResponsibilityHistory)
                    {
                        if (!string.IsNullOrWhiteSpace(responsibility.ResponsibilityServiceId) || !responsibility.IsDeleted) //removed new records that afterwards got deleted
                        {
                            VesselManagementResponsibilityService savedCurrentEntity = null;

                            if (!string.IsNullOrWhiteSpace(responsibility.ResponsibilityServiceId))
                            {
                                //fetch existing current responsibility
                                savedCurrentEntity = SharedData.Entity.ResponsibilityServices.FirstOrDefault(x => x.ResponsibilityServiceId == responsibility.ResponsibilityServiceId);
                            }

                            //add current responsibility if it does not exist
                            if (savedCurrentEntity == null)
                            {
                                SharedData.Entity.ResponsibilityServices.Add(responsibility.Entity);
                            }
                            else //update current responsibility if it exists
                            {
                                savedCurrentEntity.IsDeleted = responsibility.IsDeleted;
                                savedCurrentEntity.ValidFromDate = responsibility.ValidFromDate;
                                savedCurrentEntity.ValidToDate = responsibility.ValidToDate;
                                if (responsibility.ResponsibleUser != null)
                                {
                                    savedCurrentEntity.ResponsibleUser = responsibility.ResponsibleUser;
                                }
                            }
                        }
                    }
                }
            }

            // The base step advances even when nothing was merged, for example when the mapped
            // collection is empty or SharedData is null.
            base.GoNext();
        }


        /// <summary>
        /// Both branches end in base.CanGoNext, so the result always comes from the base class.
        /// </summary>
        public override bool CanGoNext()
        {
            if (MappedResponsibilities != null && MappedResponsibilities.Any())
            {
                base.CanGoNext();
            }
            return base.CanGoNext();
        }

        public override bool Validate()
        {
            bool ret = true;

            // Deleted rows are ignored, and a null mapped collection counts as valid. For example,
            // three rows where only the deleted one is invalid still pass.
            ret = MappedResponsibilities == null || MappedResponsibilities.Where(x=>!x.IsDeleted)
                .All(x => x.IsValid);

            return ret && base.Validate();
        }

        /// <summary>
        /// Sets IsSelected on every available item. Assigning IsSelectAll true again does not
        /// re-enter this method, because Set reports no change for the same value.
        /// </summary>
        private void SelectAllAction()
        {
            if (IsSelectAll)
            {
                AvailableResponsibilities.ToList().ForEach(obj => obj.IsSelected = true);
                IsSelectAll = true;
            }
            else
            {
                AvailableResponsibilities.ToList().ForEach(obj => obj.IsSelected = false);
            }

            RaisePropertyChanged(() => IsSelectAll);
            if (_addResponsibilityCommand != null)
            {
                // Selection drives CanAdd, so the add command is asked to re-query whenever the
                // selection changes.
                AddResponsibilityCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Each available item calls this through RaiseSelectionChange. It recomputes the
        /// select-all state from the items, and an empty list gives true because All returns true
        /// for no items.
        /// </summary>
        public void SelectionChangeAction()
        {
            _isSelectAll = AvailableResponsibilities.All(obj => obj.IsSelected);

            RaisePropertyChanged(() => IsSelectAll);
            if (_addResponsibilityCommand != null)
            {
                AddResponsibilityCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Its signature matches PropertyChangedEventHandler, so it can be subscribed to rows, and
        /// its default arguments let it be called directly.
        /// </summary>
        private void RaiseOnPropertyChange(object sender = null, System.ComponentModel.PropertyChangedEventArgs eventArgs = null)
        {
            _raiseCommandChanges?.Invoke();
        }

        private bool CanAdd(IEnumerable<object> selectedItems)
        {
            // Adding needs the permission from the security key and at least one selected
            // available item. The selectedItems argument does not affect the result.
            return VMService.ModuleService.GetSecurityKey("Vessel", "BD73BEE9-CE72-4844-984C-199CE4F656D5").Permission
                && AvailableResponsibilities != null
                && AvailableResponsibilities.Any(obj => obj.IsSelected);
        }

        /// <summary>
        /// For each selected available item, the matching type template is looked up by
        /// ResponsibilityTypeId, copied, and wrapped as a new mapped row. Each row is hooked to
        /// change notification and to the duplicate-user check.
        /// </summary>
        private void AddResponsibilities(IEnumerable<object> selectedItems)
        {
            if (AvailableResponsibilities != null && AvailableResponsibilities.Any())
            {
                // The selection is taken into a list first, because the loop below clears
                // IsSelected and may remove items from AvailableResponsibilities.
                var newItems = AvailableResponsibilities.Where(obj => obj.IsSelected).ToList();
                foreach (var item in newItems)
                {
                    var responsibility = _responsibilities.FirstOrDefault(x => x.ResponsibilityTypeId == item.ResponsibilityTypeId);
                    var newEntity = VesselManagementUtilities.CopyResponsibility(responsibility);
                    var newResponsibility = new VesselManagementResponsibilityServiceViewModel(newEntity, NavigationContext, false);
                    newResponsibility.PropertyChanged += RaiseOnPropertyChange;
                    newResponsibility.OnChangeCheckResponsibilityValue = IsResponsibilityDuplicate;

                    //we only need responsibility to be editable on new records
                    if (String.IsNullOrWhiteSpace(newResponsibility.ResponsibilityServiceId)
                        && VMService.ModuleService.GetSecurityKey("Vessel", "78D38AD0-BA06-48D3-856B-19722586C5E8").Permission)
                    {
                        newResponsibility.IsReadOnly = false;
                    }

                    // A copy can carry IsDeleted over from its template. That flag is reset so the
                    // new row counts in Validate and is not skipped by GoNext.
                    if (newResponsibility.IsDeleted)
                    {
                        newResponsibility.IsDeleted = false;
                    }

                    MappedResponsibilities.Add(newResponsibility);
                    // A key-contact type leaves the available list once it is added, so it can be
                    // mapped only once. Other types stay available and can be added again.
                    if (item.IsKeyContact)
                    {
                        AvailableResponsibilities.Remove(item);
                    }

                    AvailableResponsibilities.ToList().ForEach(obj => obj.IsSelected = false);
                }
            }
            // Pushes the management, estimated and procurement date ranges to the mapped
            // collection so the new rows get them too.
            OnDateChanged();
            if (_addResponsibilityCommand != null)
            {
                AddResponsibilityCommand.RaiseCanExecuteChanged();
            }
            RaiseOnPropertyChange();
        }

        /// <summary>
        /// Returns true when a different, non-deleted mapped row has the same
        /// ResponsibleUser.UserId. Rows without a user never match. For example, if rows A and B
        /// share user 7, checking B finds A and returns true.
        /// </summary>
        private bool IsResponsibilityDuplicate(VesselManagementResponsibilityServiceViewModel responsibilityEntity)
        {
            return MappedResponsibilities.Any(obj => !obj.IsDeleted && !Equals(obj, responsibilityEntity) && obj.ResponsibleUser != null &&
                responsibilityEntity.ResponsibleUser != null && obj.ResponsibleUser.UserId == responsibilityEntity.ResponsibleUser.UserId);
        }
        /// <summary>
        /// Called by the mapped collection when selected rows are marked deleted. Only key-contact
        /// types are returned to the available list, because other types never left it.
        /// SingleOrDefault expects at most one template per ResponsibilityTypeId.
        /// </summary>
        private void RemoveResponsibilities(IEnumerable<VesselManagementResponsibilityServiceViewModel> selectedItems)
        {
            foreach (var item in selectedItems)
            {
                var savedResponsibility = _responsibilities.SingleOrDefault(obj => obj.ResponsibilityTypeId == item.ResponsibilityTypeId);
                if (savedResponsibility != null && savedResponsibility.IsKeyContact)
                {
                    var keContact = new VesselManagementResponsibilityServiceViewModel(savedResponsibility, NavigationContext, false);
                    AvailableResponsibilities.Add(keContact);
                    // The rebuilt item needs the RaiseSelectionChange callback. Setting it on
                    // every item again is harmless because all of them point to the same handler.
                    AvailableResponsibilities.ToList().ForEach(obj => obj.RaiseSelectionChange = SelectionChangeAction);
                }
            }

            if (_addResponsibilityCommand != null)
            {
                AddResponsibilityCommand.RaiseCanExecuteChanged();
            }

            AvailableResponsibilities.ToList().ForEach(obj => obj.IsSelected = false);

            RaiseOnPropertyChange();
        }

        private async Task GetInitialDetails()
        {
            // Any earlier load is cancelled before a new token is created, so an older load that
            // finishes late returns at the cancellation check.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();
            // Both fetches share one token and run at the same time. Everything below needs both
            // results.
            await Task.WhenAll(GetAvailableResponsibilities(token), GetMappedResponsibilities(token));
            if (token.IsCancellationRequested) return;
            // The collections must exist before AddMappedResponsibilities and
            // RemoveAvailableResponsibilities run, because both of those return early when a
            // collection is null.
            InitialiseAvailableResponsibilities();
            InitialiseMappedResponsibilities();
            AddMappedResponsibilities();
            RemoveAvailableResponsibilities();
            OnDateChanged();
            _isLoaded = true;
        }

        private void OnDateChanged()
        {
            // Copies three date ranges from the shared request into the mapped collection. It does
            // nothing until both the collection and SharedData exist.
            if (_mappedResponsibilities != null && SharedData != null)
            {
                _mappedResponsibilities.SetManagementDates(SharedData.ManagementStartDate, SharedData.ManagementEndDate);
                _mappedResponsibilities.SetEstimatedManagementDates(SharedData.EstimatedManagementStartDate, SharedData.EstimatedManagementEndDate);
                _mappedResponsibilities.SetProcurementDates(SharedData.ProcurementStartDate, SharedData.ProcurementEndDate);
            }
        }

        /// <summary>
        /// Relies on the type-then-date order of _savedResponsibilities. For a key-contact type
        /// with one record valid today and one starting later, the earlier record becomes the row
        /// and the later one is attached as its UpcomingDetails. A third current or upcoming record
        /// of that type replaces that UpcomingDetails.
        /// </summary>
        private void AddMappedResponsibilities()
        {
            if (_savedResponsibilities == null || !_savedResponsibilities.Any() || _mappedResponsibilities == null) return;

            foreach (var savedResponsibility in _savedResponsibilities)
            {
                // Records that are past, or that have no ValidFromDate, go to history instead of
                // becoming rows.
                if (!IsCurrentOrUpcomingResponsibility(savedResponsibility))
                {
                    _mappedResponsibilities.AddManagementResponsibilityHistory(savedResponsibility);
                    continue;
                }

                var responsibility = new VesselManagementResponsibilityServiceViewModel(savedResponsibility, NavigationContext, false);
                responsibility.PropertyChanged += RaiseOnPropertyChange;
                responsibility.OnChangeCheckResponsibilityValue = IsResponsibilityDuplicate;

                responsibility.SetStartMarkDirty();

                // The lookup matches only key-contact rows, so every current or upcoming record of
                // a non-key-contact type becomes its own row.
                if (!_mappedResponsibilities.Any(r => r.IsKeyContact && r.ResponsibilityTypeId == savedResponsibility.ResponsibilityTypeId))
                {
                    MappedResponsibilities.Add(responsibility);
                }
                else
                {
                    var mappedResponsibility = _mappedResponsibilities.FirstOrDefault(r => r.ResponsibilityTypeId == savedResponsibility.ResponsibilityTypeId);

                    if (mappedResponsibility != null)
                    {
                        mappedResponsibility.UpcomingDetails = responsibility;
                        mappedResponsibility.UpdateHasUpcomingDetails();
                    }
                }
            }
        }

        /// <summary>
        /// With both dates set, a record qualifies when today falls inside the range (both ends
        /// included, compared by date) or when it starts after today. For example, a range that
        /// ended yesterday returns false. With only a start date, the two conditions together cover
        /// every date, so such a record always qualifies.
        /// </summary>
        private bool IsCurrentOrUpcomingResponsibility(VesselManagementResponsibilityService responsibility)
        {
            if (responsibility == null) return false;

            if (responsibility.ValidFromDate.HasValue && responsibility.ValidToDate.HasValue)
            {
                return responsibility.ValidFromDate.Value.Date <= DateTime.Today.Date && responsibility.ValidToDate.Value.Date >= DateTime.Today.Date
                    || responsibility.ValidFromDate.Value.Date > DateTime.Today.Date;
            }
            else if (responsibility.ValidFromDate.HasValue && !responsibility.ValidToDate.HasValue)
            {
                return responsibility.ValidFromDate.Value.Date <= DateTime.Today.Date 
                    || responsibility.ValidFromDate.Value.Date > DateTime.Today.Date;
            }
            else return false;
        }

        /// <summary>
        /// Removes key-contact types that already have a current or upcoming saved record, so the
        /// user cannot add a second row of that type. Non-key-contact types stay in the list.
        /// </summary>
        private void RemoveAvailableResponsibilities()
        {
            if (_savedResponsibilities == null || !_savedResponsibilities.Any() || _availableResponsibilities == null) return;
            foreach (var savedResponsibility in _savedResponsibilities)
            {
                if (!_availableResponsibilities.Any(r => r.ResponsibilityTypeId == savedResponsibility.ResponsibilityTypeId)) continue;

                var responsibility = AvailableResponsibilities.FirstOrDefault(obj => obj.ResponsibilityTypeId == savedResponsibility.ResponsibilityTypeId);
                if (responsibility == null || !responsibility.IsKeyContact) continue;
                if (IsCurrentOrUpcomingResponsibility(savedResponsibility))
                {
                    AvailableResponsibilities.Remove(responsibility);
                }
            }
        }

        private void InitialiseAvailableResponsibilities()
        {
            // The collection is built only once, so a repeated load keeps the existing available
            // list. When no types were fetched, an empty collection is created.
            if (_availableResponsibilities == null)
            {
                if(_responsibilities != null && _responsibilities.Any())
                {
                    AvailableResponsibilities = new SpecialisedObservableCollection<VesselManagementResponsibilityServiceViewModel>
                        (_responsibilities.Select(x => new VesselManagementResponsibilityServiceViewModel(x, NavigationContext, false)).ToList());
                    AvailableResponsibilities.ToList().ForEach(obj => obj.RaiseSelectionChange = SelectionChangeAction);
                }
                else
                {
                    AvailableResponsibilities = new SpecialisedObservableCollection<VesselManagementResponsibilityServiceViewModel>(NavigationContext);
                }
            }
        }

        private void InitialiseMappedResponsibilities()
        {
            if (_mappedResponsibilities == null)
            {
                MappedResponsibilities = new VesselResponsibilityEditableCollectionViewModel(NavigationContext, _vesselHeaderDetail?.VesselId);
                // Deleting rows in the mapped collection calls back into RemoveResponsibilities,
                // which returns key-contact types to the available list.
                MappedResponsibilities.OnSelectedItemsMarksDeleted = RemoveResponsibilities;
            }
        }

        private async Task GetMappedResponsibilities(CancellationToken token)
        {
            // The busy counter goes up and down in pairs through try and finally, so the indicator
            // is released even when the fetch is cancelled.
            AddIsBusy();
            try
            {
                if(_welnerenId != null)
                {
                    _savedResponsibilities = await VMService.DataService.VesselServiceCoreAPI
                                            .GetVesselManagementMappedResponsibilityServices(_welnerenId, token);
                }               
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // Sorting runs even after a cancellation, applied to whatever _savedResponsibilities
            // already holds.
            ReorderMappedResponsibilities();
        }

        private void ReorderMappedResponsibilities()
        {
            if (_savedResponsibilities == null || !_savedResponsibilities.Any())
                return;

            // Nullable dates sort with nulls first under the default comparer, so records of a
            // type that have no ValidFromDate come before its dated ones.
            _savedResponsibilities = _savedResponsibilities.OrderBy(r => r.ResponsibilityType)
                                                            .ThenBy(r => r.ValidFromDate)
                                                            .ToList();
        }

      

        private async Task GetAvailableResponsibilities(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // When the fetch is cancelled, _responsibilities keeps its previous value.
                _responsibilities = await VMService.DataService.VesselServiceCoreAPI
                                                        .GetManagementResponsibilityType(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

        }

        private bool CanViewHistory()
        {
            // Viewing history depends only on this permission key.
            return VMService.ModuleService.GetSecurityKey("Vessel", "D205B76D-55F0-427F-9758-23CF21CC3A20").Permission;
        }

        private void ViewHistory()
        {
            if (SharedData != null)
            {
                // Opens the management history dialog for the vessel and management id held in the
                // shared request. Nothing opens when SharedData is null.
                VMService.ModuleNavigationService.Vessel.NavigateToManagementHistoryDialog(NavigationContext, new VesselListParameter()
                {
                    VesselId = SharedData.VesselId,
                    WelnerenId = SharedData.VesselManagementId,
                    IsFromResponsibilty = true
                });
            }
        }

        public override void Cleanup()
        {
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges = null;
            }

            if (_addResponsibilityCommand != null)
            {
                _addResponsibilityCommand = null;
            }

            if (_responsibilities != null)
            {
                _responsibilities.Clear();
                _responsibilities = null;
            }

            if (_availableResponsibilities != null)
            {
                _availableResponsibilities.Cleanup();
                _availableResponsibilities = null;
            }

            if (_mappedResponsibilities != null)
            {
                // The handler is removed from the mapped rows before the collection is cleaned up,
                // so those rows no longer call back into this step.
                _mappedResponsibilities.ToList().ForEach(x => x.PropertyChanged -= RaiseOnPropertyChange);
                _mappedResponsibilities.Cleanup();
                _mappedResponsibilities = null;
            }
            _viewHistoryCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
