using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Message;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FleetMessageMaintainer
{
    /// <summary>
    /// Editable grid that assigns one message to each fleet. Saved rows that are deleted are
    /// collected in DeletedItem so the save request can include them.
    /// </summary>
    public class FleetMaintainerDetailsCollectionViewModel : BaseEditableCollection<FleetMaintainerDetailsViewModel>
    {
        private List<FleetMsgResponse> _fleetMsgList;
        public List<FleetMsgResponse> FleetMsgList
        {
            get => _fleetMsgList;
            set => Set(() => FleetMsgList, ref _fleetMsgList, value);
        }

        /// <summary>
        /// Callback from the owning screen, invoked whenever the grid changes so the screen can
        /// re-evaluate its own commands.
        /// </summary>
        private Action _raiseCommandChanges;
        private List<FleetMaintainerSaveDetailsRequest> _deletedItem;
        public List<FleetMaintainerSaveDetailsRequest> DeletedItem
        {
            get => _deletedItem;
            set => Set(() => DeletedItem, ref _deletedItem, value);
        }

        public FleetMaintainerDetailsCollectionViewModel(INavigationContext navigationContext, Action RaiseCommandChanges)
            : base(navigationContext)
        {
            _raiseCommandChanges = RaiseCommandChanges;
            _deletedItem = new List<FleetMaintainerSaveDetailsRequest>();
        }

        public FleetMaintainerDetailsCollectionViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {

        }

        protected override bool ValidateItem(FleetMaintainerDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            if (item.Validate())
            {
                if (this.Items != null && this.Items.Any())
                {
                    // The count includes the item itself, so a count above 1 means another row
                    // already uses this fleet.
                    bool addedItem = Items.Count(c => c.FleetId == item.FleetId) > 1;
                    if (addedItem)
                    {
                        VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Warning, "Message for this fleet is already added.");
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(item.FleetId))
                    {
                        VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Warning, "Fleet cannot be blank.");
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(item.FMMId))
                    {
                        VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Warning, "Fleet Message cannot be blank.");
                        return false;
                    }
                    return true;
                }
            }

            return false;
        }

        public override async Task RefreshItems(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Loads the message lookup that UpdateItem uses to fill FMMMsg. A cancellation
                // ends quietly and leaves the list unchanged.
                FleetMsgList = await VMService.DataService.SSFinanceAPI.GetFMMMessages(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        protected override void UpdateItem(FleetMaintainerDetailsViewModel item)
        {
            if (item != null)
            {
                if (_fleetMsgList != null)
                {
                    // The dirty flag is set only once the lookup has loaded.
                    if (!IsDirty)
                        AddIsDirty();

                    // The display text is copied from the lookup entry with the matching FMMId.
                    item.FMMMsg = _fleetMsgList.Find(x => x.FMMId == item.FMMId).FMMMessage;
                }
                if (_raiseCommandChanges != null)
                    _raiseCommandChanges();
            }
            base.UpdateItem(item);
        }

        public override object Create()
        {
            FleetMaintainerDetailsViewModel newItem = new FleetMaintainerDetailsViewModel(NavigationContext, true);
            _raiseCommandChanges();
            return newItem;
        }

        protected override void ExecuteDelete()
        {
            if (this.SelectedItems != null && this.SelectedItems.Any())
            {
                // Only rows with an FMPId are recorded. New unsaved rows are simply removed.
                _deletedItem.AddRange(SelectedItems.Where(y => !string.IsNullOrEmpty(y.FMPId)).Select(x => new FleetMaintainerSaveDetailsRequest
                {
                    FMPID = x.FMPId,
                    FLTID = x.FleetId,
                    FMMID = x.FMMId
                }));

                if (!IsDirty)
                {
                    AddIsDirty();
                    SelectedItems.ToList().ForEach(x => x.FMPId = null);
                }
                // Rows are removed only after their key fields have been copied into the deletion
                // requests.
                RemoveRange(SelectedItems);
            }

            if (_raiseCommandChanges != null)
                _raiseCommandChanges();
        }

        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action, List<FleetMaintainerDetailsViewModel> items)
        {
            if (_raiseCommandChanges != null)
                _raiseCommandChanges();
            base.OnCollectionRangeChanged(action, items);
        }

        protected override void OnSelectedItemChanged()
        {
            // Refreshes the grid's own commands first, then the owner's commands.
            RaiseCommandChanges();
            if (_raiseCommandChanges != null)
                _raiseCommandChanges();
        }

        protected override bool CanDelete()
        {
            // Delete stays disabled while loading or while a row is being edited.
            return !IsBusy && !IsInEditMode && SelectedItems != null && SelectedItems.Any();
        }

        protected override void Cancel(FleetMaintainerDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            // The row is cleaned up and its dirty flag cleared before the base restores the old
            // values.
            item.Cleanup();
            item.RemoveIsDirty();
            base.Cancel(item, oldValues);
        }

        public override string GetDeleteConfirmationMessage()
        {
            return "Are you sure you want to remove selected item?";
        }

        public override void Cleanup()
        {
            if (_fleetMsgList != null)
            {
                _fleetMsgList.Clear();
                _fleetMsgList = null;
            }

            if (_deletedItem != null)
            {
                _deletedItem.Clear();
                _deletedItem = null;
            }
            // Dropping the callback releases the reference to the owning screen.
            _raiseCommandChanges = null;

            base.Cleanup();
        }
    }
}
