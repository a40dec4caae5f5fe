/*
 * Edits a collection of fleet-to-message assignments, each row pairing a FleetId with a fleet
 * message FMMId. RefreshItems loads the available messages into _fleetMsgList, and UpdateItem uses
 * that list to fill in each edited row's message text from its FMMId. ValidateItem rejects a row
 * whose fleet already appears elsewhere or whose fleet or message is blank. ExecuteDelete copies
 * already-saved rows into _deletedItem as save requests before removing them. _raiseCommandChanges
 * lets the owner refresh command states after edits, creates, deletes and selection changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FleetMessageMaintainer
{
    public partial class FleetMaintainerDetailsCollectionViewModel : BaseEditableCollection<FleetMaintainerDetailsViewModel>
    {
        private List<FleetMsgResponse> _fleetMsgList;
        /// <summary>
        /// Null-checked everywhere except Create, which needs it set beforehand.
        /// </summary>
        private Action _raiseCommandChanges;
        /// <summary>
        /// ExecuteDelete appends to this list without a null check, so it must exist before any
        /// delete.
        /// </summary>
        private List<FleetMaintainerSaveDetailsRequest> _deletedItem;

        protected override bool ValidateItem(FleetMaintainerDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            if (item.Validate())
            {
                if (Items != null && Items.Any())
                {
                    // The count includes the item itself, since it is already in Items. For
                    // example, FleetIds A, B, A with item A give a count of 2, so the item is a
                    // duplicate. The duplicate check runs before the blank checks, so two rows
                    // with a blank fleet report a duplicate.
                    bool isDuplicate = Items.Count(c => c.FleetId == item.FleetId) > 1;
                    if (isDuplicate)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Message for this fleet is already added.");
                        return false;
                    }

                    if (string.IsNullOrWhiteSpace(item.FleetId))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Fleet cannot be blank.");
                        return false;
                    }

                    if (string.IsNullOrWhiteSpace(item.FMMId))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Fleet Message cannot be blank.");
                        return false;
                    }

                    return true;
                }
            }

            // Also returned when Items is null or empty, even if item.Validate() passed.
            return false;
        }


        public override async Task RefreshItems(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Uses GetCurrentCancellationToken rather than the token parameter; cancellation
                // is swallowed and busy is always released.
                FleetMsgList =  await VMService.DataService.SSFinanceAPI.GetFMMMessages(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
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
                    // Marks the collection dirty only on the first change.
                    if (!IsDirty)
                    {
                        AddIsDirty();
                    }
                    // Find returns null when no message has this FMMId, and the message text
                    // is then left empty.
                    item.FMMMsg = _fleetMsgList.Find(x => x.FMMId == item.FMMId)?.FMMMessage;
                }
                _raiseCommandChanges?.Invoke();
            }
            base.UpdateItem(item);
        }

        public override object Create()
        {
            var addFleetMaintainer = new FleetMaintainerDetailsViewModel(NavigationContext, true);
            _raiseCommandChanges();
            return addFleetMaintainer;
        }

        protected override void ExecuteDelete()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                // Only rows with a non-empty FMPId become delete requests; rows without one are
                // just removed from the collection.
                _deletedItem.AddRange(SelectedItems.Where(y => !string.IsNullOrEmpty(y.FMPId)).Select(x =>
                                          new FleetMaintainerSaveDetailsRequest()
                                          {
                                              FMPID = x.FMPId,
                                              FLTID = x.FleetId,
                                              FMMID = x.FMMId,
                                          }));

                if (!IsDirty)
                {
                    AddIsDirty();
                    // The FMPId values are cleared only when this delete first makes the
                    // collection dirty; by then they have already been copied into _deletedItem.
                    this.SelectedItems.ToList().ForEach(x => { x.FMPId = null; });
                }
                RemoveRange(SelectedItems);
            }

            _raiseCommandChanges?.Invoke();
        }

        protected override void OnSelectedItemChanged()
        {
            // Refreshes the base class commands first, then the owner's callback.
            RaiseCommandChanges();

            _raiseCommandChanges?.Invoke();
            FleetMaintainerDetails fleetMaintainerDetails =
            (SelectedItem != null && SelectedItem.Entity != null) ?
            SelectedItem.Entity : null;
        }

        protected override bool CanDelete()
        {
            // Delete is offered only when not busy, not editing a row, and at least one row is
            // selected.
            return !IsBusy && !IsInEditMode && SelectedItems != null && SelectedItems.Any();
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

            _raiseCommandChanges = null;

            base.Cleanup();
        }
    }
}
