/*
 * Loads the auto-assign department rows for one vessel, lets the user flag rows for deletion, and
 * saves every changed or flagged row in one call. Refresh records the vessel id from the
 * navigation parameters and starts LoadAsync, which fetches the rows and wraps each one in a row
 * view model inside a new collection. Save sends the dirty or flagged entities, shows the outcome
 * and, on success, reloads so the list matches what was stored. Selection changes, loads and
 * Delete all call RaiseCommandChanges, so the Save and Delete buttons re-evaluate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel
{
    /// <summary>
    /// The departments a vessel's defects are assigned to automatically, one row per area, group
    /// and defect type; rows are deleted by flagging them and the changes are saved together.
    /// </summary>
    public class AutoAssignDepartmentListViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Kept between refreshes. A parameter without "VesselId" leaves the previous vessel in
        /// place, and a null or non-string value clears it.
        /// </summary>
        private string _vesselId;
        private SpecialisedObservableCollection<AutoAssignDepartmentViewModel> _autoAssignDepartments;
        private AutoAssignDepartmentViewModel _selectedItem;
        private RelayCommand _saveCommand;
        private RelayCommand _deleteCommand;

        #endregion

        #region Properties

        public SpecialisedObservableCollection<AutoAssignDepartmentViewModel> AutoAssignDepartments
        {
            get { return _autoAssignDepartments; }
            set { Set(() => AutoAssignDepartments, ref _autoAssignDepartments, value); }
        }

        public AutoAssignDepartmentViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (Set(() => SelectedItem, ref _selectedItem, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public RelayCommand SaveCommand
        {
            // Created on first read, with CanSave as its guard. Until a binding reads it the field
            // is null, which is why RaiseCommandChanges uses null-conditional calls.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        public RelayCommand DeleteCommand
        {
            get { return _deleteCommand ?? (_deleteCommand = new RelayCommand(Delete, CanDelete)); }
        }

        #endregion

        #region Constructor

        public AutoAssignDepartmentListViewModel()
            : base("Auto Assign Department", "Auto Assign Department", null)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Takes the vessel from the "VesselId" navigation parameter and loads its rows.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            var parameters = parameter as Dictionary<string, object>;
            if (parameters != null && parameters.ContainsKey("VesselId"))
            {
                _vesselId = parameters["VesselId"] as string;
            }

            // The load starts without being awaited, so Refresh returns at once and the rows
            // arrive later. The discard marks the task as deliberately not awaited.
            _ = LoadAsync();
        }

        private async Task LoadAsync()
        {
            List<AutoAssignDepartment> result = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Skipped when the vessel id is missing or blank. Result then stays null and
                    // the list below is built empty.
                    result = await VMService.DataService.VesselHDMService.GetAutoAssignDepartments(_vesselId, CreateCurrentCancelationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The collection is rebuilt even after a cancelled or skipped fetch. The screen then
            // shows an empty list rather than the earlier rows.
            AutoAssignDepartments = new SpecialisedObservableCollection<AutoAssignDepartmentViewModel>(NavigationContext,
                (result ?? new List<AutoAssignDepartment>()).Select(x => new AutoAssignDepartmentViewModel(x, NavigationContext)));
            // Runs after the new collection is in place, so CanSave checks the new rows.
            // SelectedItem is not reset here and can still point at a row of the old collection.
            RaiseCommandChanges();
        }

        private bool CanDelete()
        {
            // A row that is already flagged cannot be flagged again, so Delete disables once the
            // selected row is marked.
            return SelectedItem != null && !SelectedItem.IsDeleted;
        }

        private void Delete()
        {
            // This only flags the row. Nothing is removed from the list or from the server until
            // Save sends it.
            SelectedItem.IsDeleted = true;
            RaiseCommandChanges();
        }

        private bool CanSave()
        {
            // Save is enabled only while nothing is busy and at least one row is dirty or flagged.
            // For example, after one of five rows is flagged, that one row is enough to enable
            // Save.
            return !IsBusy && AutoAssignDepartments != null && AutoAssignDepartments.Any(x => x.IsDirty || x.IsDeleted);
        }

        private async void Save()
        {
            // The entities are gathered before the await, so a row changed while the save is
            // running is not part of this call.
            var changed = AutoAssignDepartments.Where(x => x.IsDirty || x.IsDeleted).Select(x => x.Entity).ToList();
            UpdateResponse<bool> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselHDMService.SaveAutoAssignDepartments(changed, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response means the save was cancelled, so no message is shown. A response
            // whose Result is false shows the failure alert instead.
            if (response != null && response.Result)
            {
                // The message is chosen from the entities that were sent: if any of them has
                // IsDeleted set, the deletion message is shown, even when other rows were only
                // edited. The reload that follows replaces every row.
                VMService.DialogService.AlertOnUI(MessageType.Success, changed.Any(x => x.IsDeleted) ? Messages.AutoAssignDepartmentDeletedSuccessfully : Messages.AutoAssignDepartmentSaveSuccessfully);
                await LoadAsync();
            }
            else if (response != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, Messages.AutoAssignDepartmentFailure);
            }
        }

        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            _deleteCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            // The old collection is cleaned up and dropped. The commands are kept, so they still
            // work if this instance is refreshed again.
            if (_autoAssignDepartments != null)
            {
                _autoAssignDepartments.Cleanup();
                _autoAssignDepartments = null;
            }

            _selectedItem = null;
            base.Cleanup();
        }

        #endregion
    }
}
