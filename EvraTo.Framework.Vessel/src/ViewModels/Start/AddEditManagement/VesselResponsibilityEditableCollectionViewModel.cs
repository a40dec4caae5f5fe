/*
 * Holds a vessel's editable list of management responsibilities and a separate history collection,
 * with commands to edit dates, mark rows deleted, change a responsibility and switch between the
 * current and history views. Management, estimated management and procurement date ranges are
 * cached by the Set*Dates methods, pushed to every row, and stamped onto copies made when rows
 * move to history. ChangeResponsibility opens a dialog with snapshots of the selected row. The
 * dialog's reply comes back through the Messenger on a token built from this instance's ID; it
 * updates the selected row and may move the old row to history and promote the upcoming one.
 * Deleting only flags rows and tells a subscriber through OnSelectedItemsMarksDeleted, and Cleanup
 * unregisters the handler and releases history and removed rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;

namespace EvraTo.Framework.Vessel.ViewModels.Start.AddEditManagement
{
    /// <summary>
    /// Defines the <see cref="VesselResponsibilityEditableCollectionViewModel" />.
    /// </summary>
    public class VesselResponsibilityEditableCollectionViewModel : BaseEditableCollection<VesselManagementResponsibilityServiceViewModel>
    {
        /// <summary>
        /// Defines the OnSelectedItemsMarksDeleted.
        /// </summary>
        public Action<IEnumerable<VesselManagementResponsibilityServiceViewModel>> OnSelectedItemsMarksDeleted;

        /// <summary>
        /// Defines the _itemsToBeCleanedup.
        /// </summary>
        private List<VesselManagementResponsibilityServiceViewModel> _itemsToBeCleanedup;

        /// <summary>
        /// Defines the _vesselId.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Defines the _managementStartDate.
        /// </summary>
        private DateTime? _managementStartDate;

        /// <summary>
        /// Defines the _managementEndDate.
        /// </summary>
        private DateTime? _managementEndDate;

        /// <summary>
        /// Defines the _procurementStartDate.
        /// </summary>
        private DateTime? _procurementStartDate;

        /// <summary>
        /// Defines the _procurementEndDate.
        /// </summary>
        private DateTime? _procurementEndDate;

        /// <summary>
        /// Defines the _estimatedManagementStartDate.
        /// </summary>
        private DateTime? _estimatedManagementStartDate;

        /// <summary>
        /// Defines the _estimatedManagementEndDate.
        /// </summary>
        private DateTime? _estimatedManagementEndDate;

        /// <summary>
        /// Defines the _managementResponsibilityHistory.
        /// </summary>
        private SpecialisedObservableCollection<VesselManagementResponsibilityServiceViewModel> _managementResponsibilityHistory;

        /// <summary>
        /// Defines the _isHistoryView.
        /// </summary>
        private bool _isHistoryView;

        /// <summary>
        /// Defines the _editDatesCommand.
        /// </summary>
        private RelayCommand _editDatesCommand;

        /// <summary>
        /// Defines the _removeCommand.
        /// </summary>
        private RelayCommand _removeCommand;

        /// <summary>
        /// Defines the _changeResponsibilityCommand.
        /// </summary>
        private RelayCommand _changeResponsibilityCommand;

        /// <summary>
        /// Defines the _toggleViewCommand.
        /// </summary>
        private RelayCommand _toggleViewCommand;

        /// <summary>
        /// Gets or sets the ManagementResponsibilityHistory.
        /// </summary>
        public SpecialisedObservableCollection<VesselManagementResponsibilityServiceViewModel> ManagementResponsibilityHistory
        {
            get => _managementResponsibilityHistory;
            // Assigning through Set raises change notification, so a view bound to the history
            // list picks up the collection that InitialiseManagementResponsibilityHistory creates
            // later.
            set => Set(() => ManagementResponsibilityHistory, ref _managementResponsibilityHistory, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsHistoryView.
        /// </summary>
        public bool IsHistoryView
        {
            get => _isHistoryView;
            // Only ToggleView flips this flag, so the view switches between the current rows and
            // ManagementResponsibilityHistory.
            set => Set(() => IsHistoryView, ref _isHistoryView, value);
        }

        /// <summary>
        /// Gets the EditDatesCommand.
        /// </summary>
        public RelayCommand EditDatesCommand => _editDatesCommand ?? (_editDatesCommand = new RelayCommand(EditDates, CanEditDates));

        /// <summary>
        /// Gets the RemoveCommand.
        /// </summary>
        public RelayCommand RemoveCommand => _removeCommand ?? (_removeCommand = new RelayCommand(RemoveResponsibility, CanRemoveResponsibility));

        /// <summary>
        /// Gets the ChangeResponsibilityCommand.
        /// </summary>
        public RelayCommand ChangeResponsibilityCommand => _changeResponsibilityCommand ?? (_changeResponsibilityCommand = new RelayCommand(ChangeResponsibility, CanChangeResponsibility));

        /// <summary>
        /// Gets the ToggleViewCommand.
        /// </summary>
        public RelayCommand ToggleViewCommand => _toggleViewCommand ?? (_toggleViewCommand = new RelayCommand(ToggleView, CanToggleView));

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselResponsibilityEditableCollectionViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">The navigationContext<see cref="INavigationContext"/>.</param>
        /// <param name="vesselId">The vesselId<see cref="string"/>.</param>
        public VesselResponsibilityEditableCollectionViewModel(INavigationContext navigationContext, string vesselId) : base(navigationContext)
        {
            // The token joins a fixed prefix with this instance's ID. ChangeResponsibility passes
            // the same ID as ParentId, so dialog replies reach only this collection. Cleanup must
            // unregister with an identical token.
            Messenger.Default.Register<ChangeResponsibilityResponse>(this, "UpdateUpcomingResponsibility" + ID, UpdateUpcomingResponsibility);
            // History is created before the vessel id is stored. The vessel id is used only when
            // ChangeResponsibility builds the dialog parameter.
            InitialiseManagementResponsibilityHistory();
            _vesselId = vesselId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselResponsibilityEditableCollectionViewModel"/> class.
        /// </summary>
        public VesselResponsibilityEditableCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // The parameterless constructor fills sample data only in the designer. At runtime it
            // leaves history null until AddManagementResponsibilityHistory creates it.
            if (IsInDesignMode)
            {
                InitialiseManagementResponsibilityHistory();
                Add(new VesselManagementResponsibilityServiceViewModel(new VesselManagementResponsibilityService { ResponsibilityServiceId = "VGRP00001", ResponsibilityTypeId = "GLAS00000007", ResponsibilityType = "Secondary Purchasing Contact", DepartmentId = "PRCH", Sequence = 4, ResponsibleUser = new UserSearchResponse { UserId = "AAGA00000001", UserName = "Local System Administrator" } }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
            }
        }

        /// <summary>
        /// The RefreshItems.
        /// </summary>
        /// <param name="token">The token<see cref="CancellationToken"/>.</param>
        /// <returns>The <see cref="Task"/>.</returns>
        public override Task RefreshItems(CancellationToken token) => Task.FromResult<object>(null);

        /// <summary>
        /// The RaiseCommandChanges.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // Commands stay null until a binding first reads them, so only the ones already
            // created are re-evaluated here.
            if (_removeCommand != null)
            {
                _removeCommand.RaiseCanExecuteChanged();
            }

            if (_changeResponsibilityCommand != null)
            {
                _changeResponsibilityCommand.RaiseCanExecuteChanged();
            }

            // The base class raises its own command changes after the remove and change commands.
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The ValidateItem.
        /// </summary>
        /// <param name="item">The item<see cref="VesselManagementResponsibilityServiceViewModel"/>.</param>
        /// <param name="oldValues">The oldValues<see cref="IDictionary{string, object}"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        protected override bool ValidateItem(VesselManagementResponsibilityServiceViewModel item, IDictionary<string, object> oldValues)
        {
            // A non-null row validates itself with its own Validate; a null row falls back to the
            // base rule.
            if (item != null)
            {
                return item.Validate();
            }
            return base.ValidateItem(item, oldValues);
        }

        /// <summary>
        /// The InitialiseItemsToBeCleanedup.
        /// </summary>
        private void InitialiseItemsToBeCleanedup()
        {
            // Created on first use; only MoveResponsibilityToHistory adds rows, and Cleanup
            // releases them.
            if (_itemsToBeCleanedup == null)
            {
                _itemsToBeCleanedup = new List<VesselManagementResponsibilityServiceViewModel>();
            }

        }

        /// <summary>
        /// The CanEditDates.
        /// </summary>
        /// <returns>The <see cref="bool"/>.</returns>
        private bool CanEditDates() => VMService.ModuleService.GetSecurityKey("Vessel", "78D38AD0-BA06-48D3-856B-19722586C5E8").Permission;

        /// <summary>
        /// The EditDates.
        /// </summary>
        private void EditDates()
        {
            // Unlocks every current row for editing by clearing IsReadOnly; this method does not
            // set it back.
            if (this.Any())
            {
                foreach (var item in this)
                {
                    item.IsReadOnly = false;
                }
            }
        }

        /// <summary>
        /// The CanToggleView.
        /// </summary>
        /// <returns>The <see cref="bool"/>.</returns>
        private bool CanToggleView() => true;

        /// <summary>
        /// The ToggleView.
        /// </summary>
        private void ToggleView()
        {
            // CanToggleView always returns true, so this toggle is never disabled.
            IsHistoryView = !IsHistoryView;
        }

        /// <summary>
        /// The AddManagementResponsibilityHistory.
        /// </summary>
        /// <param name="history">The history<see cref="VesselManagementResponsibilityService"/>.</param>
        public void AddManagementResponsibilityHistory(VesselManagementResponsibilityService history)
        {
            // The collection may still be null after the parameterless constructor, so it is
            // created here first. A null history entity is ignored; any other is wrapped in a new
            // row view model that shares this NavigationContext.
            InitialiseManagementResponsibilityHistory();
            if (history != null && _managementResponsibilityHistory != null)
            {
                _managementResponsibilityHistory.Add(new VesselManagementResponsibilityServiceViewModel(history, NavigationContext));
            }
        }

        /// <summary>
        /// The InitialiseManagementResponsibilityHistory.
        /// </summary>
        private void InitialiseManagementResponsibilityHistory()
        {
            // Creates the collection only once, and assigns it through the property so bindings
            // are notified.
            if (_managementResponsibilityHistory == null)
            {
                ManagementResponsibilityHistory = new SpecialisedObservableCollection<VesselManagementResponsibilityServiceViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// The UpdateUpcomingResponsibility.
        /// </summary>
        /// <param name="response">The response<see cref="ChangeResponsibilityResponse"/>.</param>
        private void UpdateUpcomingResponsibility(ChangeResponsibilityResponse response)
        {
            // Runs when the change-responsibility dialog replies. The reply is ignored when
            // nothing is selected or the response is null.
            if (SelectedItem != null && response != null)
            {
                if (response.UpcomingResponsibility != null)
                {
                    // Writes the dialog's upcoming user and dates onto the selected row, then
                    // marks the collection dirty so the change is saved.
                    SelectedItem.ChangeUpcomingDetails(response.UpcomingResponsibility.ResponsibleUser, response.UpcomingResponsibility.ValidFromDate, response.UpcomingResponsibility.ValidToDate);
                    AddIsDirty();
                }
                // Runs even when there is no upcoming responsibility, so a changed end date alone
                // can still move the row to history.
                MoveResponsibilityToHistory(response);
            }
        }

        /// <summary>
        /// The MoveResponsibilityToHistory.
        /// </summary>
        /// <param name="response">The response<see cref="ChangeResponsibilityResponse"/>.</param>
        private void MoveResponsibilityToHistory(ChangeResponsibilityResponse response)
        {
            // Acts only when the old responsibility's end date differs from the selected row's.
            // Example: the row has no end date and the reply says yesterday. The dates differ, so
            // the row takes yesterday's date and goes on to the move below.
            if (response != null && SelectedItem != null && response.OldResponsibility != null && response.OldResponsibility.ValidToDate != SelectedItem.ValidToDate)
            {
                SelectedItem.ValidToDate = response.OldResponsibility.ValidToDate;
                // A missing end date, or one of today or later, keeps the row current with its new
                // end date. Only a date before today goes on to the move.
                if (SelectedItem.ValidToDate == null || SelectedItem.ValidToDate.Value.Date >= DateTime.Today.Date)
                {
                    return;
                }

                // Finds the current row with the same user id and responsibility type as the
                // selection. Both users must be non-null; if no row matches, nothing is moved.
                var oldCurrent = this.FirstOrDefault(r => r.ResponsibleUser != null && SelectedItem.ResponsibleUser != null && r.ResponsibleUser.UserId == SelectedItem.ResponsibleUser.UserId && r.ResponsibilityTypeId == SelectedItem.ResponsibilityTypeId);
                if (oldCurrent == null)
                {
                    return;
                }
                // Copies are made before the row is removed, because the removed row is kept only
                // for Cleanup. Each copy carries this collection's cached management and
                // procurement dates.
                var oldReponsibility = CopyResponsibilityObject(oldCurrent.Entity, oldCurrent.EmailFeaturesList);
                VesselManagementResponsibilityServiceViewModel upcomingResponsibility = null;
                if (oldCurrent.UpcomingDetails != null)
                {
                    // Copies the upcoming details, if there are any, so they can become a current
                    // row or a history entry.
                    upcomingResponsibility = CopyResponsibilityObject(oldCurrent.UpcomingDetails.Entity, oldCurrent.UpcomingDetails.EmailFeaturesList);
                }

                if (oldCurrent != null)
                {
                    // The removed row is not cleaned up now. It is kept in _itemsToBeCleanedup and
                    // released in Cleanup.
                    InitialiseItemsToBeCleanedup();
                    if (_itemsToBeCleanedup != null)
                    {
                        _itemsToBeCleanedup.Add(oldCurrent);
                    }
                    Remove(oldCurrent);
                }
                if (_managementResponsibilityHistory != null)
                {
                    // The copy of the ended responsibility goes into the history list.
                    _managementResponsibilityHistory.Add(oldReponsibility);
                }
                // With no upcoming responsibility, the move ends with only the old row in history.
                if (upcomingResponsibility == null)
                {
                    return;
                }
                // An upcoming responsibility that has already ended also goes to history. Example:
                // an end date two days ago is earlier than today. The subscriber is then told
                // about the current selection, the same way a delete notifies it.
                if (upcomingResponsibility.ValidToDate != null && upcomingResponsibility.ValidToDate.Value.Date < DateTime.Today.Date)
                {
                    if (_managementResponsibilityHistory != null)
                    {
                        _managementResponsibilityHistory.Add(upcomingResponsibility);
                    }
                    if (SelectedItems != null)
                    {
                        RaiseSelectedItemsMarksDeleted(SelectedItems.OfType<VesselManagementResponsibilityServiceViewModel>());
                    }
                }
                else
                {
                    // Otherwise the upcoming copy becomes a current row. Selection moves to the
                    // first row whose ResponsibilityTypeId matches it.
                    Add(upcomingResponsibility);
                    SelectedItem = this.FirstOrDefault(r => r.ResponsibilityTypeId == upcomingResponsibility.ResponsibilityTypeId);
                }
            }
        }

        /// <summary>
        /// The CopyResponsibilityObject.
        /// </summary>
        /// <param name="source">The source<see cref="VesselManagementResponsibilityService"/>.</param>
        /// <param name="emailFeatureList">The emailFeatureList<see cref="SpecialisedObservableCollection{CommonSearchableDropDownItem}"/>.</param>
        /// <returns>The <see cref="VesselManagementResponsibilityServiceViewModel"/>.</returns>
        private VesselManagementResponsibilityServiceViewModel CopyResponsibilityObject(VesselManagementResponsibilityService source, SpecialisedObservableCollection<CommonSearchableDropDownItem> emailFeatureList)
        {
            // A null source gives a null copy.
            if (source == null)
            {
                return null;
            }
            // Builds a new entity. PayrollEmailFeatures gets a new list, and an empty or null
            // source list becomes null. For example, zero features gives null, and two features
            // give a new two-item list.
            var service = new VesselManagementResponsibilityService
            {
                DepartmentId = source.DepartmentId,
                IsKeyContact = source.IsKeyContact,
                PayrollEmailFeatures = source.PayrollEmailFeatures != null && source.PayrollEmailFeatures.Any() ? source.PayrollEmailFeatures.ToList() : null,
                ResponsibilityServiceId = source.ResponsibilityServiceId,
                ResponsibilityType = source.ResponsibilityType,
                ResponsibilityTypeId = source.ResponsibilityTypeId,
                Sequence = source.Sequence,
                ValidFromDate = source.ValidFromDate,
                ValidToDate = source.ValidToDate,
                VesselManagementId = source.VesselManagementId
            };
            // The user is rebuilt field by field into a new UserSearchResponse, so the copy does
            // not hold the row's user object. A null user stays null.
            if (source.ResponsibleUser != null)
            {
                service.ResponsibleUser = new UserSearchResponse
                {
                    CompanyName = source.ResponsibleUser.CompanyName,
                    DepartmentName = source.ResponsibleUser.DepartmentName,
                    ExternalUserId = source.ResponsibleUser.ExternalUserId,
                    RoleIdentifier = source.ResponsibleUser.RoleIdentifier,
                    UserName = source.ResponsibleUser.UserName,
                    UserEmail = source.ResponsibleUser.UserEmail,
                    UserForeName = source.ResponsibleUser.UserForeName,
                    UserId = source.ResponsibleUser.UserId,
                    UserLocation = source.ResponsibleUser.UserLocation,
                    UserMobileNo = source.ResponsibleUser.UserMobileNo,
                    UserPrimaryRoleName = source.ResponsibleUser.UserPrimaryRoleName,
                    UserSurName = source.ResponsibleUser.UserSurName
                };
            }
            // Dates come from this collection's cached fields, not from the source row. Set*Dates
            // must run before a move for the copies to carry them. EmailFeaturesList is assigned
            // the list passed in.
            var sourceObj = new VesselManagementResponsibilityServiceViewModel(service, NavigationContext)
            {
                ManagementEndDate = _managementEndDate,
                ManagementStartDate = _managementStartDate,
                EstimatedManagementStartDate = _estimatedManagementStartDate,
                EstimatedManagementEndDate = _estimatedManagementEndDate,
                ProcurementStartDate = _procurementStartDate,
                ProcurementEndDate = _procurementEndDate,
                EmailFeaturesList = emailFeatureList
            };
            return sourceObj;
        }

        /// <summary>
        /// The SetManagementDates.
        /// </summary>
        /// <param name="startDate">The startDate<see cref="DateTime?"/>.</param>
        /// <param name="endDate">The endDate<see cref="DateTime?"/>.</param>
        public void SetManagementDates(DateTime? startDate, DateTime? endDate)
        {
            // The dates are cached for later copies and applied to every row now. Copies made
            // afterwards in CopyResponsibilityObject read the cached values.
            this._managementStartDate = startDate;
            this._managementEndDate = endDate;
            if (this.Any())
            {
                foreach (var item in this)
                {
                    item.ManagementStartDate = startDate;
                    item.ManagementEndDate = endDate;
                }
            }
        }

        /// <summary>
        /// The SetEstimatedManagementDates.
        /// </summary>
        /// <param name="startDate">The startDate<see cref="DateTime?"/>.</param>
        /// <param name="endDate">The endDate<see cref="DateTime?"/>.</param>
        public void SetEstimatedManagementDates(DateTime? startDate, DateTime? endDate)
        {
            // Same pattern as SetManagementDates, for the estimated management start and end.
            this._estimatedManagementStartDate = startDate;
            this._estimatedManagementEndDate = endDate;

            if (this.Any())
            {
                foreach (var item in this)
                {
                    item.EstimatedManagementStartDate = startDate;
                    item.EstimatedManagementEndDate = endDate;
                }
            }
        }

        /// <summary>
        /// The SetProcurementDates.
        /// </summary>
        /// <param name="startDate">The startDate<see cref="DateTime?"/>.</param>
        /// <param name="endDate">The endDate<see cref="DateTime?"/>.</param>
        public void SetProcurementDates(DateTime? startDate, DateTime? endDate)
        {
            // Same pattern again, for procurement dates. These are cached for copies and applied
            // to current rows.
            this._procurementStartDate = startDate;
            this._procurementEndDate = endDate;
            if (this.Any())
            {
                foreach (var item in this)
                {
                    item.ProcurementStartDate = startDate;
                    item.ProcurementEndDate = endDate;
                }
            }
        }

        /// <summary>
        /// The CanRemoveResponsibility.
        /// </summary>
        /// <returns>The <see cref="bool"/>.</returns>
        private bool CanRemoveResponsibility() => VMService.ModuleService.GetSecurityKey("Vessel", "BE0529FB-505C-4124-8FD6-112939310F6A").Permission && !IsBusy && !IsInEditMode && SelectedItem != null && SelectedItems != null && SelectedItems.OfType<VesselManagementResponsibilityServiceViewModel>().Any(obj => !obj.IsDeleted);

        /// <summary>
        /// The RemoveResponsibility.
        /// </summary>
        private void RemoveResponsibility()
        {
            // The guard is checked again on run. It needs the permission, not busy, not in edit
            // mode, a selection, and at least one selected row not already deleted.
            if (CanRemoveResponsibility())
            {
                // Rows are only flagged IsDeleted and stay in the collection. Whoever handles
                // OnSelectedItemsMarksDeleted decides what follows.
                foreach (var vsll in SelectedItems.OfType<VesselManagementResponsibilityServiceViewModel>())
                {
                    vsll.IsDeleted = true;
                }
                // The subscriber gets every selected row, including any that were already flagged
                // before.
                RaiseSelectedItemsMarksDeleted(SelectedItems.OfType<VesselManagementResponsibilityServiceViewModel>());
                // Re-evaluates the commands, so Remove turns off once every selected row is
                // flagged.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// The RaiseSelectedItemsMarksDeleted.
        /// </summary>
        /// <param name="items">The items<see cref="IEnumerable{VesselManagementResponsibilityServiceViewModel}"/>.</param>
        private void RaiseSelectedItemsMarksDeleted(IEnumerable<VesselManagementResponsibilityServiceViewModel> items) => OnSelectedItemsMarksDeleted?.Invoke(items);

        /// <summary>
        /// The CanChangeResponsibility.
        /// </summary>
        /// <returns>The <see cref="bool"/>.</returns>
        private bool CanChangeResponsibility() => VMService.ModuleService.GetSecurityKey("Vessel", "08015A56-0AF1-4FF8-B664-E63D16825EF6").Permission && SelectedItem != null && SelectedItem.ResponsibleUser != null;

        /// <summary>
        /// The ChangeResponsibility.
        /// </summary>
        private void ChangeResponsibility()
        {
            // The command can fire without a selection, so this is checked again before
            // navigating.
            if (SelectedItem != null)
            {
                // ParentId carries this instance's ID, so the dialog's reply matches the Messenger
                // token registered in the constructor. The dialog also gets the vessel id,
                // snapshots of the current and upcoming responsibility, and the cached management
                // dates.
                VMService.ModuleNavigationService.Vessel.NavigateToChangeResponsibilityDialog(NavigationContext, new VesselListParameter { ParentId = ID, WelnerenId = SelectedItem.VesselManagementId, VesselId = _vesselId, CurrentResponsibility = GetCurrentResponsibility(), UpcomingResponsibility = GetUpcomingResponsibility(), StartDate = _managementStartDate, EndDate = _managementEndDate });
            }
        }

        /// <summary>
        /// The GetUpcomingResponsibility.
        /// </summary>
        /// <returns>The <see cref="VesselManagementResponsibilityService"/>.</returns>
        private VesselManagementResponsibilityService GetUpcomingResponsibility()
        {
            // Returns null when the selected row has no upcoming details. Otherwise it mixes the
            // row's type and type id with the upcoming user, dates and department.
            if (SelectedItem != null && SelectedItem.UpcomingDetails != null)
            {
                return new VesselManagementResponsibilityService
                {
                    ResponsibleUser = SelectedItem.UpcomingDetails.ResponsibleUser,
                    ResponsibilityType = SelectedItem.ResponsibilityType,
                    ResponsibilityTypeId = SelectedItem.ResponsibilityTypeId,
                    ValidFromDate = SelectedItem.UpcomingDetails.ValidFromDate,
                    ValidToDate = SelectedItem.UpcomingDetails.ValidToDate,
                    DepartmentId = SelectedItem.UpcomingDetails.DepartmentId
                };
            }
            return null;
        }

        /// <summary>
        /// The GetCurrentResponsibility.
        /// </summary>
        /// <returns>The <see cref="VesselManagementResponsibilityService"/>.</returns>
        private VesselManagementResponsibilityService GetCurrentResponsibility()
        {
            // Snapshot of the selected row for the dialog. It is a new entity, but ResponsibleUser
            // is given the row's own value.
            if (SelectedItem != null)
            {
                return new VesselManagementResponsibilityService
                {
                    ResponsibleUser = SelectedItem.ResponsibleUser,
                    ResponsibilityType = SelectedItem.ResponsibilityType,
                    ResponsibilityTypeId = SelectedItem.ResponsibilityTypeId,
                    ValidFromDate = SelectedItem.ValidFromDate,
                    ValidToDate = SelectedItem.ValidToDate,
                    DepartmentId = SelectedItem.DepartmentId
                };
            }

            return null;
        }

        /// <summary>
        /// The Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // The token must match the one used at registration, or this handler would still
            // receive dialog replies.
            Messenger.Default.Unregister<ChangeResponsibilityResponse>(this, "UpdateUpcomingResponsibility" + ID, UpdateUpcomingResponsibility);
            // Drops the subscriber so it is no longer held or called after cleanup.
            if (OnSelectedItemsMarksDeleted != null)
            {
                OnSelectedItemsMarksDeleted = null;
            }
            if (_removeCommand != null)
            {
                _removeCommand = null;
            }

            // History rows are cleaned up and the collection released. A later
            // AddManagementResponsibilityHistory would create a new one.
            if (_managementResponsibilityHistory != null)
            {
                _managementResponsibilityHistory.Cleanup();
                _managementResponsibilityHistory = null;
            }
            // Rows that MoveResponsibilityToHistory removed from the collection are cleaned up
            // only here.
            if (_itemsToBeCleanedup != null)
            {
                if (_itemsToBeCleanedup.Any())
                {
                    _itemsToBeCleanedup.ForEach(i => i.Cleanup());
                }
                _itemsToBeCleanedup.Clear();
                _itemsToBeCleanedup = null;
            }
            // Base cleanup runs last, after this class has released its own state.
            _changeResponsibilityCommand = null;
            base.Cleanup();
        }
    }
}
