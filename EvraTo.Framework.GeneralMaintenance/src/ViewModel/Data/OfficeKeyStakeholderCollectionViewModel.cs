/*
 * Keeps an editable list of office key stakeholder rows for all positions and shows only the rows
 * whose VlkIdPosition matches the selected position and that are not flagged OkuDeleted. Adding
 * and removing stay disabled until UpdateIsVisibleBasedOnVlkId sets a position. Adding opens the
 * shared user mapping dialog with the visible users already chosen. Its save callback, OnSave,
 * flags users who were unchosen, appends rows for new users and applies the filter again. Removing
 * flags rows that have an OkuId and drops rows that have none.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.OfficeStakeholdersSetup;
using EvraTo.Framework.Common.Module.ViewModel.OfficeStakeholdersSetup;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.Data
{
    public class OfficeKeyStakeholderCollectionViewModel : BaseEditableCollection<OfficeKeyStakeholderDetailViewModel>
    {
        #region Fields

        /// <summary>
        /// Optional callback run from RaiseCommandChanges, so an owner can update its own state
        /// whenever visibility or the selection here changes.
        /// </summary>
        public Action RaiseExternalChanges;
        /// <summary>
        /// Position whose rows are shown; it stays null until UpdateIsVisibleBasedOnVlkId is
        /// called, and while it is null or blank the add command is disabled.
        /// </summary>
        private string _selectedVlkId = null;
        private int _stakeholderCount;

        #region Commands

        private RelayCommand _addStakeholderCommand;
        private RelayCommand _removeStakeholderCommand;

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// Counts the visible rows each time it is read and stores the count in _stakeholderCount;
        /// it is 0 when Items is null. A change notice has to be raised by hand after visibility
        /// changes.
        /// </summary>
        public int StakeholderCount => _stakeholderCount = Items?.Count(x => x.IsVisible) ?? 0;

        #region Commands

        public RelayCommand AddStakeholderCommand => _addStakeholderCommand ?? (_addStakeholderCommand = new RelayCommand(AddStakeholder, CanAddStakeholder));
        public RelayCommand RemoveStakeholderCommand => _removeStakeholderCommand ?? (_removeStakeholderCommand = new RelayCommand(RemoveStakeholder, CanRemoveStakeholder));

        #endregion
        #endregion

        #region Constructor

        public OfficeKeyStakeholderCollectionViewModel(INavigationContext context) : base(context)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Refreshing loads nothing and completes at once.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<object>(null);
        }

        protected override void RaiseCommandChanges()
        {
            // The null checks avoid building the lazy commands only to notify them.
            if (_addStakeholderCommand != null)
                AddStakeholderCommand.RaiseCanExecuteChanged();
            if (_removeStakeholderCommand != null)
                RemoveStakeholderCommand.RaiseCanExecuteChanged();
            if (RaiseExternalChanges != null)
                RaiseExternalChanges();

            base.RaiseCommandChanges();
        }

        public void UpdateIsVisibleBasedOnVlkId(string vlkId)
        {
            _selectedVlkId = vlkId;
            // The selection is cleared because the selected row may be hidden by the new filter.
            SelectedItem = null;
            if (Items != null && Items.Any())
            {
                // Example: with vlkId "P1", a row for P1 is shown, a row for P1 with OkuDeleted
                // set is hidden, and a row for P2 is hidden.
                Items.ForEach(x => x.IsVisible = !x.OkuDeleted && x.VlkIdPosition == vlkId);

            }

            RaisePropertyChanged(() => StakeholderCount);
            RaiseCommandChanges();
        }

        #region Command Methods

        private bool CanAddStakeholder()
        {
            return !string.IsNullOrWhiteSpace(_selectedVlkId);
        }

        private void AddStakeholder()
        {
            if (!string.IsNullOrWhiteSpace(_selectedVlkId))
            {
                // The dialog gets the visible users as its starting selection and later calls
                // OnSave with the list the user chose.
                var navigationParam = new CommonViewNavigationParameter()
                {
                    SelectedUserList = Items.Where(x => x.IsVisible).Select(x => new UserDetails
                    {
                        Identifier = x.UsrId,
                        DisplayName = x.UsrName,
                        DepartmentName = x.Department,
                        PrimaryRole = x.Role
                    }).ToList(),
                    OnDataSaveAction = OnSave
                };

                VMService.ModuleNavigationService.Common
                    .NavigateCommonMapUserDialog(NavigationContext, navigationParam);
            }
        }

        private bool CanRemoveStakeholder()
        {
            return SelectedItem != null;
        }

        private void RemoveStakeholder()
        {
            if (SelectedItem != null)
            {
                // A row with an OkuId stays in Items with OkuDeleted set; a row without one is
                // taken out of the collection.
                if (!string.IsNullOrWhiteSpace(SelectedItem.OkuId))
                {
                    SelectedItem.OkuDeleted = true;
                }
                else
                {
                    Remove(SelectedItem);
                }

                // Applying the filter again hides the flagged row, clears the selection and
                // updates the count and command state.
                UpdateIsVisibleBasedOnVlkId(_selectedVlkId);
            }
        }

        private void OnSave(object enumerable)
        {
            // Any argument other than a List<UserDetails> is ignored.
            if (enumerable is List<UserDetails> users &&
                Items != null
                )
            {

                var userIds = users.Select(u => u.Identifier).ToList();

                // Remove unselected
                Items.Where(i => !userIds.Contains(i.UsrId) && i.IsVisible)
                    .ForEach(x => x.OkuDeleted = true);

                // One alert is shown when any chosen user already has a live row that is hidden
                // under another position. That user gets no new row, because itemIds below also
                // includes hidden rows.
                if (Items.Any(x => !x.IsVisible && !x.OkuDeleted && users.Any(y => y.Identifier == x.UsrId)))
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, $"User has already been added for another designation.");
                }

                // Example: visible U1 and U2, hidden live U3 for another position, and the dialog
                // returns U2, U3 and U4. U1 is flagged, the alert fires for U3, itemIds is U2 and
                // U3, and only U4 gets a new row.
                var itemIds = Items.Where(i => !i.OkuDeleted).Select(i => i.UsrId).ToList();

                var addedUsers = users.Where(u => !itemIds.Contains(u.Identifier)).ToList();

                AddRange(addedUsers.Select(user => new OfficeKeyStakeholderDetailViewModel(TransformUserDetails(user), NavigationContext)));

                AddIsDirty();
                // The filter is applied after AddRange so the new rows become visible and the
                // unchosen rows are hidden.
                UpdateIsVisibleBasedOnVlkId(_selectedVlkId);

                RaisePropertyChanged(() => Items);
            }
        }

        /// <summary>
        /// New rows take the current position and have no OkuId, so removing one later drops it
        /// instead of flagging it.
        /// </summary>
        private OfficeKeyStakeholderDetail TransformUserDetails(UserDetails user)
        {
            if (user == null) return null;
            return new OfficeKeyStakeholderDetail
            {
                UsrId = user.Identifier,
                UsrName = user.DisplayName,
                Department = user.DepartmentName,
                Role = user.PrimaryRole,
                VlkIdPosition = _selectedVlkId,
            };
        }

        #endregion

        /// <summary>
        /// Drops the lazy commands; reading a command property afterwards builds a new one.
        /// </summary>
        public override void Cleanup()
        {
            _addStakeholderCommand = null;
            _removeStakeholderCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
