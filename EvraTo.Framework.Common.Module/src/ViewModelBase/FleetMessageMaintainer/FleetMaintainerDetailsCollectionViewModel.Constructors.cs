/*
 * Declares the notifying properties and constructors of the fleet-message grid: FleetMsgList holds
 * the messages that RefreshItems loads and UpdateItem searches, and DeletedItem holds the save
 * requests that ExecuteDelete builds for removed saved rows. The MvvmLight Set on each property
 * raises a change notification only when the new list is a different reference from the current
 * one.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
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
    public partial class FleetMaintainerDetailsCollectionViewModel : BaseEditableCollection<FleetMaintainerDetailsViewModel>
    {
        public List<FleetMsgResponse> FleetMsgList
        {
            get => _fleetMsgList;
            set => Set(() => FleetMsgList, ref _fleetMsgList, value);
        }
        public List<FleetMaintainerSaveDetailsRequest> DeletedItem
        {
            get => _deletedItem;
            set => Set(() => DeletedItem, ref _deletedItem, value);
        }

        /// <summary>
        /// Stores the owner's callback, which the grid invokes on selection changes, row updates,
        /// row creation, deletes and range changes so the owner can re-evaluate its commands, and
        /// starts an empty list of deleted-row requests.
        /// </summary>
        public FleetMaintainerDetailsCollectionViewModel(INavigationContext navigationContext, Action RaiseCommandChanges)
            : base(navigationContext)
        {
            _raiseCommandChanges = RaiseCommandChanges;
            _deletedItem = new List<FleetMaintainerSaveDetailsRequest>();
        }

        /// <summary>
        /// Sets neither the callback nor the deleted-row list, so both stay null when this
        /// constructor is used.
        /// </summary>
        public FleetMaintainerDetailsCollectionViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {

        }

        protected override void OnCollectionRangeChanged(NotifyCollectionChangedAction action, List<FleetMaintainerDetailsViewModel> items)
        {
            if (_raiseCommandChanges != null)
                _raiseCommandChanges();
            base.OnCollectionRangeChanged(action, items);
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
            // The same fixed text is returned whatever rows are selected.
            return "Are you sure you want to remove selected item?";
        }
    }
}
